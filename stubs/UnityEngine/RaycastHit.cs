// Stand-in for the Unity engine (Unity 4 API as the game calls it): RaycastHit.
namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 normal { get; set; }
	}
}
