/// <summary>
/// The still enemy's sprite.
/// </summary>
public class EnemyStillBehaviourSprite : EntityBehaviour
{
	public EnemyStillBehaviourSprite(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		(entity as SpriteEntity).SetSprite(SpritePoolGame.instance.pools.id_StillEnemy);
	}
}
