/// <summary>
/// The invincible enemy's sprite.
/// </summary>
public class EnemyInvincibleBehaviour : EntityBehaviour
{
	public EnemyInvincibleBehaviour(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		(entity as SpriteEntity).SetSprite(SpritePoolGame.instance.pools.id_StillInvincibleEnemy);
	}
}
