using System;
using System.IO;
using UnityEngine;
using DORDAVIO.Utils;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the player for each test: its own data folder, no scene, the example's scenes
/// registered, and what is printed caught.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Host.Reset();
		GameState.Instance.Lock = GameState.Instance.Pause = GameState.Instance.Stop = false;
		Scenes.Register();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Log()
	{
		string text = log.ToString();
		log.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>Starts at Home and taps Play, as a user would.</summary>
	protected static void Play()
	{
		Host.LoadScene("Home");
		Host.Run(1);
		Program.Run("tap PlayBtn");
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
