using UnityEngine;

/// <summary>
/// Spends a warp: the dragon jumps ahead by distance (in the units of DragonController.AddDistance).
/// </summary>
public class WarpButton : ConsumableButton
{
	public float distance = 1000f;

	void Awake()
	{
		GameDependencies.warpButton = this;
		itemId = "consumableWarp";
		metricsId = "Warp";
		goalId = GoalsController.itemUseWarp;
		sound = GameSounds.warp;
		SetActive(false);
	}

	public override void OnPressed()
	{
		base.OnPressed();
		GameDependencies.dragon.StartWarp(distance);
	}
}
