using UnityEngine;

/// <summary>
/// Loot thrown from a killed enemy: it flies with velocity (units per second, set when it is
/// dropped), slowing down and bouncing off the walls of its column, then follows the dragon's
/// head until the head picks it up. It is cleared if it leaves the bottom of the screen.
/// </summary>
public class CommonMoveMapCollideBehaviour : EntityBehaviour, IUpdateableBehaviour
{
	public float radius;
	public Vector2 velocity;

	const float flyTime = 0.5f;
	float t;
	float followSpeed;

	public CommonMoveMapCollideBehaviour(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		t = 0;
		followSpeed = 0;
	}

	public bool NeedsUpdate()
	{
		return true;
	}

	public void Update(float deltaY, float dt)
	{
		dt *= TimeScale.scale;
		t += dt;
		if (t < flyTime) {
			velocity *= 1 - 2 * dt;
			entity.Move(velocity.x * dt, velocity.y * dt);
			CollideWalls();
		} else {
			Vector3 dir = GameDependencies.dragon.headT.position - entity.position;
			dir.z = 0;
			followSpeed += 3000 * dt;
			float step = Mathf.Min(followSpeed * dt, dir.magnitude);
			dir.Normalize();
			entity.Move(dir.x * step, dir.y * step);
		}
		if (entity.position.y < -1f) {
			entity.ClearCall();
		}
	}

	void CollideWalls()
	{
		HoleMapColumn c = entity.column;
		float local = (entity.position.y - c.y) / HoleMap.step;
		int k = Mathf.Clamp(Mathf.FloorToInt(local), 0, c.blocks.Length - 1);
		HoleMapColumn.Block b = c.blocks[k];
		float x = entity.position.x;
		float left = Mathf.Lerp(b.leftBottom, b.leftTop, local - k) + radius;
		float right = Mathf.Lerp(b.rightBottom, b.rightTop, local - k) - radius;
		if (x < left && velocity.x < 0 || x > right && velocity.x > 0) {
			velocity.x = -velocity.x;
			entity.Move((x < left ? left : right) - x, 0);
		}
	}
}
