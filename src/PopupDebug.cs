/// <summary>
/// The debug popup; its buttons send their handlers (OnResetSaves...) to the Menu.
/// </summary>
public class PopupDebug : Popup {
}
