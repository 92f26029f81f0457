/// <summary>
/// The player's settings, loaded by Menu from the Saver.
/// </summary>
public static class Options {
	public static float sensibility = 0.5f;
	public static float sound = 0.5f;
	public static float music = 0.5f;
	public static bool tutorialActive = true;
}
