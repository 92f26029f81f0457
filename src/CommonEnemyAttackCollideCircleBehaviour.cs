using UnityEngine;

/// <summary>
/// An enemy killed by an attack reaching it inside radius: it puffs, drops its loot and counts
/// for the kill goals.
/// </summary>
public class CommonEnemyAttackCollideCircleBehaviour : EntityBehaviour, IAttackColisionableBehaviour
{
	public float radius;

	static Feedback.Frame frame = new Feedback.Frame();

	public CommonEnemyAttackCollideCircleBehaviour(Entity entity) : base(entity)
	{
	}

	public bool CanCollideAttack()
	{
		return !entity.cleared;
	}

	public void AttackCollide(ICollisionChecker collisionChecker)
	{
		if (CheckAttack(collisionChecker)) {
			Kill(entity);
		}
	}

	protected virtual bool CheckAttack(ICollisionChecker collisionChecker)
	{
		Vector3 pos, penetration;
		return collisionChecker.CheckCircleCollision(entity.position, radius, out pos, out penetration);
	}

	public static void Kill(Entity entity)
	{
		entity.ClearCall();

		frame.position = entity.position;
		Feedback.instance.Get(FeedIndexer.indexEnemyPuff, frame);
		AudioListenerController.instance.PlaySound(GameSounds.enemy_dead);

		if (GoalsController.instance != null) {
			GoalsController.instance.gm.UpdateGoals(GoalsController.kill + entity.id, string.Empty, 1, true);
		}

		entity.locator.EnemyKilled(entity);
	}
}
