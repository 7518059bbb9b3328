/*
 * Base for the test classes: the constructor routes the host's output into a private StringWriter
 * and resets the host and the game's static flags. Start and Run empty that writer before driving
 * Commands, so each returns only what its own call printed. Tests run one at a time because all of
 * this state is static.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scenes afresh, with the game's shared state cleared.
public abstract class Game
{
	protected static readonly string Assets = FindAssets(AppContext.BaseDirectory);
	readonly StringWriter output = new StringWriter();

	protected Game()
	{
		Host.output = output;
		Host.Reset();
		Application.dataPath = Assets;
		GameGUI.started = GameGUI.isCreditsScreen = GameGUI.classicMode = GameGUI.relaxMode = GameGUI.rushMode = false;
		GameGUI.globalLevel = 0;
		GamePlay.androidversion = default;
	}

	/// <summary>
	/// Searches upward from the test binary's folder for the nearest Assets folder; if there is
	/// none, GetDirectoryName reaches null and Path.Combine throws.
	/// </summary>
	static string FindAssets(string folder) =>
		Directory.Exists(Path.Combine(folder, "Assets")) ? Path.Combine(folder, "Assets") : FindAssets(Path.GetDirectoryName(folder));

	// What the scene's start printed.
	protected string Start(string scene)
	{
		output.GetStringBuilder().Clear();
		Commands.Start(scene);
		return output.ToString();
	}

	// What the commands printed.
	protected string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Commands.Run(command);
		return output.ToString();
	}

	protected static T Script<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
