using UnityEngine;

/// <summary>
/// A slow-down, run when something enables this component: the dragon's speed drops by speedSub
/// and its steering changes by sensibilityFactor, easing in and out over rampTime, for duration
/// seconds of game time; then the component switches itself off.
/// </summary>
public class SpeedDownController : MonoBehaviour
{
	public float speedSub = 200f;
	public float duration = 3f;
	public float rampTime = 0.5f;
	public float sensibilityFactor = 1f;

	[HideInInspector]
	public bool speedDownEnabled = true;

	float timeCounter;

	void Awake()
	{
		GameDependencies.speedDownController = this;
		enabled = false;
	}

	void Update()
	{
		if(!speedDownEnabled)
		{
			return;
		}

		DragonController dragon = GameDependencies.dragon;
		timeCounter += Time.deltaTime * TimeScale.scale;
		float k = Mathf.Clamp01(Mathf.Min(timeCounter, duration - timeCounter) / rampTime);
		dragon.speedDownAcum = -speedSub * k;
		dragon.speedDownSensibilityFactor = Mathf.Lerp(1f, sensibilityFactor, k);

		if(timeCounter >= duration)
		{
			timeCounter = 0;
			dragon.speedDownAcum = 0;
			dragon.speedDownSensibilityFactor = 1;
			enabled = false;
		}
	}
}
