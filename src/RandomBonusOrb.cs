/// <summary>
/// A bonus orb, picked by the head; it may glide to a target offset first (moveToTarget).
/// </summary>
public class RandomBonusOrb : CommonHeadCollideCircleBehaviour
{
	public CommonMoveToTargetBehaviour moveToTarget;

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
		frame.position = entity.position;
		Feedback.instance.Get(FeedIndexer.indexCandyCoinSilver, frame);
		AudioListenerController.instance.PlaySound(GameSounds.bonus_picked);
	}
}
