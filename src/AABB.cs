using UnityEngine;

/// <summary>
/// Axis-aligned box: a center and half sizes.
/// </summary>
public class AABB
{
	public Vector2 center;
	public float halfSizeX;
	public float halfSizeY;
}
