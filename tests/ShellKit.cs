using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using UnityEngine;

// Reading the running program and its data folder, for the shell's tests.
static class Shell
{
	// Starts the program on a fresh data folder as a returning user (past the first run's language page) and
	// runs the commands.
	public static string Returning(params string[] commands)
	{
		TestHost.Run();
		Settings.setAppStartFistTime(0);
		return TestHost.Continue(SceneTable.FirstScene, commands);
	}

	// The first active component of that type in the running program.
	public static T Active<T>() where T : Component
	{
		return Engine.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
	}

	// Reads the game's database in the data folder (the first column of the first row). Writes go through the
	// game's DbHelper: its open statements would keep another connection from writing.
	public static object Sql(string sql)
	{
		using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(Application.persistentDataPath, "databases", "spike_masters") + ";Pooling=False"))
		{
			db.Open();
			SqliteCommand command = db.CreateCommand();
			command.CommandText = sql;
			return command.ExecuteScalar();
		}
	}

	// The texts that `screen` printed for objects whose path ends with the given name.
	public static string[] Texts(string screen, string name)
	{
		return Regex.Matches(screen, "^[^\\n]*/" + Regex.Escape(name) + ": ([^\\n]*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
	}
}
