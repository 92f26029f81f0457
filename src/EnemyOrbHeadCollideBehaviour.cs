/// <summary>
/// The soul card is picked by the head: it scores like a coin, with the card sound.
/// </summary>
public class EnemyOrbHeadCollideBehaviour : CommonHeadCollideCircleBehaviour
{
	public EnemyOrbHeadCollideBehaviour(Entity entity) : base(entity)
	{
	}

	protected override void Collect()
	{
		base.Collect();
		AddScore(1, GameSounds.card_picked);
	}
}
