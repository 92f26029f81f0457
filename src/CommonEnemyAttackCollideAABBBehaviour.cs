using UnityEngine;

/// <summary>
/// CommonEnemyAttackCollideCircleBehaviour tested with a box centred on the entity.
/// </summary>
public class CommonEnemyAttackCollideAABBBehaviour : CommonEnemyAttackCollideCircleBehaviour
{
	public AABB aabb = new AABB();

	public CommonEnemyAttackCollideAABBBehaviour(Entity entity) : base(entity)
	{
	}

	protected override bool CheckAttack(ICollisionChecker collisionChecker)
	{
		Vector3 pos, penetration;
		aabb.center = entity.position;
		return collisionChecker.CheckAABBCollision(aabb, out pos, out penetration);
	}
}
