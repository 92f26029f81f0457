using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A menu panel that fades its widgets in or out over frames; onFadeIn/onFadeOut run when a fade ends,
/// and a window that has faded out is deactivated.
/// </summary>
public class Window : MonoBehaviour {

	public enum Fade { In, Out }

	public delegate void OnFade();

	public OnFade onFadeIn;
	public OnFade onFadeOut;

	public float fadeTime = 0.25f;

	private List<UIWidget> widgets;
	private float alpha;
	private bool fading;
	private Fade mFade = Fade.In;

	public Fade fade {
		get { return mFade; }
		set { SetFade(value); }
	}

	// Collects the widgets that the fade changes again (after children were added or removed).
	public void GetWidgets(bool includeInactive) {
		widgets = new List<UIWidget>(GetComponentsInChildren<UIWidget>(includeInactive));
	}

	// Fading in activates the window first; fading out an inactive window does nothing.
	public void SetFade(Fade f) {
		mFade = f;
		if(f == Fade.In && !gameObject.activeSelf) {
			alpha = 0f;
			gameObject.SetActive(true);
			Apply();
		}
		fading = gameObject.activeSelf;
	}

	// Hides the window at once, with no callback.
	public void Hide() {
		fading = false;
		alpha = 0f;
		gameObject.SetActive(false);
	}

	void Update() {
		if(!fading) {
			return;
		}
		alpha += (mFade == Fade.In ? Time.deltaTime : -Time.deltaTime) / fadeTime;
		if(mFade == Fade.In && alpha >= 1f) {
			alpha = 1f;
			fading = false;
			Apply();
			if(onFadeIn != null) { onFadeIn(); }
		}
		else if(mFade == Fade.Out && alpha <= 0f) {
			alpha = 0f;
			fading = false;
			Apply();
			gameObject.SetActive(false);
			if(onFadeOut != null) { onFadeOut(); }
		}
		else {
			Apply();
		}
	}

	private void Apply() {
		if(widgets == null) {
			GetWidgets(true);
		}
		foreach(UIWidget w in widgets) {
			w.alpha = alpha;
		}
	}
}
