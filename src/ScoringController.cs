using UnityEngine;

/// <summary>
/// Points of the run: what a coin is worth, and adding points to the run's Score.
/// </summary>
public class ScoringController : MonoBehaviour
{
	public int coinNormalScore = 10;
	/// <summary>
	/// The coins a bonus orb's bag of coins scores.
	/// </summary>
	public int coinsBag;

	Score score;

	void Awake()
	{
		GameDependencies.scoringController = this;
	}

	public void SetDependencies()
	{
		score = Score.instance;
	}

	public void AddScore(int points)
	{
		score.score += points;
	}
}
