// Stand-in for the Unity engine (Unity 4 API as the game calls it): TrailRenderer (nothing is drawn).
namespace UnityEngine {
	public sealed class TrailRenderer : Renderer {
		public float time = 5f;
	}
}
