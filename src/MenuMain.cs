/// <summary>
/// The main menu.
/// </summary>
public class MenuMain : MenuState {
}
