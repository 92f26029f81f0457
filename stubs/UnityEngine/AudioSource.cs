// Stand-in for the Unity engine (Unity 4 API as the game calls it): AudioSource; there is no sound device, so
// Play leaves it not playing.
namespace UnityEngine {
	public sealed class AudioSource : Behaviour {
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		public bool isPlaying { get { return false; } }

		public void Play() { }
		public void Stop() { }

	}
}
