// Stand-in for Unity's engine (UnityEngine), which cannot be had here: the player's frame loop,
// input, time, application and log. Host is the player's own part, driven by the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The Unity player: loads scenes through their builders, runs frames (Start before a
	/// behaviour's first Update, Update, then coroutines), feeds input and draws the screen as
	/// text. Its state is static, like the player's.
	/// </summary>
	public static class Host
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<MonoBehaviour> loading;
		internal static string nextScene;
		internal static bool quitting;

		public static bool HasQuit { get; private set; }

		public static void AddScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Back to a fresh start: no scene, time zero, preferences read again from disk.</summary>
		public static void Reset()
		{
			DestroyScene();
			behaviours.Clear();
			coroutines.Clear();
			nextScene = null;
			quitting = HasQuit = false;
			Time.time = 0;
			Time.frameCount = 0;
			PlayerPrefs.Reload();
		}

		/// <summary>
		/// Replaces the scene with the one the builder makes; Awake runs once all its objects
		/// exist, in the order their behaviours were added.
		/// </summary>
		public static void LoadScene(string name)
		{
			DestroyScene();
			loading = new List<MonoBehaviour>();
			builders[name]();
			List<MonoBehaviour> built = loading;
			loading = null;
			built.ForEach(Awaken);
		}

		static void DestroyScene()
		{
			foreach (GameObject go in scene.ToArray())
				Object.Destroy(go);
		}

		/// <summary>Takes an object out of the scene, as a prefab asset that Instantiate clones.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			scene.Remove(go);
			return go;
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (loading != null)
				loading.Add(b);
			else if (b.gameObject.inScene)
			{
				behaviours.Add(b);
				Call(b, "Awake");
			}
		}

		public static void Frame()
		{
			if (HasQuit)
				return;
			Time.frameCount++;
			Time.time += Time.deltaTime;
			behaviours.RemoveAll(b => b.destroyed);
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.started && b.enabled && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && b.enabled && !b.destroyed)
					Call(b, "Update");
			}
			foreach (Coroutine c in coroutines.ToArray())
				c.Resume();
			coroutines.RemoveAll(c => c.done);
			Input.Clear();
			if (quitting)
				Quit();
			else if (nextScene != null)
			{
				string name = nextScene;
				nextScene = null;
				LoadScene(name);
			}
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds && !HasQuit; t += Time.deltaTime)
				Frame();
		}

		/// <summary>Sends OnApplicationQuit to every behaviour and writes the preferences.</summary>
		public static void Quit()
		{
			if (HasQuit)
				return;
			foreach (MonoBehaviour b in behaviours.Where(b => !b.destroyed).ToArray())
				Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			HasQuit = true;
		}

		public static void Touch(Vector2 position, TouchPhase phase)
		{
			Input.current = new[] { new Touch { position = position, phase = phase } };
		}

		public static void Key(KeyCode key, bool down)
		{
			(down ? Input.down : Input.up).Add(key);
		}

		/// <summary>
		/// The screen as a text grid, one character for each 20 pixels: each quad of each drawn
		/// mesh is painted with the character of its material's name that its first UV's u picks,
		/// the nearest z in front; nothing outside the camera's clip planes is drawn.
		/// </summary>
		public static string Screen()
		{
			Camera cam = Camera.main;
			int cols = UnityEngine.Screen.width / 20, rows = UnityEngine.Screen.height / 20;
			char[,] grid = new char[rows, cols];
			float[,] depth = new float[rows, cols];
			Vector3[,] centre = new Vector3[rows, cols];
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < cols; c++)
				{
					grid[r, c] = ' ';
					depth[r, c] = float.MaxValue;
					if (cam != null)
						centre[r, c] = cam.ScreenPointToRay(new Vector3((c + 0.5f) * 20, UnityEngine.Screen.height - (r + 0.5f) * 20)).origin;
				}
			foreach (GameObject go in cam == null ? new List<GameObject>() : scene)
			{
				MeshFilter filter = go.GetComponent<MeshFilter>();
				Renderer rend = go.GetComponent<Renderer>();
				if (filter == null || filter.sharedMesh == null || rend == null || !rend.enabled || rend.material == null || string.IsNullOrEmpty(rend.material.name))
					continue;
				Mesh mesh = filter.sharedMesh;
				string look = rend.material.name;
				Vector3 pos = go.transform.position, scale = go.transform.lossyScale;
				float z = pos.z - cam.transform.position.z;
				if (z < cam.nearClipPlane || z > cam.farClipPlane)
					continue;
				for (int q = 0; q + 3 < mesh.vertices.Length && q < mesh.uv.Length; q += 4)
				{
					Vector3[] corners = mesh.vertices.Skip(q).Take(4).Select(v => pos + Vector3.Scale(scale, v)).ToArray();
					float x0 = corners.Min(v => v.x), x1 = corners.Max(v => v.x), y0 = corners.Min(v => v.y), y1 = corners.Max(v => v.y);
					if (x1 - x0 < 1e-4f || y1 - y0 < 1e-4f)
						continue;
					char ch = look[Mathf.Clamp((int)(mesh.uv[q].x * look.Length + 0.001f), 0, look.Length - 1)];
					for (int r = 0; r < rows; r++)
						for (int c = 0; c < cols; c++)
						{
							Vector3 p = centre[r, c];
							if (p.x >= x0 && p.x < x1 && p.y >= y0 && p.y < y1 && z < depth[r, c])
							{
								grid[r, c] = ch;
								depth[r, c] = z;
							}
						}
				}
			}
			StringBuilder sb = new StringBuilder("+" + new string('-', cols) + "+\n");
			for (int r = 0; r < rows; r++)
			{
				sb.Append('|');
				for (int c = 0; c < cols; c++)
					sb.Append(grid[r, c]);
				sb.Append("|\n");
			}
			return sb.Append("+" + new string('-', cols) + "+").ToString();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			c.Resume();
			return c;
		}

		/// <summary>One step of a coroutine; an exception is logged and ends it, as in Unity.</summary>
		internal static bool Step(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
		}

		internal static MethodInfo Method(Type t, string name)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
				if (m != null)
					return m;
			}
			return null;
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m != null)
				Invoke(b, m, null);
		}

		/// <summary>An exception in a script is logged and the player goes on, as in Unity.</summary>
		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1 / 30f; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	/// <summary>What the host fed in for this frame only.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static Touch[] current = new Touch[0];

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void Clear()
		{
			down.Clear();
			up.Clear();
			current = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 800;
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-player");

		/// <summary>Settable by the host; the preferences are read again from the new folder.</summary>
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(dataPath).FullName; }
			set { dataPath = value; PlayerPrefs.Reload(); }
		}

		/// <summary>Quits at the end of the frame, after OnApplicationQuit.</summary>
		public static void Quit() { Host.quitting = true; }

		/// <summary>Loads the named scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.nextScene = name; }

		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }

		/// <summary>Writes the screen, as text, to the file under persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllText(Path.Combine(persistentDataPath, filename), Host.Screen());
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}
}
