// Stand-in for the Unity engine: Application (data folder from GAME_DATA_DIR, Quit ends the host).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? Path.Combine(Environment.CurrentDirectory, "data") : dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void Quit() { Engine.QuitRequested = true; }
	}
}
