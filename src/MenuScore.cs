/// <summary>
/// The score screen after a run; the count-up starts once its window has faded in.
/// </summary>
public class MenuScore : MenuState {

	public override void OnFadeIn() {
		Menu.instace.finalScore.SetScore();
	}
}
