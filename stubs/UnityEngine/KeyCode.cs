// Stand-in for the Unity engine (Unity 4 API as the game calls it): KeyCode (Unity's values).
namespace UnityEngine {
	public enum KeyCode { Escape = 27, D = 100, F = 102 }
}
