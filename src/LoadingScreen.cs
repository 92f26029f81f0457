using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The loading screen over the change between menu and run: fades its panel in or out over frames and
/// calls OnFadeIn/OnFadeOut when the fade ends; can show the current goal.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public Camera cam;
	public GameObject panel;
	public Transform icon;
	public float iconUpY = 100f;
	public float iconDownY = 0f;
	public GameObject goal;
	public UILabel goalTitle;
	public UILabel goalDescription;
	public float fadeTime = 0.5f;

	public OnAction OnFadeIn;
	public OnAction OnFadeOut;

	private float alpha;
	private int direction;

	public void FadeIn() {
		panel.SetActive(true);
		direction = 1;
	}

	public void FadeOut() {
		direction = -1;
	}

	public void IconUp() {
		icon.localPosition = new Vector3(icon.localPosition.x, iconUpY, icon.localPosition.z);
	}

	public void IconDown() {
		icon.localPosition = new Vector3(icon.localPosition.x, iconDownY, icon.localPosition.z);
	}

	public void SetGoal(Goal g, string title, string desc) {
		goal.SetActive(true);
		goalTitle.text = title;
		goalDescription.text = desc;
	}

	public void DeactiveGoal() {
		goal.SetActive(false);
	}

	void Update() {
		if(direction == 0) {
			return;
		}
		alpha = Mathf.Clamp01(alpha + direction * Time.deltaTime / fadeTime);
		foreach(UIWidget w in panel.GetComponentsInChildren<UIWidget>(true)) {
			w.alpha = alpha;
		}
		if(direction > 0 && alpha >= 1f) {
			direction = 0;
			if(OnFadeIn != null) { OnFadeIn(); }
		}
		else if(direction < 0 && alpha <= 0f) {
			direction = 0;
			panel.SetActive(false);
			if(OnFadeOut != null) { OnFadeOut(); }
		}
	}
}
