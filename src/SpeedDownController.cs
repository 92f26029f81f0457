using UnityEngine;

/// <summary>
/// The slow-down's switch, registered for the HUD, which sets speedDownEnabled when a pause ends.
/// </summary>
public class SpeedDownController : MonoBehaviour
{
	[HideInInspector]
	public bool speedDownEnabled = true;

	void Awake()
	{
		GameDependencies.speedDownController = this;
	}
}
