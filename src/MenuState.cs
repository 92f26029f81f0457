using System.Collections.Generic;

/// <summary>
/// A state of the menu: the windows shown together; OnFadeIn/OnFadeOut run when its first window ends a fade.
/// </summary>
public class MenuState {

	public List<Window> windows = new List<Window>();

	public virtual void OnFadeIn() {
	}

	public virtual void OnFadeOut() {
	}
}
