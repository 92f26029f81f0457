using System.Collections.Generic;

/// <summary>
/// The menu's states. SetState shows a state at once; Update, when nextState differs, fades the current
/// state's windows out and then the next state's windows in.
/// </summary>
public class ContextMenu {

	public int stateMain = 0;
	public int statePlay = 1;
	public int stateOptions = 2;
	public int stateGoals = 3;
	public int stateLoading = 4;
	public int stateHighScore = 5;
	public int stateScore = 6;
	public int stateShop = 7;
	public int stateStory = 8;
	public int stateGame = 9;

	public int nextState;

	private int current;
	private bool changing;

	private List<MenuState> states = new List<MenuState>() {
		new MenuMain(), new MenuPlay(), new MenuOptions(), new MenuGoals(), new MenuLoading(),
		new MenuHighScore(), new MenuScore(), new MenuShop(), new MenuStory(), new MenuGame()
	};

	public MenuState GetState(int state) {
		return states[state];
	}

	// Hides every other state's windows at once and fades this state's windows in.
	public void SetState(int state) {
		for(int i = 0; i < states.Count; i++) {
			if(i != state) {
				foreach(Window w in states[i].windows) {
					w.Hide();
				}
			}
		}
		current = state;
		changing = false;
		FadeIn();
	}

	public void Update() {
		if(nextState == current) {
			if(changing) {
				changing = false;
				FadeIn();
			}
			return;
		}
		if(!changing) {
			changing = true;
			foreach(Window w in states[current].windows) {
				w.SetFade(Window.Fade.Out);
			}
		}
		foreach(Window w in states[current].windows) {
			if(w.gameObject.activeSelf) {
				return;
			}
		}
		changing = false;
		current = nextState;
		FadeIn();
	}

	private void FadeIn() {
		foreach(Window w in states[current].windows) {
			w.SetFade(Window.Fade.In);
		}
	}
}
