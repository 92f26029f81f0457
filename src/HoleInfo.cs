using UnityEngine;

/// <summary>
/// The hole of one column at a sampled height. Corners are named after the walls: *Right is the
/// right side of the left wall (the hole's left edge), *Left the left side of the right wall.
/// </summary>
public class HoleInfo {
	public Vector3 center;
	public bool activeCenter;
	public bool activeLeft;
	public bool activeRight;
	public HoleMapColumn column;
	public Vector3 topLeft;
	public Vector3 topRight;
	public Vector3 bottomLeft;
	public Vector3 bottomRight;
}
