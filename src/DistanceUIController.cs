using UnityEngine;

/// <summary>
/// The HUD's distance label; DragonController sets it each time the distance reaches a new step.
/// </summary>
public class DistanceUIController : MonoBehaviour
{
	public UILabel label;

	void Awake()
	{
		GameDependencies.distanceUIController = this;
	}

	public void SetDistance(int distance)
	{
		label.text = distance.ToString();
	}
}
