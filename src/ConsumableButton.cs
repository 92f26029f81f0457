using UnityEngine;

/// <summary>
/// Base of the warp, smart bomb and revive buttons: holds how many of one consumable the run has,
/// and on a press records one use (progress, catalog, metrics, goals, sound). With none left the
/// button switches off for the rest of the run.
/// </summary>
public class ConsumableButton : InGameButton
{
	protected string itemId;
	protected string metricsId;
	protected string goalId;
	protected GameSounds sound;

	int amount;
	Item item;

	public void SetAmount(int amount)
	{
		item = Catalog.instance.Search(itemId);
		this.amount = amount;
		if(this.amount <= 0)
		{
			gameObject.SetActive(false);
		}
	}

	public override void OnPressed()
	{
		amount--;

		Progress.GetInstance();
		if(item != null)
		{
			Progress.instance.Add(item.id, Progress.AddType.Use);
			Catalog.instance.FillAcordingToProgress();
		}

		if(amount <= 0)
		{
			gameObject.SetActive(false);
		}

		Metrics.ConsumableSpent(metricsId);

		if(GoalsController.instance != null)
		{
			GoalsController.instance.gm.UpdateGoals(goalId, string.Empty, 1, false);
		}

		AudioListenerController.instance.PlaySound(sound, false);
	}
}
