using UnityEngine;

/// <summary>
/// CommonAttractCircleBehaviour tested with a box centred on the entity.
/// </summary>
public class CommonAttractAABBBehaviour : CommonAttractCircleBehaviour
{
	public AABB aabb = new AABB();

	public CommonAttractAABBBehaviour(Entity entity) : base(entity)
	{
	}

	public override bool CheckAttract(ICollisionChecker attractChecker)
	{
		Vector3 pos, penetration;
		aabb.center = entity.position;
		return attractChecker.CheckAABBCollision(aabb, out pos, out penetration);
	}
}
