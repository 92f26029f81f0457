// Stand-in for the Unity engine (Unity 4 API as the game calls it): Screen, a 640 x 960 portrait screen.
namespace UnityEngine {
	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
	}
}
