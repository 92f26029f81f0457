// Stand-in for the Unity engine (Unity 4 API as the game calls it): Space.
namespace UnityEngine {
	public enum Space { World = 0, Self = 1 }
}
