/// <summary>
/// A popup with a message.
/// </summary>
public class PopupSimple : Popup {

	public UILabel label;

	public void Fill(string text) {
		label.text = text;
	}
}
