using UnityEngine;

/// <summary>
/// Spends a smart bomb: every enemy on screen is attacked in smart bomb mode, so EntityManager plays
/// the explosions and hides this button until they end.
/// </summary>
public class SmartBombButton : ConsumableButton
{
	void Awake()
	{
		GameDependencies.smartBombButton = this;
		itemId = "consumableSmartBomb";
		metricsId = "SmartBomb";
		goalId = GoalsController.itemUseSmartBomb;
		sound = GameSounds.bomb;
		SetActive(false);
	}

	public override void OnPressed()
	{
		base.OnPressed();
		GameDependencies.entityManager.smartBombMode = true;
		GameDependencies.dragon.ActivateSmartBomb();
		GameDependencies.entityManager.smartBombMode = false;
	}
}
