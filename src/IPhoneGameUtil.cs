/*
 * Targets 60 fps, disables auto-rotation to all four orientations, zeroes the sleep timeout, then
 * destroys this component.
 */
using UnityEngine;

public class IPhoneGameUtil : MonoBehaviour {

	void Awake () {
		Application.targetFrameRate = 60;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.sleepTimeout = 0;

		Destroy(this);
	}
}
