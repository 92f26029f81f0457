// Stand-in for the Unity engine (Unity 4 API as the game calls it): GUIText (nothing is drawn).
namespace UnityEngine {
	public sealed class GUIText : Behaviour {
		public string text = "";
		public Color color = Color.white;
		public Material material;
		public int fontSize;
		public Vector2 pixelOffset;
	}
}
