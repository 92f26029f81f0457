/*
 * Counts separate head contacts on a shielded orb. Start takes a bubble sprite from the pool.
 * CheckHeadCollide clears the touching flag whenever the head is apart, and Collect counts only
 * the first call of each contact, so a head resting on the orb adds one. LateUpdate keeps the
 * bubble on the entity, and Release returns it to the pool.
 */
using UnityEngine;

/// <summary>
/// The bubble around a shielded bonus orb: each new touch of the head counts, and the third one
/// bursts it.
/// </summary>
public class RandomBonusOrbHeadCollideBehaviour : CommonHeadCollideCircleBehaviour, ILateUpdateableBehaviour
{
	public OrbShieldCollideCant collideCant;

	Sprite bubble;
	bool touching;

	public RandomBonusOrbHeadCollideBehaviour(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		collideCant = OrbShieldCollideCant.ZERO;
		touching = false;
		bubble = SpritePoolGame.instance.pools.Get(SpritePoolGame.instance.pools.id_itemBubble);
		bubble.Begin();
	}

	public override bool CanCollideHead()
	{
		// From the third touch on, the orb no longer accepts head collisions.
		return base.CanCollideHead() && collideCant != OrbShieldCollideCant.THREE;
	}

	public override bool CheckHeadCollide(ICollisionChecker collisionChecker, out Vector3 collidePos, out Vector3 penetration)
	{
		bool collide = base.CheckHeadCollide(collisionChecker, out collidePos, out penetration);
		if (!collide) {
			touching = false;
		}
		return collide;
	}

	protected override void Collect()
	{
		if (touching) {
			return;
		}
		touching = true;
		collideCant++;
		if (collideCant == OrbShieldCollideCant.THREE) {
			AudioListenerController.instance.PlaySound(GameSounds.bubble_blownup);
			Release();
		} else {
			AudioListenerController.instance.PlaySound(GameSounds.bubble_bounce);
		}
	}

	public bool NeedsLateUpdate()
	{
		// LateUpdate reads bubble, so it is asked for only while one is held.
		return bubble != null;
	}

	public void LateUpdate(float deltaY, float dt)
	{
		bubble.position = entity.position;
	}

	public override void Release()
	{
		if (bubble != null) {
			SpritePoolGame.instance.pools.Release(bubble);
			bubble = null;
		}
	}
}
