/*
 * Makes the camera follow the dragon head's x with SmoothDamp while keeping its own y and z,
 * easing over 0.25 s normally or 0.01 s in warpMode. Each LateUpdate publishes the frame's x
 * movement in dX and the camera's x in absX as statics. SetDependencies must run again if the
 * dragon changes.
 */
using UnityEngine;

public class CamController : MonoBehaviour
{
	DragonController dragon;
	[HideInInspector]
	public Transform targetT;
	Transform t;

	[HideInInspector]
	public bool warpMode;

	void Awake()
	{
		GameDependencies.cameraController = this;
	}

	void Start()
	{
		SetDependencies();
	}

    public static float dX = 0;
	public void SetDependencies()
	{
		dragon = GameDependencies.dragon;
		t = transform;

		if(dragon == null)
		{
			Debug.LogWarning("dragon controller not set");
			return;
		}
		if(dragon.headT == null)
		{
			Debug.LogWarning("head transform not set");
			return;
		}

		targetT = dragon.headT.transform;
		pos.x = targetT.position.x;
		pos.y = t.position.y;
		pos.z = t.position.z;
		t.position = pos;

		targetPosX = targetT.position.x;
	}

	Vector3 pos = new Vector3();

	float targetPosX;
	float vel;
    public static float absX;
    float antPos;
	/// <summary>
	/// LateUpdate runs after every Update, so the head's position for this frame is already final.
	/// </summary>
	void LateUpdate()
	{
		if(dragon == null || targetT == null)
		{
			return;
		}

		targetPosX = targetT.position.x;
		
		antPos = pos.x;
		
		if(warpMode)
		{
			pos.x = Mathf.SmoothDamp(pos.x, targetPosX, ref vel, 0.01f, 1000000, Time.deltaTime);
		}
		else
		{
			pos.x = Mathf.SmoothDamp(pos.x, targetPosX, ref vel, 0.25f, 1000.0f, Time.deltaTime);
		}

        antPos = t.position.x;
		t.position = pos;
        
        dX = pos.x - antPos;
        absX = t.position.x;
    }
}
