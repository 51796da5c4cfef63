// Stand-in for the Unity engine: UnityException and ScreenCapture (nothing is drawn, so nothing is captured: a
// screenshot only prints the file it was asked to write).
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename, int superSize)
		{
			Debug.Log("ScreenCapture: " + filename + " (x" + superSize + "), not written: nothing is drawn");
		}
	}
}
