/// <summary>
/// One part of an Entity; the EntityManager starts it when the entity is placed.
/// </summary>
public abstract class EntityBehaviour
{
	protected Entity entity;

	public EntityBehaviour(Entity entity)
	{
		this.entity = entity;
	}

	public Entity Entity {
		get { return entity; }
	}

	public virtual void Start()
	{
	}

	public virtual void Release()
	{
	}
}
