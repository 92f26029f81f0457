// Stand-in for the Unity engine (Unity 4 API as the game calls it): Application, an Android player.
namespace UnityEngine {
	public static class Application {
		public static string persistentDataPath { get { return Engine.persistentDataPath; } }
		public static string dataPath { get { return System.AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate = -1;

		public static void Quit() { Engine.quitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}
}
