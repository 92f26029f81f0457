using UnityEngine;

/// <summary>
/// The invincible enemy crashes the dragon when the body touches it; blinking and bull rush pass
/// through it (only a smart bomb removes it).
/// </summary>
public class EnemyInvincibleCollideBodyBehaviour : CommonEnemyBodyCollideCircleBehaviour
{
	public EnemyInvincibleCollideBodyBehaviour(Entity entity) : base(entity)
	{
	}

	public override void OnBodyCollideBullRush(Vector3 collidePos, Vector3 penetration)
	{
	}
}
