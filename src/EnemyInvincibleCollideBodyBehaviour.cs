using UnityEngine;

/// <summary>
/// The invincible enemy crashes the dragon when the body touches it; blinking and bull rush pass
/// through it (only a smart bomb removes it).
/// </summary>
public class EnemyInvincibleCollideBodyBehaviour : EntityBehaviour, IBodyColisionableBehaviour
{
	public float radius;

	public EnemyInvincibleCollideBodyBehaviour(Entity entity) : base(entity)
	{
	}

	public bool CanCollideBody()
	{
		return !entity.cleared;
	}

	public bool CheckBodyCollide(ICollisionChecker collisionChecker, out Vector3 collidePos, out Vector3 penetration)
	{
		return collisionChecker.CheckCircleCollision(entity.position, radius, out collidePos, out penetration);
	}

	public void OnBodyCollide(Vector3 collidePos, Vector3 penetration)
	{
		GameDependencies.dragon.OnMapCollisionBody(CollidingDirection.NONE, collidePos, collidePos);
	}

	public void OnBodyCollideBlink(Vector3 collidePos, Vector3 penetration)
	{
	}

	public void OnBodyCollideBullRush(Vector3 collidePos, Vector3 penetration)
	{
	}
}
