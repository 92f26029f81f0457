/// <summary>
/// The high score table.
/// </summary>
public class MenuHighScore : MenuState {
}
