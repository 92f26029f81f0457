/// <summary>
/// Clears the entity once it has scrolled below the bottom of the screen.
/// </summary>
public class CommonOutsideMapBehaviour : EntityBehaviour, IMapCheckerBehaviour
{
	public CommonOutsideMapBehaviour(Entity entity) : base(entity)
	{
	}

	public bool CheckOutsideMap()
	{
		return entity.position.y < -1f;
	}

	public void OnOutsideMap()
	{
		entity.ClearCall();
	}
}
