// Stand-in for the Unity engine (Unity 4 API as the game calls it): BoxCollider.
namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public Vector3 extents { set { size = value * 2f; } }
		public override Bounds bounds { get { return WorldBounds(center, size); } }
	}
}
