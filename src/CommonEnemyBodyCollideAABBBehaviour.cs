using UnityEngine;

/// <summary>
/// CommonEnemyBodyCollideCircleBehaviour tested with a box centred on the entity.
/// </summary>
public class CommonEnemyBodyCollideAABBBehaviour : CommonEnemyBodyCollideCircleBehaviour
{
	public AABB aabb = new AABB();

	public CommonEnemyBodyCollideAABBBehaviour(Entity entity) : base(entity)
	{
	}

	public override bool CheckBodyCollide(ICollisionChecker collisionChecker, out Vector3 collidePos, out Vector3 penetration)
	{
		aabb.center = entity.position;
		return collisionChecker.CheckAABBCollision(aabb, out collidePos, out penetration);
	}
}
