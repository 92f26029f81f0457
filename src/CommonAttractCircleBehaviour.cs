using UnityEngine;

/// <summary>
/// Pulled toward the dragon's head while the magnet reaches it (inside radius): the speed, in
/// units per frame, grows by speedAccel while attracted and falls by speedDesaccel after.
/// </summary>
public class CommonAttractCircleBehaviour : EntityBehaviour, IAttractBehaviour
{
	public float radius;
	public float speedAccel;
	public float speedDesaccel;

	bool attracted;
	float speed;
	Vector3 target;
	Vector3 dir;

	public CommonAttractCircleBehaviour(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		attracted = false;
		speed = 0;
	}

	public virtual bool CheckAttract(ICollisionChecker attractChecker)
	{
		Vector3 pos, penetration;
		return attractChecker.CheckCircleCollision(entity.position, radius, out pos, out penetration);
	}

	public void Atract(Vector3 pos)
	{
		attracted = true;
		target = pos;
	}

	public void UpdateAttract()
	{
		float dist = speed;
		if (attracted) {
			speed += speedAccel;
			dir = target - entity.position;
			dir.z = 0;
			dist = dir.magnitude;
			dir.Normalize();
			attracted = false;
		} else {
			speed = Mathf.Max(0, speed - speedDesaccel);
		}
		float step = Mathf.Min(speed, dist);
		entity.Move(dir.x * step, dir.y * step);
	}
}
