/// <summary>
/// An invisible marker entity for the tutorial.
/// </summary>
public class TutorialEntity : Entity
{
	public TutorialEntity(EntityManager mngr, EntityLocator locator, string id) : base(mngr, locator, id)
	{
	}
}
