using UnityEngine;

/// <summary>
/// Spends a revive: sets the dragon's revive flag; one use per appearance.
/// </summary>
public class ReviveButton : ConsumableButton
{
	void Awake()
	{
		GameDependencies.reviveButton = this;
		itemId = "consumableRevive";
		metricsId = "Revive";
		goalId = GoalsController.itemUseRevive;
		sound = GameSounds.revive;
		SetActive(false);
	}

	public override void OnPressed()
	{
		base.OnPressed();
		GameDependencies.dragon.SetRevive();
		gameObject.SetActive(false);
	}
}
