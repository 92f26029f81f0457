/// <summary>
/// The goals list.
/// </summary>
public class MenuGoals : MenuState {
}
