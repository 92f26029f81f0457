using UnityEngine;

/// <summary>
/// The dragon's head circle, tested by entities that react to the head (coins, orbs, enemies).
/// Apart from DragonNodeCollision so that it is not also a body or blocking circle.
/// </summary>
public class DragonNodeHeadCollision : MonoBehaviour, ICollisionChecker
{
	public float radius = 30f;

	public void PreCalculate()
	{
	}

	public bool CheckCircleCollision(Vector3 gPosition, float radius, out Vector3 collidePosition, out Vector3 penetration)
	{
		return DragonNodeCollision.Circle(transform.position, this.radius, gPosition, radius, out collidePosition, out penetration);
	}

	public bool CheckAABBCollision(AABB aabb, out Vector3 collidePosition, out Vector3 penetration)
	{
		return DragonNodeCollision.Box(transform.position, radius, aabb, out collidePosition, out penetration);
	}
}
