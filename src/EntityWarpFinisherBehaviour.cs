/// <summary>
/// Placed during a warp: each one that reaches the dragon's head counts toward ending the warp.
/// </summary>
public class EntityWarpFinisherBehaviour : EntityBehaviour, IUpdateableBehaviour
{
	public EntityWarpFinisherBehaviour(Entity entity) : base(entity)
	{
	}

	public bool NeedsUpdate()
	{
		return !entity.cleared;
	}

	public void Update(float deltaY, float dt)
	{
		if (entity.position.y <= GameDependencies.dragon.headT.position.y) {
			entity.ClearCall();
			GameDependencies.dragon.EndWarp();
		}
	}
}
