using UnityEngine;

/// <summary>
/// The IK demo's scene: a camera looking down on the XZ plane and a chain of joints along +Z ending
/// in the head; the mouse (touch) is the target.
/// </summary>
public class IKDemoScene {
	public static void Load() {
		GameObject cam = new GameObject("Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographic = true;
		cam.transform.position = new Vector3(0, 10, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);

		Transform parent = new GameObject("Manager").transform;
		foreach(string id in new string[] { "0", "1", "2", "head" }) {
			GameObject joint = new GameObject(id == "head" ? id : "joint" + id);
			joint.transform.parent = parent;
			joint.transform.localPosition = id == "0" ? Vector3.zero : Vector3.forward;
			joint.AddComponent<IKBehaviour>().id = id;
			parent = joint.transform;
		}
		GameObject.Find("Manager").AddComponent<Manager>();
	}
}
