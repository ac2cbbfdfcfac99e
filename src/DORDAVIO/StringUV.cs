/*
 * Draws a line of text as a runtime mesh with one textured quad per glyph, using a FontDB built in
 * Start from the FontDbConfig resource. Setting Active makes the next Update draw Text once and
 * clear the flag, so a caller sets Text and then Active. The object's x scale carries the string's
 * aspect ratio, while the mesh spans a unit square that the glyph quads divide by their share of
 * the UV length.
 */
using UnityEngine;
using DORDAVIO.Entity;
using DORDAVIO.Utils;

namespace DORDAVIO
{
	namespace Draw
	{
		public class StringUV : MonoBehaviour
		{
			public Material TextureMaterial;
			public string Text;
			public float Height = 1;
			public Alignment TextAlign = Alignment.Center;
			public bool Active = false;
			public string FontDbConfig;
			
			FontDB fontDB;
			/// <summary>
			/// Offset the previous draw applied for alignment; zero before the first draw.
			/// </summary>
			Vector3 alignShift;
			
			void Start()
			{
				renderer.material = TextureMaterial;

				fontDB = new FontDB(FontDbConfig);
			}
			
			void Update()
			{
				if (Active)
				{
					draw(Text);
					Active = false;
				}
			}
			
			public void draw(string text)
			{
				float strLen = fontDB.GetStringLengthUv(text);
				float charH = fontDB.GetCharUvHeight();
				
				// World width that keeps the text's aspect at the given height: UV length 0.5,
				// glyph height 0.125 and Height 1 give a width of 4.
				float objStrLen = strLen / charH * Height; 
				
				transform.localScale = new Vector3(objStrLen, Height, 0.1f);
				
				// The mesh is centred on the pivot, so moving by half the width puts the pivot at
				// the chosen edge. The last draw's shift is taken off first, so a redraw keeps the
				// same anchor.
				transform.position -= alignShift;
				Vector3 anchor = transform.position;
				switch (TextAlign)
				{
				case Alignment.Left:
				{
					transform.position += new Vector3(objStrLen/2.0f, 0, 0);
					break;
				}
				
				case Alignment.Right:
				{
					transform.position += new Vector3(-objStrLen/2.0f, 0, 0);
					break;
				}
				
				}
				// Kept so the next draw can undo it; Center leaves it at zero.
				alignShift = transform.position - anchor;
				
				int strLength = text.Length;
				
				Vector3[] meshVertices = new Vector3[strLength * 4];
				Vector2[] meshUv = new Vector2[strLength * 4];
				int[] meshTriangles = new int[strLength *6];
				Vector3[] meshNormals = new Vector3[strLength*4];
				
				// Moves glyph quads from the 0..1 range into -0.5..0.5 so the mesh is centred on
				// the pivot.
				var vectorAlignment = new Vector3(.5f, .5f, 0);

				var vZero = Vector3.zero;

				for (int i = 0; i < strLength; ++i)
				{
					var uvZone = fontDB.GetCharUvZone(text[i]);
					
					if (uvZone == null)
					{
						// A space with no glyph zone only advances the cursor by charH/strLen,
						// matching what GetStringLengthUv counted for it; any other unknown
						// character leaves its vertex and index slots at zero.
						if (text[i] == ' ')
						{
							vZero += new Vector3(charH/strLen, 0, 0);
						}
						continue;
					}
					
					// Share of the unit mesh width this glyph takes, since strLen is the sum of
					// all widths.
					float ratio = uvZone.width/strLen;
					
					// Vertex order is bottom-left, top-right, bottom-right, top-left; the
					// triangles and the UV slots below use the same indices.
					meshVertices[i*4] = vZero - vectorAlignment;
					meshVertices[i*4+1] = vZero + new Vector3(ratio, 1, 0) - vectorAlignment;
					meshVertices[i*4+2] = vZero + new Vector3(ratio, 0, 0) - vectorAlignment;
					meshVertices[i*4+3] = vZero + new Vector3(0, 1, 0) - vectorAlignment;

					vZero += new Vector3(ratio, 0, 0);
					
					meshTriangles[i*6] = i*4;
					meshTriangles[i*6+1] = i*4+1;
					meshTriangles[i*6+2] = i*4+2;
					meshTriangles[i*6+3] = i*4+1;
					meshTriangles[i*6+4] = i*4;
					meshTriangles[i*6+5] = i*4+3;
					
					meshNormals[i*4] = Vector3.back;
					meshNormals[i*4+1] = Vector3.back;
					meshNormals[i*4+2] = Vector3.back;
					meshNormals[i*4+3] = Vector3.back;
									
					Vector2[] uvPoints = uvZone.getUVPoints();
					meshUv[i*4] = uvPoints[0];
					meshUv[i*4+1] = uvPoints[1];
					meshUv[i*4+2] = uvPoints[2];
					meshUv[i*4+3] = uvPoints[3];					
				}
				
				// Clearing first lets arrays of a different length replace the old ones, and
				// triangles are set after vertices so their indices are in range.
				Mesh m = transform.GetComponent<MeshFilter>().mesh;
				m.Clear();
				
				m.vertices = meshVertices;
				m.triangles = meshTriangles;
				m.normals = meshNormals;
				m.uv = meshUv;
			}
		}
	}
}
