using UnityEngine;

/// <summary>
/// Spends a revive: sets the dragon's revive flag, which the next crash uses up (CollisionMngr).
/// The button hides until the HUD shows its buttons again (after that crash, or a resume).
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
		SetActive(false);
	}
}
