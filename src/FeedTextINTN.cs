/*
 * Floats a HUDText label, from a prefab instantiated once in Awake, upward from the feed for one
 * second. SetText sets the colour and string, and PSBegin resets the offset and timer. Update
 * places the label above the feed, rising 100 units per second. After one second it parks the
 * label at outVec and releases the feed. PSEnd parks and clears the label; Destroy removes the
 * instantiated object.
 */
using UnityEngine;

public class FeedTextINTN : Feed {
	
	public Transform prefab;
	
	Transform feedT;
	Transform t;
	public HUDText label;
	Vector3 tmpPos;
	float time;
	Vector3 position;

	/// <summary>
	/// Far-away parking spot used while the label is idle.
	/// </summary>
	static Vector3 outVec = new Vector3(-1000000,-1000000,0);
	
	void Awake() {
		begin = PSBegin;
		reset = PSReset;
		end = PSEnd;
	
		feedT = transform;
		
		t = GameObject.Instantiate(prefab) as Transform;
		label = t.GetComponentInChildren<HUDText>();
		if(label==null) {
			Debug.LogError("UILabel not found");
		}

		t.localScale = new Vector3(1,1,1);
		t.position = outVec;
	}
	
	public void SetText(string text, Color color) {
		label.color = color;
		label.SetString(ref text);
	}
	
	void PSBegin() {	
		t.position = outVec;
		position = Vector3.zero;
		
		time = 0;
	}
	
	void PSReset() {
	}
	
	void PSEnd() {
		t.position = outVec;
		label.Clear();
	}

	void Update() {
		time+=Time.deltaTime;
		
		position.y += Time.deltaTime*100;
		t.position = feedT.position + position;		
		
		if(time > 1) {
			t.position = outVec;
			Feedback.instance.Release(this);
		}
	}
	
	public override void Destroy() {
		if(t!=null) {
			Destroy(t.gameObject);
		}
	}
}
