/// <summary>
/// The options.
/// </summary>
public class MenuOptions : MenuState {
}
