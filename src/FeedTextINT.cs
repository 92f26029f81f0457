/*
 * Shows a GUITexture, instantiated once from prefab, that tracks the feed as it rises while fading
 * in and then out over maxTime. Awake creates it parked at outVec and fully transparent. Update
 * raises the feed 150 units per second, maps it to viewport coordinates and ramps alpha. After
 * maxTime it parks the texture and releases the feed.
 */
using UnityEngine;

public class FeedTextINT : Feed {
	
	public Transform prefab;
	
	Transform feedT;
	Transform t;
	GUITexture texture;
	Color color;
	AddItem addItem;
	float maxTime = 0.5f;
	float time;
	Vector3 tmpPos;
	
	static Vector3 outVec = new Vector3(-1,-1,0);
	
	void Awake() {
		begin = PSBegin;
		reset = PSReset;
		end = PSEnd;
	
		feedT = transform;
		
		t = GameObject.Instantiate(prefab) as Transform;
		texture = t.guiTexture;
		
		t.position = outVec;
		color = texture.color;
		color.a = 0;
		texture.color = color;
	}
	
	void PSBegin() {
		// GUITexture placement uses viewport coordinates, so depth is dropped.
		tmpPos = Camera.mainCamera.WorldToViewportPoint(feedT.position);
		tmpPos.z=0;
		
		t.position = tmpPos;
		color.a = 0;
		texture.color = color;
		time = 0;
	}
	
	void PSReset() {
	}
	
	void PSEnd() {
	}
	
	void Update() {
		time+=Time.deltaTime;
		
		tmpPos = feedT.position;
		tmpPos.y += Time.deltaTime*150;
		feedT.position = tmpPos;
		
		tmpPos = Camera.mainCamera.WorldToViewportPoint(feedT.position);
		tmpPos.z=0;				
		
		t.position = tmpPos;		
		
		if(time <= (maxTime/2)) {							
			// Alpha changes by deltaTime / 0.25 s: it climbs from 0 toward 1 by the half mark,
			// then falls at the same rate.
			color.a = color.a + (Time.deltaTime*(1.0f/(maxTime/2))); 
			texture.color = color;
		}
		else {							
			color.a = color.a - (Time.deltaTime*(1.0f/(maxTime/2))); 			
			texture.color = color;
		}
		// Alpha is zeroed explicitly, since the ramp does not land exactly on 0.
		if(time >= maxTime) {			
			t.position = outVec;
			color.a = 0;
			texture.color = color;
			Feedback.instance.Release(this);
		}
	}
	
}
