// Stand-in for the Unity engine: Time, in game time (every frame is 0.02 s); realtimeSinceStartup is the wall clock.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : (float)Engine.deltaTime; } }
		public static float time { get { return (float)(Engine.inFixed ? Engine.fixedTime : Engine.time); } }
		public static float realtimeSinceStartup { get { return (float)started.Elapsed.TotalSeconds; } }
		static readonly System.Diagnostics.Stopwatch started = System.Diagnostics.Stopwatch.StartNew();
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
	}
}
