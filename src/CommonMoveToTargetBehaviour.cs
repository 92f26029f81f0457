using UnityEngine;

/// <summary>
/// Eases the entity over one second from where it spawns to an offset set with SetTarget before
/// it is placed.
/// </summary>
public class CommonMoveToTargetBehaviour : EntityBehaviour, IUpdateableBehaviour
{
	Vector2 target;
	Vector2 moved;
	float t;

	public CommonMoveToTargetBehaviour(Entity entity) : base(entity)
	{
	}

	public void SetTarget(float x, float y)
	{
		target.x = x;
		target.y = y;
	}

	public override void Start()
	{
		t = 0;
		moved = Vector2.zero;
	}

	public bool NeedsUpdate()
	{
		return t < 1;
	}

	public void Update(float deltaY, float dt)
	{
		t = Mathf.Min(1, t + dt * TimeScale.scale);
		float x = AnimationFunctions.easeOutQuad(0, target.x, t);
		float y = AnimationFunctions.easeOutQuad(0, target.y, t);
		entity.Move(x - moved.x, y - moved.y);
		moved.x = x;
		moved.y = y;
	}
}
