// Stand-in for the Unity engine (Unity 4 API as the game calls it): Input, fed by the host through Engine.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		internal struct TouchEvent { public float x, y; public string phase; }

		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();   // queued for the next frame
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static Queue<TouchEvent> touchEvents = new Queue<TouchEvent>();
		static bool held, buttonDown, buttonUp;
		static Touch touch;
		static bool touching;

		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; private set; }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Portrait; } }
		public static bool multiTouchEnabled = true;

		static Input() { Reset(); }

		internal static void Reset() {
			pressed.Clear(); down.Clear(); up.Clear(); touchEvents.Clear();
			held = buttonDown = buttonUp = touching = false;
			acceleration = new Vector3(0f, 0f, -1f);
			mousePosition = Vector3.zero;
		}

		// One queued touch event and the queued keys take effect in this frame.
		internal static void BeginFrame() {
			foreach (KeyCode k in pressed) down.Add(k);
			pressed.Clear();
			if (touchEvents.Count == 0) return;
			TouchEvent e = touchEvents.Dequeue();
			Vector2 pos = new Vector2(e.x, e.y);
			touch.deltaPosition = touching ? pos - touch.position : Vector2.zero;
			touch.position = pos;
			touch.deltaTime = Time.deltaTime;
			mousePosition = new Vector3(e.x, e.y, 0f);
			if (e.phase == "down") {
				held = true; buttonDown = true; touching = true;
				touch.phase = TouchPhase.Began;
				touch.tapCount = 1;
				touch.deltaPosition = Vector2.zero;
			} else if (e.phase == "up") {
				held = false; buttonUp = true;
				touch.phase = TouchPhase.Ended;
			} else {
				touch.phase = TouchPhase.Moved;
			}
		}

		internal static void EndFrame() {
			up.Clear();
			foreach (KeyCode k in down) up.Add(k);
			down.Clear();
			buttonDown = buttonUp = false;
			if (touch.phase == TouchPhase.Ended) touching = false;
			else touch.phase = TouchPhase.Stationary;
			touch.deltaPosition = Vector2.zero;
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyName(name)); }
		public static bool GetKey(string name) { return GetKey(KeyName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyName(name)); }
		static KeyCode KeyName(string name) {
			KeyCode k;
			return System.Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }

		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch[] touches { get { return touching ? new Touch[] { touch } : new Touch[0]; } }
		public static Touch GetTouch(int index) { return touch; }
	}
}
