// Stand-in for the Unity engine (Unity 4 API as the game calls it): GUIText (nothing is drawn).
namespace UnityEngine {
	public sealed class GUIText : Behaviour {
		public string text = "";
	}
}
