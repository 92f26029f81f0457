using UnityEngine;

/// <summary>
/// A popup with a message and a button that sends its method to its target.
/// </summary>
public class PopupSimpleButton : Popup {

	public UILabel label;
	public UILabel buttonLabel;

	private string method;
	private GameObject target;

	public void Fill(string text, string btnLabel, string method, GameObject target) {
		label.text = text;
		buttonLabel.text = btnLabel;
		this.method = method;
		this.target = target;
	}

	void OnButton() {
		target.SendMessage(method);
	}
}
