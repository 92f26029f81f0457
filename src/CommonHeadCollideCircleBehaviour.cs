/*
 * Collects an entity when the dragon's head overlaps it. The head's checker tests a circle of
 * radius at the entity's position, and each hit handler here (normal, blinking or bull rush) calls
 * Collect, which clears the entity. Subclasses extend Collect and call AddScore.
 */
using UnityEngine;

/// <summary>
/// Collected by the dragon's head inside radius: any hit clears the entity.
/// </summary>
public class CommonHeadCollideCircleBehaviour : EntityBehaviour, IHeadColisionableBehaviour
{
	public float radius;

	/// <summary>
	/// Shared by all instances; its position is overwritten just before each Feedback call.
	/// </summary>
	protected static Feedback.Frame frame = new Feedback.Frame();

	public CommonHeadCollideCircleBehaviour(Entity entity) : base(entity)
	{
	}

	public virtual bool CanCollideHead()
	{
		// False once Collect has cleared the entity.
		return !entity.cleared;
	}

	public virtual bool CheckHeadCollide(ICollisionChecker collisionChecker, out Vector3 collidePos, out Vector3 penetration)
	{
		return collisionChecker.CheckCircleCollision(entity.position, radius, out collidePos, out penetration);
	}

	public virtual void OnHeadCollide(Vector3 collidePos, Vector3 penetration)
	{
		Collect();
	}

	public virtual void OnHeadCollideBlink(Vector3 collidePos, Vector3 penetration)
	{
		Collect();
	}

	public virtual void OnHeadCollideBullRush(Vector3 collidePos, Vector3 penetration)
	{
		Collect();
	}

	protected virtual void Collect()
	{
		entity.ClearCall();
	}

	/// <summary>
	/// Scores coins times the coin score and the multiplier, with the pickup feedback and sound.
	/// </summary>
	protected void AddScore(int coins, GameSounds sound)
	{
		frame.position = entity.position;
		Feedback.instance.Get(FeedIndexer.indexCandyCoinSilver, frame);
		AudioListenerController.instance.PlaySound(sound);

		// For example, 10 coins at a coin score of 5 and multiplier 2 gives 100.
		int score = coins * GameDependencies.scoringController.coinNormalScore * GameDependencies.multiplierController.CurrentMultiplier;
		FeedTextINTN feed = Feedback.instance.Get(FeedIndexer.indexFeedText2, frame) as FeedTextINTN;
		feed.SetText("+" + score, Color.yellow);
		GameDependencies.scoringController.AddScore(score);
	}
}
