/// <summary>
/// A bonus orb inside a bubble: it can be picked only once rCollideBehaviour has burst the bubble.
/// </summary>
public class RandomBonusOrbShielded : RandomBonusOrb
{
	public RandomBonusOrbHeadCollideBehaviour rCollideBehaviour;

	public RandomBonusOrbShielded(Entity entity) : base(entity)
	{
	}

	public override bool CanCollideHead()
	{
		return base.CanCollideHead() && rCollideBehaviour.collideCant == OrbShieldCollideCant.THREE;
	}
}
