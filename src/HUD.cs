/*
 * Runs the in-game pause flow. OnPause saves TimeScale.scale, sets it to 0 and fades in the pause
 * menu. The resume paths restore the saved value, fade a window out and re-enable the gameplay
 * controllers. Options and exit-confirmation windows sit on top of the pause menu, and transitions
 * finish in fade callbacks that unsubscribe themselves. The UI roots are turned on when pausing
 * and off only after a resume fade-out completes.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
	public GameObject uiRoot;

	public GameObject uiRootCam;

	public WindowManager wManager;

	public Window inGameMenuGO;

	public Window inGameOptions;

	public Window inGameExit;

	public bool canPauseOnPause;

	private bool canResume;

	private float currentTimeScale;

	private void Awake()
	{
		// Awake registers this object as the shared HUD and initializes the window manager before
		// any Start method runs.
		GameDependencies.hud = this;
		this.wManager.Initialize();
		this.canPauseOnPause = false;
	}

	private void Start()
	{
	}

	private void OnFadeIntoPause()
	{
		// A one-shot handler: it unsubscribes so later fade-ins don't fire it, then lets Escape
		// resume.
		this.inGameMenuGO.onFadeIn -= new Window.OnFade(this.OnFadeIntoPause);
		this.canResume = true;
	}

	private void Update()
	{
		// Escape first cancels the exit confirmation if it is open. It then closes the options
		// window if that is shown, or otherwise resumes from the pause menu.
		if (this.canResume && Input.GetKeyDown(KeyCode.Escape) && GameDependencies.paused)
		{
			if (this.inGameExit.gameObject.activeSelf)
			{
				this.OnExitCANCEL();
			}
			if (this.inGameOptions.gameObject.activeSelf)
			{
				this.OnResumeOptions();
			}
			else
			{
				this.OnResume();
			}
		}
	}

	public void OnPause()
	{
		this.ActivateUIParent();
		// The previous value is saved so resuming restores whatever speed the game had. Resuming
		// without a prior pause restores 0.
		this.currentTimeScale = TimeScale.scale;
		TimeScale.scale = 0f;
		this.inGameMenuGO.gameObject.SetActive(true);
		this.inGameMenuGO.fade = Window.Fade.In;
		this.inGameMenuGO.onFadeIn += new Window.OnFade(this.OnFadeIntoPause);
		GameDependencies.SetActivePauseButton(false);
		GameDependencies.SetActiveConsumablesButtons(false);
		GameDependencies.paused = true;
		if (AudioListenerController.instance != null)
		{
			AudioListenerController.instance.PlaySound(GameSounds.pause, false);
		}
		if (GoalsController.instance != null)
		{
			Goal current = GoalsController.instance.GetCurrent();
			if (current != null)
			{
				GoalsMinipopupController.instance.ShowAndMantain(current, Localizator.instance.Apply("currentGoal"), Localizator.instance.Apply(current.id));
			}
		}
		// Escape stays blocked until OnFadeIntoPause runs at the end of the fade-in.
		this.canResume = false;
	}

	private void OnResume()
	{
		TimeScale.scale = this.currentTimeScale;
		this.inGameMenuGO.fade = Window.Fade.Out;
		// The UI roots are switched off in OnFadeOut, after the fade has finished, so the menu
		// stays visible while it fades.
		this.inGameMenuGO.onFadeOut += new Window.OnFade(this.OnFadeOut);
		GameDependencies.SetActivePauseButton(true);
		GameDependencies.SetActiveConsumablesButtons(true);
		GameDependencies.paused = false;
		if (AudioListenerController.instance != null)
		{
			AudioListenerController.instance.PlaySound(GameSounds.button_released, false);
		}
		if (GoalsMinipopupController.instance != null)
		{
			GoalsMinipopupController.instance.StopMantain();
		}
		GameDependencies.wormAttack.AttackEnabled = true;
		GameDependencies.attractController.attractEnabled = true;
		GameDependencies.speedUpController.speedUpEnabled = true;
		GameDependencies.speedDownController.speedDownEnabled = true;
	}

	private void OnOptions()
	{
		this.inGameMenuGO.fade = Window.Fade.Out;
		// Uses the handler that leaves the UI roots active, because the options window is shown
		// under the same roots.
		this.inGameMenuGO.onFadeOut += new Window.OnFade(this.OnFadeOutNODeactivateUIParent);
		this.inGameOptions.gameObject.SetActive(true);
		this.inGameOptions.fade = Window.Fade.In;
		if (AudioListenerController.instance != null)
		{
			AudioListenerController.instance.PlaySound(GameSounds.button_released, false);
		}
		if (GoalsMinipopupController.instance != null)
		{
			GoalsMinipopupController.instance.StopMantain();
		}
	}

	private void OnResumeOptions()
	{
		// Does the same restore as OnResume, but fades out the options window instead of the pause
		// menu.
		TimeScale.scale = this.currentTimeScale;
		this.inGameOptions.fade = Window.Fade.Out;
		this.inGameOptions.onFadeOut += new Window.OnFade(this.OnFadeOut);
		GameDependencies.SetActivePauseButton(true);
		GameDependencies.SetActiveConsumablesButtons(true);
		GameDependencies.paused = false;
		if (AudioListenerController.instance != null)
		{
			AudioListenerController.instance.PlaySound(GameSounds.button_released, false);
		}
		if (GoalsMinipopupController.instance != null)
		{
			GoalsMinipopupController.instance.StopMantain();
		}
		GameDependencies.wormAttack.AttackEnabled = true;
		GameDependencies.attractController.attractEnabled = true;
		GameDependencies.speedUpController.speedUpEnabled = true;
		GameDependencies.speedDownController.speedDownEnabled = true;
	}

	private void OnExit()
	{
		this.inGameExit.gameObject.SetActive(true);
		this.inGameExit.fade = Window.Fade.In;
		if (AudioListenerController.instance != null)
		{
			AudioListenerController.instance.PlaySound(GameSounds.button_released, false);
		}
		// Pause-menu colliders are disabled while the confirmation is shown, so buttons behind it
		// can't be pressed. OnExitCANCEL turns them back on.
		foreach (Collider collider in this.inGameMenuGO.GetComponentsInChildren<Collider>())
		{
			collider.enabled = false;
		}
	}

	private void OnFadeOut()
	{
		// Unsubscribes from all three windows because any of them may have attached this handler.
		// Removing a handler that isn't attached does nothing.
		this.inGameMenuGO.onFadeOut -= new Window.OnFade(this.OnFadeOut);
		this.inGameExit.onFadeOut -= new Window.OnFade(this.OnFadeOut);
		this.inGameOptions.onFadeOut -= new Window.OnFade(this.OnFadeOut);
		this.DeactivateUIParent();
	}

	private void OnFadeOutNODeactivateUIParent()
	{
		this.inGameMenuGO.onFadeOut -= new Window.OnFade(this.OnFadeOutNODeactivateUIParent);
	}

	public void ActivateUIParent()
	{
		this.uiRoot.SetActive(true);
		this.uiRootCam.SetActive(true);
	}

	public void DeactivateUIParent()
	{
		this.uiRoot.SetActive(false);
		this.uiRootCam.SetActive(false);
	}

	private void OnExitOK()
	{
		// SleepTimeout.SystemSetting gives control of screen sleep back to the device.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		if (GoalsMinipopupController.instance != null)
		{
			GoalsMinipopupController.instance.Reset();
		}
		this.canPauseOnPause = false;
		GameScene.instance.menu.OnExitFromGameToMenu();
		if (AudioListenerController.instance != null)
		{
			AudioListenerController.instance.StopMusic();
		}
		if (AudioListenerController.instance != null)
		{
			AudioListenerController.instance.PlaySound(GameSounds.button_released, false);
		}
	}

	private void OnExitCANCEL()
	{
		if (AudioListenerController.instance != null)
		{
			AudioListenerController.instance.PlaySound(GameSounds.button_released, false);
		}
		this.inGameExit.fade = Window.Fade.Out;
		// This fade-out leaves the UI roots on because the pause menu stays open.
		this.inGameExit.onFadeOut += new Window.OnFade(this.OnFadeOutEXIT);
		foreach (Collider collider in this.inGameMenuGO.GetComponentsInChildren<Collider>())
		{
			collider.enabled = true;
		}
	}

	private void OnFadeOutEXIT()
	{
		this.inGameExit.onFadeOut -= new Window.OnFade(this.OnFadeOutEXIT);
	}
}
