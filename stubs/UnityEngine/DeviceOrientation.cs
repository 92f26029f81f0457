// Stand-in for the Unity engine (Unity 4 API as the game calls it): DeviceOrientation.
namespace UnityEngine {
	public enum DeviceOrientation { Portrait = 1 }
}
