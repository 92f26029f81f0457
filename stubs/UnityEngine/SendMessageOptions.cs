// Stand-in for the Unity engine (Unity 4 API as the game calls it): SendMessageOptions.
namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver = 0 }
}
