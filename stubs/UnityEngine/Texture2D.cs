// Stand-in for the Unity engine (Unity 4 API as the game calls it): Texture2D, blank, with a size.
namespace UnityEngine {
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
