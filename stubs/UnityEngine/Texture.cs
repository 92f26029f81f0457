// Stand-in for the Unity engine (Unity 4 API as the game calls it): Texture, blank, with a size.
namespace UnityEngine {
	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
}
