using UnityEngine;

/// <summary>
/// One node of the dragon's chain; id 0 is the head. DragonController writes virtualPos, the
/// node's next local position, each frame.
/// </summary>
public class DragonNodeBehaviour : MonoBehaviour
{
	public int id;
	public Vector3 virtualPos;
}
