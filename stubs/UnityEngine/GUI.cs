// Stand-in for the Unity engine (Unity 4 API as the game calls it): GUI immediate-mode calls (nothing is drawn).
namespace UnityEngine {
	public static class GUI {

		public static void Label(Rect position, string text) { }
	}
}
