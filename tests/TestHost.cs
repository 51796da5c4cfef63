using System;
using System.IO;
using UnityEngine;
using Xunit;

// Runs the host as the README's start command does, on a fresh data folder, with the commands given.
public static class TestHost
{
	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		return dir;
	}

	// Starts the program (first scene Intro unless given) and runs the commands; returns all it printed.
	public static string Run(params string[] commands)
	{
		NewDataDir();
		return Continue(SceneTable.FirstScene, commands);
	}

	// Starts the program again on the current data folder, as after a restart.
	public static string Continue(string firstScene, params string[] commands)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			Host.Start(firstScene);
			foreach (string command in commands)
				if (!Host.Execute(command, output))
					break;
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }
