using System;
using System.IO;
using System.Reflection;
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
		return Capture(() => { ForgetStatics(); Host.Start(firstScene); }, commands);
	}

	// Runs more commands on the program as it is now (after a test's own setup of its state).
	public static string More(params string[] commands)
	{
		return Capture(() => { }, commands);
	}

	static string Capture(Action start, string[] commands)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			start();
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

	// A start is a new process: the open database is closed, and the game's static caches (database, team lists)
	// begin empty.
	static void ForgetStatics()
	{
		const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
		((DbHelper)typeof(DbHelper).GetField("mInstance", flags).GetValue(null))?.getWritableDatabase().Close();
		typeof(DbHelper).GetField("mInstance", flags).SetValue(null, null);
		typeof(Team).GetField("teamsDict", flags).SetValue(null, null);
		typeof(Team).GetField("teamsList", flags).SetValue(null, null);
		Team.playersByIds.Clear();
	}
}

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }
