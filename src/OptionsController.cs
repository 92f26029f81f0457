using UnityEngine;

/// <summary>
/// The options window's sliders and tutorial checkbox, in the menu and in the run: applies a change at once
/// (a new sensibility to the run's dragon) and keeps it in the saves.
/// </summary>
public class OptionsController : MonoBehaviour {

	public UILabel label;

	void OnEnable() {
		Show();
	}

	void OnSoundChange(float value) {
		Options.sound = value;
		AudioListenerController.instance.SetSoundVolume(value);
		Keep("sound", value.ToString());
	}

	void OnMusicChange(float value) {
		Options.music = value;
		AudioListenerController.instance.SetMusicVolume(value);
		Keep("music", value.ToString());
	}

	void OnSensibilityChange(float value) {
		Options.sensibility = value;
		if(GameDependencies.dragon != null) GameDependencies.dragon.SetSensibility();
		Keep("sensibility", value.ToString());
	}

	void OnTutorialChange(bool active) {
		Options.tutorialActive = active;
		Keep("tutorialActive", active.ToString());
	}

	private void Keep(string key, string value) {
		Saver.GetInstance();
		Saver.instance.Put(key, value);
		Saver.instance.Save();
		Show();
	}

	// What the sliders and the checkbox show: the values in use.
	private void Show() {
		label.text = "sound " + AudioListenerController.instance.soundVolume + " music " + AudioListenerController.instance.musicVolume + " sensibility " + Options.sensibility + " tutorial " + Options.tutorialActive;
	}
}
