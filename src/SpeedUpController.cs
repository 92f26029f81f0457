using UnityEngine;

/// <summary>
/// A speed boost, run when something enables this component (the bull rush button): the dragon's
/// speed rises by speedAdd and its steering softens to sensibilityFactor, easing in and out over
/// rampTime, for duration seconds of game time; then the component switches itself off.
/// </summary>
public class SpeedUpController : MonoBehaviour
{
	public float speedAdd = 400f;
	public float duration = 3f;
	public float rampTime = 0.5f;
	public float sensibilityFactor = 0.5f;

	[HideInInspector]
	public bool speedUpEnabled = true;

	bool running;
	float timeCounter;

	void Awake()
	{
		GameDependencies.speedUpController = this;
		enabled = false;
	}

	void Update()
	{
		if(!speedUpEnabled)
		{
			return;
		}

		DragonController dragon = GameDependencies.dragon;
		if(!running)
		{
			running = true;
			timeCounter = 0;
			dragon.StartSpeedUp();
		}

		timeCounter += Time.deltaTime * TimeScale.scale;
		float k = Mathf.Clamp01(Mathf.Min(timeCounter, duration - timeCounter) / rampTime);
		dragon.speedUpAcum = speedAdd * k;
		dragon.speedUpSensibilityFactor = Mathf.Lerp(1f, sensibilityFactor, k);

		if(timeCounter >= duration)
		{
			running = false;
			dragon.speedUpAcum = 0;
			dragon.speedUpSensibilityFactor = 1;
			dragon.EndSpeedUp();
			enabled = false;
		}
	}
}
