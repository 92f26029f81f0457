using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the windows under it, found by their GameObject's name.
/// </summary>
public class WindowManager : MonoBehaviour {

	private List<Window> windows = new List<Window>();

	public void Initialize() {
		windows = new List<Window>(GetComponentsInChildren<Window>(true));
	}

	public Window GetWindowByName(string name) {
		return windows.Find(w => w.name == name);
	}

	// Hides every window at once.
	public void Reset() {
		foreach(Window w in windows) {
			w.Hide();
		}
	}
}
