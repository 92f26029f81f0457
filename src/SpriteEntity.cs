/// <summary>
/// An entity drawn by a pooled game sprite, which its main behaviour takes in Start.
/// </summary>
public class SpriteEntity : Entity
{
	public Sprite sprite;

	public SpriteEntity(EntityManager mngr, EntityLocator locator, string id) : base(mngr, locator, id)
	{
	}

	public void SetSprite(int spriteId)
	{
		sprite = SpritePoolGame.instance.pools.Get(spriteId);
		sprite.Begin();
	}

	public override void UpdateTransformData()
	{
		if (sprite != null) {
			sprite.position.x = position.x;
			sprite.position.y = position.y;
			sprite.position.z = zPos;
		}
	}

	public override void Release()
	{
		base.Release();
		if (sprite != null) {
			SpritePoolGame.instance.pools.Release(sprite);
			sprite = null;
		}
	}
}
