/// <summary>
/// The story shown at launch.
/// </summary>
public class MenuStory : MenuState {
}
