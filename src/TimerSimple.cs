/// <summary>
/// A countdown handed out by a TimerController; OnEndDelegate runs when it ends.
/// </summary>
public class TimerSimple
{
	public delegate void EndDelegate(TimerSimple timer);

	public EndDelegate OnEndDelegate;
	public bool active;
	public float time;
	public float duration;
}
