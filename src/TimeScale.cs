/// <summary>
/// The game's own time scale (0 freezes the run, 1 is normal).
/// </summary>
public static class TimeScale
{
	public static float scale = 1f;
}
