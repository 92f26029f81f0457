/// <summary>
/// A labelled, inclusive frame range of a sprite template.
/// </summary>
public class AnimationRange
{
	public string label;
	public int start;
	public int end;
}
