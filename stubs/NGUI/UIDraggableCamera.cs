// Stand-in for the NGUI UI library: UIDraggableCamera, a camera dragged by touches and kept within its widgets' bounds.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour {

	// A press stops a spring that is moving the camera.
	public void Press(bool isPressed) {
		if (isPressed) {
			SpringPosition sp = GetComponent<SpringPosition>();
			if (sp != null) {
				sp.enabled = false;
			}
		}
	}

	// Widgets have no size in the stand-in, so there are no bounds to pull the camera back into.
	public bool ConstrainToBounds(bool immediate) {
		return false;
	}
}
