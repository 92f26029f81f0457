using UnityEngine;

/// <summary>
/// The HUD's pause button; the HUD hides it while paused.
/// </summary>
public class PauseButton : InGameButton
{
	void Awake()
	{
		GameDependencies.pauseButton = this;
	}

	public override void OnPressed()
	{
		GameDependencies.hud.OnPause();
	}
}
