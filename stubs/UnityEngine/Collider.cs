// Stand-in for the Unity engine (Unity 4 API as the game calls it): Collider; no physics runs, a ray can be cast at it.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;

		// The world box of the collider; a bare Collider is a unit box at its transform.
		public virtual Bounds bounds { get { return WorldBounds(Vector3.zero, Vector3.one); } }

		protected Bounds WorldBounds(Vector3 center, Vector3 size) {
			Matrix4x4 m = transform.localToWorldMatrix;
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}

		// The ray against the collider's world box (axis-aligned).
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy) return false;
			float d;
			return bounds.IntersectRay(ray, out d) && d <= distance;
		}
	}
}
