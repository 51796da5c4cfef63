// Stand-in for the Unity engine: the UnityEngine.Networking namespace, imported by the game but not used.
namespace UnityEngine.Networking
{
	static class NetworkingNamespace { }
}
