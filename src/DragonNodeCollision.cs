using UnityEngine;

/// <summary>
/// A body circle of the dragon (radius around the transform's position) against which entities and
/// blockings are tested. penetration points from this circle toward what it touches.
/// </summary>
public class DragonNodeCollision : MonoBehaviour, ICollisionChecker
{
	public float radius = 20f;

	public void PreCalculate()
	{
	}

	public bool CheckCircleCollision(Vector3 gPosition, float radius, out Vector3 collidePosition, out Vector3 penetration)
	{
		return Circle(transform.position, this.radius, gPosition, radius, out collidePosition, out penetration);
	}

	public bool CheckAABBCollision(AABB aabb, out Vector3 collidePosition, out Vector3 penetration)
	{
		return Box(transform.position, radius, aabb, out collidePosition, out penetration);
	}

	/// <summary>
	/// Circle (center, r) against circle (gPosition, radius) in XY; the contact is on the first
	/// circle's edge.
	/// </summary>
	public static bool Circle(Vector3 center, float r, Vector3 gPosition, float radius, out Vector3 collidePosition, out Vector3 penetration)
	{
		Vector3 d = gPosition - center;
		d.z = 0;
		float dist = d.magnitude;
		Vector3 dir = dist > 0 ? d / dist : Vector3.up;
		collidePosition = center + dir * r;
		penetration = dir * (r + radius - dist);
		return dist < r + radius;
	}

	/// <summary>
	/// Circle (center, r) against a box; the contact is the box point nearest the center.
	/// </summary>
	public static bool Box(Vector3 center, float r, AABB aabb, out Vector3 collidePosition, out Vector3 penetration)
	{
		collidePosition = new Vector3(Mathf.Clamp(center.x, aabb.center.x - aabb.halfSizeX, aabb.center.x + aabb.halfSizeX),
			Mathf.Clamp(center.y, aabb.center.y - aabb.halfSizeY, aabb.center.y + aabb.halfSizeY), center.z);
		penetration = new Vector3(aabb.center.x - center.x, aabb.center.y - center.y, 0);
		return GameUtil.Intersect(center, r, aabb);
	}
}
