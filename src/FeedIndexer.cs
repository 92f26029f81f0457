/// <summary>
/// Indices of the feed prefabs in Feedback.feeds.
/// </summary>
public static class FeedIndexer
{
	public const int indexImpact = 0;
	public const int indexBullRushText = 1;
	public const int indexFeedText2 = 2;
	public const int indexCandyCoinSilver = 3;
	public const int indexInvincibleImpactFX = 4;
	public const int indexEnemyPuff = 5;
	public const int indexBomb1 = 6;
	public const int indexBomb2 = 7;
	public const int indexBomb3 = 8;
	public const int indexHardCash = 9;
	/// <summary>
	/// count sizes the array in FeedbackPrefabs.Build, so each index above has to be unique and
	/// below it, or a slot is overwritten or the array overflows.
	/// </summary>
	public const int count = 10;
}
