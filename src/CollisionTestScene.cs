using UnityEngine;

/// <summary>
/// The collision test's scene: a corridor segment 40 wide and 20 high (corners ptr, pbr, ptl, pbl)
/// and a circle at center touching its right wall. The editor's gizmo pass (OnDrawGizmos) runs it.
/// </summary>
public class CollisionTestScene {
	public static void Load() {
		GameObject go = new GameObject("CollisionTest");
		CollisionTest test = go.AddComponent<CollisionTest>();
		test.ptr = Point("ptr", go, 20, 20);
		test.pbr = Point("pbr", go, 20, 0);
		test.ptl = Point("ptl", go, -20, 20);
		test.pbl = Point("pbl", go, -20, 0);
		test.center = Point("center", go, 18, 10);
	}

	static Transform Point(string name, GameObject parent, float x, float y) {
		Transform t = new GameObject(name).transform;
		t.parent = parent.transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}
}
