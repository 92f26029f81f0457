using UnityEngine;

/// <summary>
/// A bonus orb, picked by the head; it may glide to a target offset first (moveToTarget). Picked, it
/// gives one of the bonuses drawn at random.
/// </summary>
public class RandomBonusOrb : CommonHeadCollideCircleBehaviour
{
	public CommonMoveToTargetBehaviour moveToTarget;

	/// <summary>
	/// The bonuses an orb can give: those the run has a reader or a pool for.
	/// </summary>
	public static BonusId[] bonuses = { BonusId.COINS_BAG, BonusId.MULTIPLIER, BonusId.COINFEST, BonusId.HARD_COIN };

	public RandomBonusOrb(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		(entity as SpriteEntity).SetSprite(SpritePoolGame.instance.pools.id_bonus);
	}

	protected override void Collect()
	{
		base.Collect();
		BonusId bonus = bonuses[Randomizer.GetInstance().randomInt % bonuses.Length];
		Debug.Log("Bonus: " + bonus);
		if (bonus == BonusId.COINS_BAG) {
			AddScore(GameDependencies.scoringController.coinsBag, GameSounds.bonus_picked);
			return;
		}
		frame.position = entity.position;
		Feedback.instance.Get(FeedIndexer.indexCandyCoinSilver, frame);
		if (bonus == BonusId.MULTIPLIER) {
			GameDependencies.multiplierController.StartMultiplierMode();
			AudioListenerController.instance.PlaySound(GameSounds.bonus_picked);
		} else if (bonus == BonusId.COINFEST) {
			GameDependencies.entityLocator.AddCoinFest(entity);
			AudioListenerController.instance.PlaySound(GameSounds.coinfest_picked);
		} else {
			Score.instance.gameStars++;
			Feedback.instance.Get(FeedIndexer.indexHardCash, frame);
			AudioListenerController.instance.PlaySound(GameSounds.hard_cash_item);
		}
	}
}
