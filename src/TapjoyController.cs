using UnityEngine;

/// <summary>
/// Shows or hides the offer wall icon.
/// </summary>
public class TapjoyController : MonoBehaviour {

	public static TapjoyController instance;

	public GameObject icon;
	public bool showIcon;

	void Awake() {
		instance = this;
	}

	public void Check() {
		icon.SetActive(showIcon);
	}
}
