// Stand-in for the Unity engine: UnityException and ScreenCapture (nothing is drawn, so nothing is captured).
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception innerException) : base(message, innerException) { }
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename) { }
		public static void CaptureScreenshot(string filename, int superSize) { }
	}
}
