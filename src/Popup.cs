/// <summary>
/// A window shown through the PopupManager; its close button sends OnClose.
/// </summary>
public class Popup : Window {

	void OnClose() {
		PopupManager.instance.OnClosed();
	}
}
