/*
 * Flies a trail-rendered object from fromPos to targetPos with easeOutQuad, then releases itself
 * and reports through OnEndDelegate, passing the chain and last flag given to SetChain. Callers
 * set FromPos and TargetPos before begin. PSBegin arms start and subscribes Actualize, which
 * shifts targetPos down with the world during the flight. The first Update skips moving so the
 * trail starts empty, and the next turns on a 4 s trail.
 */
using UnityEngine;

public class FeedTrailCoin : Feed {
	
	Transform tr;
	TrailRenderer trenderer;
	
	AddsManager addsMngr;
	AddItem addItem;
	Vector3 tempPos = new Vector3();
	float t;
	bool headStep = true;
	
	[HideInInspector] Vector3 fromPos = new Vector3(0,400,0);
	[HideInInspector] Vector3 targetPos = new Vector3(0,700,0);
	
	Vector3 originalTPos = new Vector3();
	
	bool start = true;
	public float timeMultiplier = 2;
	
	Chain chain;
	bool last;
	
	/// <summary>
	/// Called once per flight with the chain and last flag from SetChain.
	/// </summary>
	public delegate void OnEnd(Chain chain, FeedTrailCoin feed, bool last);
	public OnEnd OnEndDelegate;
	
	void Awake() {
		begin = PSBegin;
		reset = PSReset;
		end = PSEnd;
		
		tr = transform;
		trenderer = renderer as TrailRenderer;
		addsMngr = GameDependencies.addsManager;
	}
	
	void PSBegin() {
		trenderer.time = 0;
		trenderer.enabled = false;
		start = true;
		addsMngr.OnActualize+=Actualize;
	}
	
	void PSReset() {
		trenderer.time = 0;
		trenderer.enabled = false;
	}
	
	void PSEnd() {
		trenderer.time = 0;
		trenderer.enabled = false;
		
	}
	
	public Vector3 FromPos {
		get {
			return fromPos;
		}
		set {
			fromPos = value;
		}
	}
	
	public Vector3 TargetPos {
		get {
			return targetPos;
		}
		set {
			targetPos = value;
			// Keeps the unshifted target for callers, since targetPos drifts under Actualize.
			originalTPos = value;
		}
	}
	
	public Vector3 OriginalTPos {
		get {
			return originalTPos;
		}
	}
	
	void Actualize(float dy) {
		targetPos.y-=dy;
	}
	
	public void SetChain(Chain chain, bool last) {
		this.chain = chain;
		this.last = last;
	}
	
	void OnEndCall() {
		if(OnEndDelegate!=null) {
			OnEndDelegate(chain, this, last);
		}
	}
	
	void Update() {
		if(start) {
			start = false;
			t=0;
			headStep = true;
			tempPos = tr.position;
			trenderer.time = 0;
			return;
		}
		
		if(!trenderer.enabled) {
			trenderer.time = 4f;
			trenderer.enabled = true;
		}
		if(headStep) {
			t+= Time.deltaTime * timeMultiplier;
			// Both axes start at fromPos, not at the object's own position.
			tempPos.x = easeOutQuad(fromPos.x, targetPos.x, t);
			tempPos.y = easeOutQuad(fromPos.y, targetPos.y, t);
			tr.position = tempPos;
			// t is not clamped, but easeOutQuad peaks at 1, so a last tick at 1.05 still lands
			// 0.9975 of the way.
			if(t>=1) {
				Feedback.instance.Release(this);
				addsMngr.OnActualize-=Actualize;
				OnEndCall();
			}
		}
	}
	
	float easeInQuad (float start, float end, float value) {
		end -= start;
		return end * value * value + start;
	}
	
	/// <summary>
	/// Decelerating curve: with start 0 and end 10, value 0.5 gives 7.5 and value 1 gives 10.
	/// </summary>
	public static float easeOutQuad (float start, float end, float value) {
		end -= start;
		return -end * value * (value - 2) + start;
	}
	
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
