/// <summary>
/// The coin fest's big coin: picked by the head for ten coins.
/// </summary>
public class BigCoinBonusOrb : CommonHeadCollideCircleBehaviour
{
	public BigCoinBonusOrb(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		(entity as SpriteEntity).SetSprite(SpritePoolGame.instance.pools.id_bigCoin);
	}

	protected override void Collect()
	{
		base.Collect();
		AddScore(10, GameSounds.big_coin_picked);
	}
}
