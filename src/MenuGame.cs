/// <summary>
/// The run: no menu window.
/// </summary>
public class MenuGame : MenuState {
}
