using UnityEngine;

/// <summary>
/// The score multiplier: a base one (ForceMultiplier, e.g. the daily bonus) times the multiplier
/// mode's (a bonus, shown on the coins while above 1).
/// </summary>
public class MultiplierController : MonoBehaviour
{
	public int multiplierModeMultiplier = 1;

	int multiplier = 1;

	void Awake()
	{
		GameDependencies.multiplierController = this;
	}

	public int CurrentMultiplier {
		get { return multiplier * multiplierModeMultiplier; }
	}

	public void ForceMultiplier(int multiplier)
	{
		this.multiplier = multiplier;
	}
}
