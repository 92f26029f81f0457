using UnityEngine;

/// <summary>
/// The score multiplier: a base one (ForceMultiplier, e.g. the daily bonus) times the multiplier
/// mode's (a bonus, shown on the coins while above 1).
/// </summary>
public class MultiplierController : MonoBehaviour
{
	public int multiplierModeMultiplier = 1;
	/// <summary>
	/// The multiplier mode a bonus orb starts, and its seconds of run time.
	/// </summary>
	public int bonusMultiplier;
	public float bonusTime;

	int multiplier = 1;
	float bonusTimeLeft;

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

	public void StartMultiplierMode()
	{
		multiplierModeMultiplier = bonusMultiplier;
		bonusTimeLeft = bonusTime;
	}

	void Update()
	{
		if (multiplierModeMultiplier > 1) {
			bonusTimeLeft -= Time.deltaTime * TimeScale.scale;
			if (bonusTimeLeft <= 0) {
				multiplierModeMultiplier = 1;
			}
		}
	}
}
