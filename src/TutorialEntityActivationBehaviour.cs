/// <summary>
/// The tutorial marker: when it reaches the dragon's head the tutorial is finished, which turns
/// on the consumable buttons, is kept in the saves and counts for the tutorial goal.
/// </summary>
public class TutorialEntityActivationBehaviour : EntityBehaviour, IUpdateableBehaviour
{
	public TutorialEntityActivationBehaviour(Entity entity) : base(entity)
	{
	}

	public bool NeedsUpdate()
	{
		return !entity.cleared;
	}

	public void Update(float deltaY, float dt)
	{
		if (entity.position.y > GameDependencies.dragon.headT.position.y) {
			return;
		}
		entity.ClearCall();
		if (Options.tutorialActive) {
			Options.tutorialActive = false;
			Saver.GetInstance();
			Saver.instance.Put("tutorialActive", false.ToString());
			Saver.instance.Save();
			GameDependencies.SetActiveConsumablesButtons(true);
			if (GoalsController.instance != null) {
				GoalsController.instance.gm.UpdateGoals(GoalsController.finishTutorial, string.Empty, 1, true);
			}
		}
	}
}
