// Stand-in for the Unity engine (Unity 4 API as the game calls it): AudioListener.
namespace UnityEngine {
	public sealed class AudioListener : Behaviour {
		public static float volume = 1f;
		public static bool pause;
	}
}
