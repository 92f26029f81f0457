/// <summary>
/// The timer that spawns one orb of a chain.
/// </summary>
public class TimerCoinChain : TimerSimple
{
	public Chain chain;
	public float x;
}
