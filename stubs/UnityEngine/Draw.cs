// Stand-in for Unity's engine (UnityEngine), which cannot be had here: meshes, materials, the
// orthographic camera, ray casts and web forms, doing what Unity does with the members called.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>Its name is what the text screen paints, one character for each part of the texture's width.</summary>
	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];

		internal Mesh Copy() { return (Mesh)MemberwiseClone(); }

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
		}
	}

	/// <summary>As in Unity, reading mesh gives this filter a copy of the shared mesh of its own.</summary>
	public class MeshFilter : Component
	{
		Mesh own;
		public Mesh sharedMesh;

		public Mesh mesh
		{
			get
			{
				if (own == null)
				{
					own = sharedMesh == null ? new Mesh() : sharedMesh.Copy();
					sharedMesh = own;
				}
				return own;
			}
		}

		internal override Component Copy()
		{
			MeshFilter f = (MeshFilter)base.Copy();
			f.own = null;
			return f;
		}
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>An orthographic camera looking along +z; Camera.main is the one tagged MainCamera.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public static Camera main
		{
			get { return Host.scene.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		Vector3 HalfView { get { return new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1); } }

		/// <summary>A ray along +z from the near clip plane, through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 o = transform.position, h = HalfView;
			return new Ray(new Vector3(o.x + (2 * position.x / Screen.width - 1) * h.x, o.y + (2 * position.y / Screen.height - 1) * h.y, o.z + nearClipPlane));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 o = transform.position, h = HalfView;
			return new Vector3(((position.x - o.x) / h.x + 1) * Screen.width / 2, ((position.y - o.y) / h.y + 1) * Screen.height / 2, position.z - o.z);
		}
	}

	/// <summary>Rays run along +z, as the orthographic camera casts them.</summary>
	public struct Ray
	{
		public Ray(Vector3 origin) { this.origin = origin; }

		public Vector3 origin { get; private set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Transform transform { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest scene object on layerMask whose x-y box (position, scale) the ray, cast
		/// along +z, passes within distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (GameObject go in Host.scene)
			{
				Vector3 p = go.transform.position, s = go.transform.lossyScale;
				float d = p.z - ray.origin.z;
				if ((layerMask & (1 << go.layer)) == 0 || d < 0 || d > distance || (hit && d >= hitInfo.distance)
					|| Mathf.Abs(ray.origin.x - p.x) > Mathf.Abs(s.x) / 2 || Mathf.Abs(ray.origin.y - p.y) > Mathf.Abs(s.y) / 2)
					continue;
				hit = true;
				hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, p.z), transform = go.transform, distance = d };
			}
			return hit;
		}
	}

	/// <summary>Fields for a web post; what is added is kept to be sent.</summary>
	public class WWWForm
	{
		internal readonly List<(string field, string fileName, byte[] data)> files = new List<(string, string, byte[])>();

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			files.Add((fieldName, fileName, contents));
		}
	}
}
