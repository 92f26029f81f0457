// Stand-in for the Unity engine (Unity 4 API as the game calls it): GUI immediate-mode calls (nothing is drawn).
namespace UnityEngine {
	public static class GUI {
		public static Color color = Color.white;
		public static bool enabled = true;
		public static int depth;

		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
