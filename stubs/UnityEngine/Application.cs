// Stand-in for the Unity engine (Unity 4 API as the game calls it): Application, an Android player.
namespace UnityEngine {
	public static class Application {
		public static string persistentDataPath { get { return Engine.persistentDataPath; } }
		public static string dataPath { get { return System.AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static int loadedLevel { get { return 0; } }
		public static string loadedLevelName { get { return ""; } }

		public static void Quit() { Engine.quitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}
}
