// Stand-in for the Unity engine (Unity 4 API as the game calls it): RuntimePlatform.
namespace UnityEngine {
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
}
