/*
 * Registers itself in GameDependencies on Awake and takes the dragon in SetDependencies, which
 * must run before Actualize or either check. Each check tests a target against a circle of attack
 * size around the head's current position.
 */
using UnityEngine;

/// <summary>
/// The dragon's own attack: every attributeAttackCooldown seconds of game time it attacks (through
/// DragonController.Attack) whatever lies within attributeAttackSize of the head.
/// </summary>
public class WormAttack : MonoBehaviour, ICollisionChecker
{
	DragonController dragon;
	float timeCounter;
	bool attackEnabled = true;

	public bool AttackEnabled
	{
		get { return attackEnabled; }
		set { attackEnabled = value; }
	}

	void Awake()
	{
		GameDependencies.wormAttack = this;
	}

	public void SetDependencies()
	{
		dragon = GameDependencies.dragon;
	}

	public void Actualize(float dy)
	{
		if(!attackEnabled)
		{
			return;
		}

		// Scaled by TimeScale.scale, so the cooldown does not advance while the scale is 0.
		timeCounter += Time.deltaTime * TimeScale.scale;
		if(timeCounter < dragon.attributeAttackCooldown)
		{
			return;
		}

		// Resetting to 0 drops any excess: with cooldown 1, a frame that brings the counter to
		// 1.03 still makes the next attack wait a full second.
		timeCounter = 0;
		dragon.Attack(this);
	}

	public void PreCalculate()
	{
	}

	public bool CheckCircleCollision(Vector3 gPosition, float radius, out Vector3 collidePosition, out Vector3 penetration)
	{
		return DragonNodeCollision.Circle(dragon.headT.position, dragon.attributeAttackSize, gPosition, radius, out collidePosition, out penetration);
	}

	public bool CheckAABBCollision(AABB aabb, out Vector3 collidePosition, out Vector3 penetration)
	{
		return DragonNodeCollision.Box(dragon.headT.position, dragon.attributeAttackSize, aabb, out collidePosition, out penetration);
	}
}
