// The start: what the Unity player does for this game. It loads the Home scene, then reads
// commands on standard input, runs frames and prints the screen after each command.
using System;
using UnityEngine;

public static class Program
{
	const float SETTLE_SECONDS = 0.5f;
	const float SWIPE_PIXELS = 100;

	public static void Main(string[] args)
	{
		Scenes.Register();
		if (args.Length > 0 && args[0] == "generate")
		{
			Generate(args.Length > 2 ? int.Parse(args[1]) : 0, args.Length > 2 ? args[2] : null);
			return;
		}
		Host.LoadScene("Home");
		Host.Run(SETTLE_SECONDS);
		Console.WriteLine(Host.Screen());
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			Run(line);
			Console.WriteLine(Host.Screen());
		}
		Host.Quit();
	}

	/// <summary>
	/// Runs the project's LevelGenerator in the Game scene, so GameManager has set the salt:
	/// level 0 turns every line of Resources/LevelData into a file, another number that one line.
	/// </summary>
	public static void Generate(int level, string levelData)
	{
		Host.AddScene("Generator", () => {
			Scenes.BuildGame();
			LevelGenerator generator = new GameObject("LevelGenerator").AddComponent<LevelGenerator>();
			generator.Level = level;
			generator.LevelData = levelData;
			generator.Active = true;
		});
		Host.LoadScene("Generator");
		Host.Frame();
		Console.WriteLine("Level files in " + Application.persistentDataPath);
	}

	/// <summary>tap NAME, swipe up|down|left|right, key escape, wait SECONDS, quit.</summary>
	public static void Run(string command)
	{
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		switch (words.Length > 0 ? words[0] : string.Empty)
		{
		case "tap":
			GameObject target = GameObject.Find(arg);
			if (target == null)
			{
				Console.WriteLine("No object named " + arg);
				return;
			}
			Vector2 at = Camera.main.WorldToScreenPoint(target.transform.position);
			Press(at, at);
			break;
		case "swipe":
			Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
			Vector2 way = arg == "up" ? new Vector2(0, 1) : arg == "down" ? new Vector2(0, -1) : arg == "left" ? new Vector2(-1, 0) : new Vector2(1, 0);
			Press(from, from + way * SWIPE_PIXELS);
			break;
		case "key":
			Host.Key(KeyCode.Escape, true);
			Host.Frame();
			Host.Key(KeyCode.Escape, false);
			Host.Frame();
			break;
		case "wait":
			Host.Run(float.Parse(arg));
			return;
		case "quit":
			Host.Quit();
			return;
		default:
			Console.WriteLine("Commands: tap NAME, swipe up|down|left|right, key escape, wait SECONDS, quit");
			return;
		}
		Host.Run(SETTLE_SECONDS);
	}

	/// <summary>A touch that begins at one point and ends, a frame later, at another.</summary>
	public static void Press(Vector2 from, Vector2 to)
	{
		Host.Touch(from, TouchPhase.Began);
		Host.Frame();
		Host.Touch(to, TouchPhase.Ended);
		Host.Frame();
	}
}
