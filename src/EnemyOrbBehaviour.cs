/// <summary>
/// The soul card a killed enemy drops: its sprite.
/// </summary>
public class EnemyOrbBehaviour : EntityBehaviour
{
	public EnemyOrbBehaviour(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		(entity as SpriteEntity).SetSprite(SpritePoolGame.instance.pools.id_soulCard);
	}
}
