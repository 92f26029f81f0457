// Stand-in for the NGUI UI library: SpringPosition, which springs a transform to a target over frames.
using UnityEngine;

public class SpringPosition : MonoBehaviour {

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;

	float mThreshold = 0f;

	void Update() {
		// ignoreTimeScale is ignored in this stub; NGUI steps by real time when it is set.
		float delta = Time.deltaTime;
		Vector3 pos = worldSpace ? transform.position : transform.localPosition;
		if (mThreshold == 0f) mThreshold = (target - pos).magnitude * 0.001f;
		pos = NGUIMath.SpringLerp(pos, target, strength, delta);
		bool arrived = mThreshold >= (target - pos).magnitude;
		if (arrived) pos = target;
		if (worldSpace) {
			transform.position = pos;
		} else {
			transform.localPosition = pos;
		}
		if (arrived) {
			enabled = false;
		}
	}

	static public SpringPosition Begin(GameObject go, Vector3 pos, float strength) {
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		if (!sp.enabled) {
			sp.mThreshold = 0f;
			sp.enabled = true;
		}
		return sp;
	}
}
