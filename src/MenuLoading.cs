/// <summary>
/// The loading window before a run.
/// </summary>
public class MenuLoading : MenuState {

	public Menu menu;
}
