using UnityEngine;

/// <summary>
/// Sits on a child of the camera rig (CamController moves the rig) and shakes that child's local
/// position for a moment on each Shake. Runs on real time: a crash freezes TimeScale.
/// </summary>
public class CamShake : MonoBehaviour
{
	public static CamShake instance;

	public float duration = 0.4f;
	public float amplitude = 15f;

	float timeLeft;
	Vector3 rest;

	void Awake()
	{
		instance = this;
		rest = transform.localPosition;
	}

	public void Shake()
	{
		timeLeft = duration;
	}

	void Update()
	{
		if(timeLeft <= 0)
		{
			return;
		}

		timeLeft -= Time.deltaTime;
		Vector3 p = rest;
		if(timeLeft > 0)
		{
			Vector2 r = Random.insideUnitCircle * amplitude * (timeLeft / duration);
			p.x += r.x;
			p.y += r.y;
		}
		transform.localPosition = p;
	}
}
