// Stand-in for the Unity engine: Debug prints one line per message to standard output.
using System;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
		public static void LogException(Exception exception)
		{
			string at = string.Join(" < ", new StackTrace(exception).GetFrames().Where(f => f.GetMethod()?.DeclaringType is Type t && t.Name.Length > 0 && !(t.Namespace ?? "").StartsWith("System")).Take(3)
				.Select(f => f.GetMethod().DeclaringType?.Name + "." + f.GetMethod().Name));
			Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + (at.Length > 0 ? " (at " + at + ")" : ""));
		}
		/// <summary>
		/// This draws nothing; Unity shows the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
