using UnityEngine;

/// <summary>
/// Asks the player to rate the game; rating or refusing stops the prompt (Saver "rate" = False).
/// </summary>
public class PopupRate : Popup {

	public string url;

	void OnRate() {
		StopAsking();
		Application.OpenURL(url);
	}

	void OnRateNever() {
		StopAsking();
	}

	private void StopAsking() {
		Saver.GetInstance();
		Saver.instance.Put("rate", false.ToString());
		Saver.instance.Save();
		PopupManager.instance.OnClosed();
	}
}
