using UnityEngine;

/// <summary>
/// Marks a 3D part of the dragon that a sprite can replace; the one with id "head" is hidden when
/// the head sprite is used.
/// </summary>
public class DragonSpriteReplace : MonoBehaviour
{
	public string id;
}
