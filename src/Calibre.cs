/*
 * Holds TimeScale.scale at 0 until StartDependencies is called. It then ramps the scale to 1 over
 * three unpaused seconds, disables itself and shows the consumable buttons unless the tutorial is
 * active.
 */
using UnityEngine;

public class Calibre : MonoBehaviour
{
	bool started;
	
	float timeCounter = 0;
	float timeMax = 3;
	
	void Awake()
	{
		GameDependencies.calibre = this;
		TimeScale.scale = 0;
	}
	
	void Start()
	{
	}
	
	public void StartDependencies()
	{
		GameDependencies.holeMap.calibrateMode = false;
		TimeScale.scale = 0;
		started = true;
	}
	
	void Update()
	{
		if(!started)
		{
			return;
		}
		
		if(GameDependencies.paused)
		{
			return;
		}
		
		timeCounter += Time.deltaTime;
		// Linear ramp: 1.5 s into 3 gives a scale of 0.5.
		TimeScale.scale = timeCounter/timeMax;
		if(timeCounter >= timeMax)
		{
			TimeScale.scale = 1;
			GameDependencies.holeMap.calibrateMode = false;
			gameObject.SetActive(false);
			if(Options.tutorialActive)
			{
				GameDependencies.SetActiveConsumablesButtons(false);
			}
			else
			{
				GameDependencies.SetActiveConsumablesButtons(true);
			}
		}
	}
}
