/// <summary>
/// The dragon and level selectors.
/// </summary>
public class MenuPlay : MenuState {
}
