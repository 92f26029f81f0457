using UnityEngine;

/// <summary>
/// The calibration tools' scene: a marker that follows the tilt and a GUIText showing orientation
/// and acceleration.
/// </summary>
public class CalibrationScene {
	public static void Load() {
		new GameObject("CalibreMover").AddComponent<CalibreMover>();
		GameObject debug = new GameObject("CalibrateDebug", typeof(GUIText));
		debug.AddComponent<CalibrateDebug>();
	}
}
