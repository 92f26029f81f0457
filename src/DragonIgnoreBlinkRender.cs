using UnityEngine;

/// <summary>
/// Marks renderers of the dragon that the blink and hit colours leave alone.
/// </summary>
public class DragonIgnoreBlinkRender : MonoBehaviour
{
}
