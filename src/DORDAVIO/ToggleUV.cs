/*
 * Shows one unit quad textured with one of two image regions chosen by Toggle. Start sets the
 * material and draws once; Update redraws only when Toggle differs from the value last drawn,
 * which draw records in oldToggle.
 */
using UnityEngine;
using DORDAVIO.Entity;
using DORDAVIO.Utils;

namespace DORDAVIO
{
	namespace Draw
	{
		public class ToggleUV : MonoBehaviour
		{
			public Material material;
			public bool Toggle = true;
									
			public ImageZone normalTexture;
			public ImageZone toggledTexture;

			private bool oldToggle;

			/// <summary>
			/// Same bottom-left, top-right, bottom-right, top-left order as StringUV's glyph quads,
			/// with normals facing -z.
			/// </summary>
			Vector3[] vertices = 
			{ 
				new Vector3(-.5f, -.5f, 0),
				new Vector3(.5f, .5f, 0),
			 	new Vector3(.5f, -.5f, 0),
				new Vector3(-.5f, .5f, 0)
			};
			
			int[] triangles = { 0, 1, 2, 1, 0, 3 };
			Vector3[] normals = { Vector3.back, Vector3.back, Vector3.back, Vector3.back  };
			
			// Use this for initialization
			void Start()
			{
				renderer.material = material;
				draw();
			}
			
			// Update is called once per frame
			void Update()
			{
				if (oldToggle != Toggle)
				{
					draw();
				}
			}

			private void draw()
			{
				ImageZone imageZone = normalTexture;
				
				if (Toggle)
				{
					imageZone = toggledTexture;
				}
				
				// The material is passed so the pixel region is converted against it rather than
				// against a given texture size.
				UVZone uvZone = UvUtils.Instance.getUvZone(imageZone, material);
				
				Mesh m = transform.GetComponent<MeshFilter>().mesh;
				m.Clear();
				m.vertices = vertices;
				m.triangles = triangles;
				m.normals = normals;
				m.uv = uvZone.getUVPoints();

				oldToggle = Toggle;
			}
		}
	}
}
