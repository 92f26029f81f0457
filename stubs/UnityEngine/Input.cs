// Stand-in for the Unity engine (Unity 4 API as the game calls it): Input, fed by the host through Engine.
// The finger is the mouse: one queued touch event takes effect in each frame.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		internal struct TouchEvent { public float x, y; public string phase; }

		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();   // queued for the next frame
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static Queue<TouchEvent> touchEvents = new Queue<TouchEvent>();
		static bool held, buttonDown, buttonUp;

		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; private set; }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Portrait; } }

		static Input() { Reset(); }

		internal static void Reset() {
			pressed.Clear(); down.Clear(); touchEvents.Clear();
			held = buttonDown = buttonUp = false;
			acceleration = new Vector3(0f, 0f, -1f);
			mousePosition = Vector3.zero;
		}

		internal static void BeginFrame() {
			foreach (KeyCode k in pressed) down.Add(k);
			pressed.Clear();
			if (touchEvents.Count == 0) return;
			TouchEvent e = touchEvents.Dequeue();
			mousePosition = new Vector3(e.x, e.y, 0f);
			if (e.phase == "down") { held = true; buttonDown = true; }
			else if (e.phase == "up") { held = false; buttonUp = true; }
		}

		internal static void EndFrame() {
			down.Clear();
			buttonDown = buttonUp = false;
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
	}
}
