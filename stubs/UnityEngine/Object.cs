// Stand-in for Unity's engine (UnityEngine), which cannot be had here: objects, components,
// behaviours, transforms and coroutines, doing what Unity does with the members the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's objects, components, behaviours, transforms and coroutines on Host's scene
	/// list: behaviours are handed to Host as they attach, messages reach scripts by reflection,
	/// and coroutines are stepped by Host's frames.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int lastId;
		internal int id = NextId();
		internal bool destroyed;

		public virtual string name { get; set; }

		internal static int NextId() { return --lastId; }

		public int GetInstanceID() { return id; }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object x, Object y) { return ReferenceEquals(Alive(x), Alive(y)); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return Alive(o) != null; }
		static Object Alive(Object o) { return (o is null || o.destroyed) ? null : o; }

		/// <summary>Clones a GameObject with copies of its components, placed in the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here, its rotation argument is ignored and its
			// children are not cloned, unlike Unity, which copies the whole hierarchy and applies
			// the given rotation.
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			clone.transform.localScale = source.transform.localScale;
			clone.transform.position = position;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
					clone.Attach(c.Copy());
			}
			return clone;
		}

		public static void Destroy(Object obj)
		{
			// The object goes at once, unlike Unity, where Destroy takes effect after the current
			// frame's update loop.
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					Destroy(child.gameObject);
				go.components.ForEach(c => c.destroyed = true);
				Host.scene.Remove(go);
			}
			obj.destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public Transform transform { get; private set; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
				Host.Awaken(b);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>This object's components of type T, then its children's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value, options); }

		/// <summary>
		/// Calls the named method on every behaviour of this object. A value sent to a method with
		/// no parameter is dropped; a method with a parameter and no value gets its default.
		/// </summary>
		void Send(string methodName, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Host.Method(b.GetType(), methodName);
				if (m == null)
					continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object arg = hasValue ? value : (ps.Length > 0 && ps[0].HasDefaultValue ? ps[0].DefaultValue : null);
				Host.Invoke(b, m, ps.Length == 0 ? null : new[] { arg });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Host.scene.FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.scene.Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.id = NextId();
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		}

		internal override Component Copy()
		{
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.started = false;
			return b;
		}
	}

	/// <summary>
	/// Position, scale and parent. A child's position and scale are its parent's scaled by its own
	/// local values; rotation adds Euler angles up and is not drawn.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Vector3 euler;

		public Transform parent { get; private set; }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
				Vector3 d = parent == null ? value : value - parent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Vector3 eulerAngles { get { return new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)); } }

		static float Wrap(float angle) { return (angle % 360 + 360) % 360; }

		public void Rotate(Vector3 eulers) { euler += eulers; }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parent != null)
				parent.children.Remove(this);
			parent = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			if (worldPositionStays)
				position = world;
		}
	}

	/// <summary>A running coroutine; yielding one waits until it has finished.</summary>
	public sealed class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		System.Func<bool> ready = () => true;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary>Runs the routine on to its next wait that is not yet over.</summary>
		internal void Resume()
		{
			while (!done && ready())
			{
				if (owner.destroyed || routine == null || !Host.Step(routine))
				{
					done = true;
					return;
				}
				object y = routine.Current;
				if (y is WaitForSeconds w)
				{
					float until = Time.time + w.seconds;
					ready = () => Time.time >= until;
				}
				else if (y is Coroutine c)
				{
					ready = () => c.done;
				}
				else
				{
					int frame = Time.frameCount;
					ready = () => Time.frameCount > frame;
				}
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
