/*
 * Tests shapes against the rectangle the main camera shows. It reads the camera afresh on every
 * test, so the rectangle follows camera moves, and a shape hits when it overlaps that rectangle on
 * both axes.
 */
using UnityEngine;

/// <summary>
/// The smart bomb's reach: everything that shows on the main (orthographic) camera's screen.
/// </summary>
public class SmartBombCollisionChecker : ICollisionChecker
{
	Vector3 center;
	float halfWidth;
	float halfHeight;

	public void PreCalculate()
	{
		Camera cam = Camera.main;
		center = cam.transform.position;
		halfHeight = cam.orthographicSize;
		// halfWidth follows the aspect ratio: orthographicSize 5 on a 1280×720 screen gives 5 ×
		// 1280 / 720 ≈ 8.89.
		halfWidth = halfHeight * Screen.width / Screen.height;
	}

	public bool CheckCircleCollision(Vector3 gPosition, float radius, out Vector3 collidePosition, out Vector3 penetration)
	{
		return OnScreen(gPosition, radius, radius, out collidePosition, out penetration);
	}

	public bool CheckAABBCollision(AABB aabb, out Vector3 collidePosition, out Vector3 penetration)
	{
		return OnScreen(aabb.center, aabb.halfSizeX, aabb.halfSizeY, out collidePosition, out penetration);
	}

	bool OnScreen(Vector3 p, float halfX, float halfY, out Vector3 collidePosition, out Vector3 penetration)
	{
		PreCalculate();
		collidePosition = p;
		// penetration is the offset from the camera centre, not an overlap depth.
		penetration = new Vector3(p.x - center.x, p.y - center.y, 0);
		return Mathf.Abs(p.x - center.x) < halfWidth + halfX && Mathf.Abs(p.y - center.y) < halfHeight + halfY;
	}
}
