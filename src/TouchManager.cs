using UnityEngine;

/// <summary>
/// The finger from the touch input (the pointer: position and button) with its phase and its ray
/// through the set camera, and the device's acceleration.
/// </summary>
public class TouchManager : MonoBehaviour {

	public class Finger {
		public Ray ray;
		public TouchPhase phase = TouchPhase.Canceled;
		public Vector3 positionCurrent;
		public Vector2 positionDelta;
	}

	public static TouchManager instance;

	public Finger[] fingers = new Finger[] { new Finger() };
	public int touchCount;
	public Vector3 acceleration;

	private Camera cam;

	void Awake() {
		instance = this;
	}

	public void SetCamera(Camera cam) {
		this.cam = cam;
	}

	void Update() {
		acceleration = Input.acceleration;
		Finger f = fingers[0];
		Vector3 pos = Input.mousePosition;
		bool down = Input.GetMouseButtonDown(0);
		bool up = Input.GetMouseButtonUp(0);
		bool held = Input.GetMouseButton(0);
		touchCount = (down || up || held) ? 1 : 0;
		if(down) {
			f.phase = TouchPhase.Began;
			f.positionCurrent = pos;
		}
		else if(up) {
			f.phase = TouchPhase.Ended;
		}
		else if(held) {
			f.phase = pos == f.positionCurrent ? TouchPhase.Stationary : TouchPhase.Moved;
		}
		else {
			f.phase = TouchPhase.Canceled;
		}
		f.positionDelta = pos - f.positionCurrent;
		f.positionCurrent = pos;
		f.ray = cam.ScreenPointToRay(pos);
	}
}
