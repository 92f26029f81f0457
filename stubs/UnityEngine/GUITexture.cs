// Stand-in for the Unity engine (Unity 4 API as the game calls it): GUITexture (nothing is drawn).
namespace UnityEngine {
	public sealed class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
