/*
 * Sways the object's local x and y between random points within radius 2 of its parent's origin,
 * keeping local z. Each leg adds 0.01 to vel per frame, so it lasts 100 frames, and easeInOutQuad
 * shapes it. When vel reaches 1, a new target is drawn and the next leg starts from the current
 * position.
 */
using UnityEngine;

public class CamDrunk : MonoBehaviour
{
	public static CamDrunk instance = null;

	public float maxTime = 1;
	public int divisions = 10;

	Vector3 targetPos;
	Vector3 startPos;
	bool start;
	float timeCounter;
	public float divTime;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		divTime = maxTime/divisions;
		curr = transform.localPosition;
		start = true;
	}
	
	Vector2 vecPos = new Vector2();
	Vector3 curr;
	float increment = 0.01f;
	float vel;
	float preserveZ;
	// Update is called once per frame
	void Update ()
	{
		if(start)
		{
			preserveZ = transform.localPosition.z;
			timeCounter += Time.deltaTime;

			vel += increment;
			curr.x = easeInOutQuad(startPos.x, targetPos.x, vel);
			curr.y = easeInOutQuad(startPos.y, targetPos.y, vel);
			
			if(vel >= 1.0f)
			{
				vel = 0;
				vecPos = Random.insideUnitCircle;
				targetPos.x = vecPos.x*2;
				targetPos.y = vecPos.y*2;
				targetPos.z = preserveZ;
				startPos = transform.localPosition;
			}
			
			curr.z = preserveZ;
			transform.localPosition = curr;
		}
	}
	
	//in value vá de 0 a 1
	float easeInOutQuad (float start, float end, float value)
	{
		value *= 2;
		end -= start;
		if (value < 1)
			return end * 0.5f * value * value + start;
		value--;
		return -end * 0.5f * (value * (value-2) - 1) + start;
	}
}
