using UnityEngine;

/// <summary>
/// An enemy that crashes the dragon when the body touches it inside radius; blinking passes
/// through it and a bull rush kills it.
/// </summary>
public class CommonEnemyBodyCollideCircleBehaviour : EntityBehaviour, IBodyColisionableBehaviour
{
	public float radius;

	public CommonEnemyBodyCollideCircleBehaviour(Entity entity) : base(entity)
	{
	}

	public bool CanCollideBody()
	{
		return !entity.cleared;
	}

	public virtual bool CheckBodyCollide(ICollisionChecker collisionChecker, out Vector3 collidePos, out Vector3 penetration)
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

	public virtual void OnBodyCollideBullRush(Vector3 collidePos, Vector3 penetration)
	{
		CommonEnemyAttackCollideCircleBehaviour.Kill(entity);
	}
}
