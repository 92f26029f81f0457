/*
 * Registers itself as the game's bull rush button and hides on Awake. SetAmount looks up the
 * consumable's catalog item and hides the button when given zero. A press starts the rush through
 * the speed-up controller and dragon, records the use in progress, goals and metrics, shows
 * feedback text, plays a sound and hides the button.
 */
using UnityEngine;

public class BullRushButton : InGameButton
{
	int amount;
	Item item;
	Feedback.Frame frame = new Feedback.Frame();

	void Awake()
	{
		GameDependencies.bullRushButton = this;
		SetActive (false);
	}

	public void SetAmount(int amount)
	{
		item = Catalog.instance.Search("consumableBullRush");
		this.amount = amount;
		if(this.amount == 0)
		{
			gameObject.SetActive(false);
			return;
		}
	}
	
	public override void OnPressed()
	{
		base.OnPressed();
		GameDependencies.speedUpController.enabled = true;
		GameDependencies.dragon.SetBullRushActive ();
		amount--;

		Progress.GetInstance();
		if(item != null)
		{
			Progress.instance.Add(item.id, Progress.AddType.Use);
			if(Catalog.instance != null)
			{
				Catalog.instance.FillAcordingToProgress();
			}
		}

		gameObject.SetActive(false);

		Feedback.instance.Get(FeedIndexer.indexBullRushText, frame);

		Metrics.ConsumableSpent("BullRush");

		if(GoalsController.instance != null)
		{
			GoalsController.instance.gm.UpdateGoals(GoalsController.itemUseBullRush, string.Empty, 1, false);
		}

		AudioListenerController.instance.PlaySound(GameSounds.bullrush, false);
	}
}
