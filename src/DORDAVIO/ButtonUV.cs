using UnityEngine;
using DORDAVIO.Entity;
using DORDAVIO.Utils;

namespace DORDAVIO
{
	namespace Draw
	{
		public enum ButtonStatus
		{
			Normal,
			Disable
		}

		/// <summary>
		/// A button quad drawn like ToggleUV, with one image zone for each state; it is drawn again
		/// when State changes.
		/// </summary>
		public class ButtonUV : MonoBehaviour
		{
			public Material material;
			public ButtonStatus State = ButtonStatus.Normal;

			public ImageZone normalTexture;
			public ImageZone disableTexture;

			private ButtonStatus oldState;

			Vector3[] vertices = 
			{ 
				new Vector3(-.5f, -.5f, 0),
				new Vector3(.5f, .5f, 0),
				new Vector3(.5f, -.5f, 0),
				new Vector3(-.5f, .5f, 0)
			};

			int[] triangles = { 0, 1, 2, 1, 0, 3 };
			Vector3[] normals = { Vector3.back, Vector3.back, Vector3.back, Vector3.back };

			void Start()
			{
				renderer.material = material;
				draw();
			}

			void Update()
			{
				if (oldState != State)
				{
					draw();
				}
			}

			private void draw()
			{
				ImageZone imageZone = (State == ButtonStatus.Disable) ? disableTexture : normalTexture;

				Mesh m = transform.GetComponent<MeshFilter>().mesh;
				m.Clear();
				m.vertices = vertices;
				m.triangles = triangles;
				m.normals = normals;
				m.uv = UvUtils.Instance.getUvPoints(imageZone, material);

				oldState = State;
			}
		}
	}
}
