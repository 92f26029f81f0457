// Stand-in for the Unity engine (Unity 4 API as the game calls it): Camera, treated as orthographic over the
// 640 x 960 screen for the point conversions (nothing is drawn).
namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		// The first enabled camera tagged "MainCamera" on an active object, as in Unity.
		public static Camera main {
			get {
				foreach (GameObject go in Engine.gameObjects)
					if (go.tag == "MainCamera" && go.activeInHierarchy) {
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public int pixelWidth { get { return Screen.width; } }
		public float aspect { get { return pixelWidth / (float)Screen.height; } }

		Vector3 ViewportToWorldPoint(Vector3 v) {
			float h = orthographicSize, w = h * aspect;
			return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * w, (v.y * 2f - 1f) * h, v.z);
		}
		Vector3 ScreenToViewportPoint(Vector3 s) {
			return new Vector3(s.x / pixelWidth, s.y / Screen.height, s.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographicSize, w = h * aspect;
			return new Vector3(l.x / w * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 v = ScreenToViewportPoint(s);
			v.z = nearClipPlane;
			return new Ray(ViewportToWorldPoint(v), transform.forward);
		}
	}
}
