// Stand-in for Unity's engine (UnityEngine), which cannot be had here: preferences, resources
// and sound, doing what Unity does with the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Kept in a file under Application.persistentDataPath, written by Save and at quit, so a
	/// new start resumes.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> store;

		static string FileName { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Store
		{
			get
			{
				if (store == null)
					store = File.Exists(FileName) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();
				return store;
			}
		}

		internal static void Reload() { store = null; }

		/// <summary>Ints are kept as "i:" and their digits; a key of another type reads as defaultValue.</summary>
		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return Store.TryGetValue(key, out v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
		}

		public static void SetInt(string key, int value) { Store[key] = "i:" + value; }

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Store.TryGetValue(key, out v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
		}

		public static void SetString(string key, string value) { Store[key] = "s:" + value; }

		public static void Save() { File.WriteAllText(FileName, JsonSerializer.Serialize(Store)); }
	}

	/// <summary>Loads from the Resources folder copied beside the build, by path without extension.</summary>
	public static class Resources
	{
		static readonly string[] sounds = { ".wav", ".ogg", ".mp3" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			Object asset = sounds.Contains(Path.GetExtension(file)) ? new AudioClip() : (Object)new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileName(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes) { this.bytes = bytes; }

		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Plays a clip by printing its name; nothing keeps playing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get { return false; } }

		public void Play()
		{
			if (clip != null)
				Debug.Log("Sound: " + clip.name);
		}

		public void Stop() { }
	}
}
