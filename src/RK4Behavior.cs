/*
 * Advances a position and velocity by one step of classic fourth-order Runge-Kutta, with the
 * Acceleration callback supplying the acceleration for a given position, velocity and time.
 * Integrate samples the derivative four times through Evaluate and blends the samples with weights
 * 1, 2, 2, 1 over 6, then updates pos and vel in place. All intermediate vectors live in fields
 * and are overwritten by each call.
 */
using UnityEngine;

public class RK4Behavior {
	/// <summary>
	/// The callback writes the acceleration for the given state into outAccel; pos and vel refer to
	/// Evaluate's temporary state, so changing them affects only that sample.
	/// </summary>
	public delegate void AccelerationDel(ref Vector3 pos, ref Vector3 vel, float t, out Vector3 outAccel);
	
	public AccelerationDel Acceleration;
	
	private Vector3 evalTempPos;
	private Vector3 evalTempVel;
	private Vector3 evalTempAccel;
	
	private Vector3 dPosInit;
	private Vector3 dVelInit;
	
	private Vector3 dPosA;
	private Vector3 dVelA;
	private Vector3 dPosB;
	private Vector3 dVelB;
	private Vector3 dPosC;
	private Vector3 dVelC;
	private Vector3 dPosD;
	private Vector3 dVelD;
	
	private Vector3 dPosDt;
	private Vector3 dVelDt;
	
	private float div = (1f/6f);
	
	public Vector3 velocity = new Vector3(0,0,0);
	public Vector3 newPos;
	
	public RK4Behavior() {
	}
	/// <summary>
	/// Builds the trial state pos + dPos*dt and vel + dVel*dt, then returns its derivative: the
	/// trial velocity for position and the callback's acceleration for velocity.
	/// </summary>
	protected void Evaluate(ref Vector3 pos, ref Vector3 vel, ref Vector3 dPos, ref Vector3 dVel, float t, float dt, out Vector3 outDPos, out Vector3 outDVel) {
		evalTempPos.x = pos.x + dPos.x * dt;
	    evalTempPos.y = pos.y + dPos.y * dt;
	    evalTempPos.z = pos.z + dPos.z * dt;

	    evalTempVel.x = vel.x + dVel.x * dt;
	    evalTempVel.y = vel.y + dVel.y * dt;
	    evalTempVel.z = vel.z + dVel.z * dt;

	    outDPos.x = evalTempVel.x;
	    outDPos.y = evalTempVel.y;
	    outDPos.z = evalTempVel.z;
		
		// With no callback, evalTempAccel keeps its last value, which is zero until an
		// acceleration has been computed.
		if(Acceleration != null)  {
	        Acceleration.Invoke(ref evalTempPos, ref evalTempVel, t + dt, out evalTempAccel);
		}
		
	    outDVel.x = evalTempAccel.x;
	    outDVel.y = evalTempAccel.y;
	    outDVel.z = evalTempAccel.z;
	}
	
	public void Integrate(float t, float dt, ref Vector3 pos, ref Vector3 vel) {
		
		// The first sample is at the start state, since dt is 0 and dPosInit/dVelInit are never
		// assigned. The next two samples use a half step with the previous sample's derivative,
		// and the last uses a full step with sample C.
		Evaluate(ref pos, ref vel, ref dPosInit, ref dVelInit, t, 0.0f, out dPosA, out dVelA);
		Evaluate(ref pos, ref vel, ref dPosA, ref dVelA, t+dt*0.5f, dt*0.5f, out dPosB, out dVelB);
		Evaluate(ref pos, ref vel, ref dPosB, ref dVelB, t+dt*0.5f, dt*0.5f, out dPosC, out dVelC);
		Evaluate(ref pos, ref vel, ref dPosC, ref dVelC, t+dt, dt, out dPosD, out dVelD);
		
		// For constant acceleration a and start velocity v, the samples are v, v+a·dt/2, v+a·dt/2
		// and v+a·dt, so the weighted mean is v+a·dt/2 and pos moves by v·dt+a·dt²/2, which is
		// exact.
		dPosDt.x = div * (dPosA.x + 2.0f*(dPosB.x + dPosC.x) + dPosD.x);
		dPosDt.y = div * (dPosA.y + 2.0f*(dPosB.y + dPosC.y) + dPosD.y);
		dPosDt.z = div * (dPosA.z + 2.0f*(dPosB.z + dPosC.z) + dPosD.z);

		dVelDt.x = div * (dVelA.x + 2.0f*(dVelB.x + dVelC.x) + dVelD.x);
		dVelDt.y = div * (dVelA.y + 2.0f*(dVelB.y + dVelC.y) + dVelD.y);
		dVelDt.z = div * (dVelA.z + 2.0f*(dVelB.z + dVelC.z) + dVelD.z);
		
		pos.x = pos.x + dPosDt.x * dt;
		pos.y = pos.y + dPosDt.y * dt;
		pos.z = pos.z + dPosDt.z * dt;
		
		vel.x = vel.x + dVelDt.x * dt;
		vel.y = vel.y + dVelDt.y * dt;
		vel.z = vel.z + dVelDt.z * dt;
	}
}
