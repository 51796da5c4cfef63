// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes come from the Engine's scene table).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
