// Stand-in for the NGUI UI library: NGUITools, helpers to add and destroy GameObjects.
using UnityEngine;

static public class NGUITools {

	// Clones the prefab under the parent, at its origin, on the parent's layer.
	static public GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A GameObject leaves its parent at once, so it is no longer found there before the end of the frame.
	static public void Destroy(Object obj) {
		if (obj != null) {
			if (obj is GameObject) {
				GameObject go = obj as GameObject;
				go.transform.parent = null;
			}
			Object.Destroy(obj);
		}
	}
}
