// Stand-in for the Unity engine (Unity 4 API as the game calls it): AudioClip (no samples).
namespace UnityEngine {
	public sealed class AudioClip : Object {
	}
}
