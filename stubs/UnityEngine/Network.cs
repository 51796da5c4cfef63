// Stand-in for the Unity engine: WWW, WWWForm and Ping. Nothing is contacted: WWW fails at once, Ping never ends.
namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, System.IDisposable
	{
		public WWW(string url) { }
		public WWW(string url, WWWForm form) { }
		public string error { get { return "Cannot connect to destination host"; } }
		public string text { get { return ""; } }
		public bool isDone { get { return true; } }
		public void Dispose() { }
		public override bool keepWaiting { get { return false; } }
	}

	public class WWWForm
	{
		public void AddField(string fieldName, string value) { }
	}

	public sealed class Ping
	{
		public Ping(string address) { ip = address; }
		public string ip { get; private set; }
		public bool isDone { get { return false; } }
	}
}
