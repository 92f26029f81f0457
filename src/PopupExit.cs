/// <summary>
/// The quit dialog of the main menu; its buttons send OnExitMainOK / OnExitMainCANCEL to the Menu.
/// </summary>
public class PopupExit : Window {
}
