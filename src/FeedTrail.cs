/*
 * Moves a trail-rendered object in two legs: from its start to the dragon's first component, then
 * from there to the world point under a fixed screen position. PSBegin arms start. The first
 * Update records the start position and returns with the trail off and its time at 0, so no streak
 * is drawn from an old position. The next Update turns the trail on. Both legs ease x with
 * easeInOutQuad and lerp y linearly, and the feed is released when the second leg completes.
 */
using UnityEngine;

public class FeedTrail : Feed {
	
	Transform tr;
	public DragonController worm;
	TrailRenderer trenderer;
	
	public Vector3 targetPos = new Vector3(3,15,0);
	Vector3 tempPos = new Vector3();
	public float timeScale1 = 3;
	public float timeScale2 = 1.5f;
	float iniX;
	float iniY;
	float t;
	Vector3 wormPos;
	bool headStep = true;
	Vector3 screenPos = new Vector3(570,80,0);
	bool start = true;
	
	void Awake() {
		begin = PSBegin;
		reset = PSReset;
		end = PSEnd;
		
		tr = transform;
		trenderer = renderer as TrailRenderer;
		worm = GameDependencies.dragon;
	}
	
	void PSBegin() {
		trenderer.time = 0;
		trenderer.enabled = false;
		start = true;
	}
	
	void PSReset() {
		trenderer.time = 0;
		trenderer.enabled = false;
	}
	
	void PSEnd() {
		trenderer.time = 0;
		trenderer.enabled = false;
	}
	
	void Update() {
		if(start) {
			start = false;
			t=0;
			headStep = true;
			tempPos = tr.position;
			iniX = tempPos.x;
			iniY = tempPos.y;
			trenderer.time = 0;
			return;
		}
		
		if(!trenderer.enabled) {
			trenderer.time = 0.2f;
			trenderer.enabled = true;
		}
		
		wormPos = worm.componentsT[0].position;
		// The first leg lasts 1/timeScale1 s (about 0.33 s at 3) and chases the head as it moves;
		// the second lasts 1/timeScale2 s (about 0.67 s at 1.5).
		if(headStep) {
			
			t+= Time.deltaTime * timeScale1;
			tempPos.x = easeInOutQuad(iniX, wormPos.x, t);
			tempPos.y = Mathf.Lerp(iniY, wormPos.y, t);
			tr.position = tempPos;
			if(t>=1) {
				headStep = false;
				t=0;
			}
		} else {			
			t+= Time.deltaTime * timeScale2;
			// The target is recomputed every tick, so camera movement is followed.
			targetPos = Camera.mainCamera.ScreenToWorldPoint(screenPos);
			tempPos.x = easeInOutQuad(wormPos.x, targetPos.x, t);
			tempPos.y = Mathf.Lerp(wormPos.y, targetPos.y, t);
			tr.position = tempPos;
			if(t>=1) {
				Feedback.instance.Release(this);
			}
		}
	}
	
	float easeInQuad (float start, float end, float value) {
		end -= start;
		return end * value * value + start;
	}
	
	/// <summary>
	/// Piecewise quadratic over value 0..1: with start 0 and end 10, value 0.25 gives 1.25, 0.5
	/// gives 5, and 1 gives 10.
	/// </summary>
	float easeInOutQuad (float start, float end, float value) {
		value /= .5f;
		end -= start;
		if (value < 1) return end * 0.5f * value * value + start;
		value--;
		return -end * 0.5f * ((value) * (value - 2) - 1) + start;
	}
	
	float easeInExpo (float start, float end, float value) {
		end -= start;
		return end * Mathf.Pow(2, 10 * (value/1 - 1)) + start;
	}
	
	float easeOutExpo (float start, float end, float value) {
		end -= start;
		return end * (-Mathf.Pow(2, -10 * value/1) + 1) + start;
	}
}
