/*
 * Tilting slides the object along x within ±250, with an acceleration of 0.4 mapping to 100.
 * SmoothDamp smooths the motion over 0.1 s, and y and z stay fixed.
 */
using UnityEngine;

public class CalibreMover : MonoBehaviour
{
	const float middle = 0;
	const float right = 250;
	const float left = -250;
	
	Vector3 pos;
	Vector3 accel;
	float currPosX;
	float vel;
	
	void Start()
	{
		pos.y = transform.position.y;
		pos.z = transform.position.z;
	}

	void Update()
	{
		accel = Input.acceleration;
		if(accel.x >= 0)
		{
			pos.x = middle+right*accel.x;
		}
		else
		{
			pos.x = middle+right*accel.x;
		}
		
		currPosX = Mathf.SmoothDamp(currPosX, pos.x, ref vel, 0.1f);
		pos.x = currPosX;
		transform.position = pos;
	}
}
