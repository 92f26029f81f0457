/*
 * Swings this object's local z rotation back and forth along an animation curve, with speed set by
 * time and TimeScale.scale. ForceRotation can hold a fixed ±angle instead.
 */
using UnityEngine;

public class CurveRotation : MonoBehaviour
{
	public float amplitude = 1f;

	public AnimationCurve rotationCurve;

	public float time = 1f;

	[HideInInspector]
	public float forceRotationAngle = 10f;

	public bool positiveAngle = true;

	private float timeCounter;

	private float tC;

	private float val;

	private Vector3 tmpRotation;

	private Quaternion q;

	private Transform t;

	private bool forceRot;

	private void Start()
	{
		this.t = base.transform;
	}

	private void Update()
	{
		// The counter advances by 1/time per second. With time 2, PingPong goes from 0 to 1 over 2
		// s, then back again.
		this.timeCounter += Time.deltaTime * (1f / this.time) * TimeScale.scale;
		this.tC = Mathf.PingPong(this.timeCounter, 1f);
		this.val = this.rotationCurve.Evaluate(this.tC) * this.amplitude;
		this.q = this.t.localRotation;
		this.tmpRotation = this.q.eulerAngles;
		if (this.forceRot)
		{
			if (this.positiveAngle)
			{
				this.tmpRotation.z = this.forceRotationAngle;
			}
			else
			{
				this.tmpRotation.z = -this.forceRotationAngle;
			}
		}
		else
		{
			// Only z is replaced, so the x and y Euler angles are kept.
			this.tmpRotation.z = this.val;
		}
		this.q.eulerAngles = this.tmpRotation;
		this.t.localRotation = this.q;
	}

	public void ForceRotation()
	{
		this.forceRot = true;
	}

	public void UnForceRotation()
	{
		this.forceRot = false;
		// Clears the whole rotation, x and y included, and restarts the swing from the curve's
		// start.
		this.t.localRotation = Quaternion.identity;
		this.timeCounter = 0f;
	}
}
