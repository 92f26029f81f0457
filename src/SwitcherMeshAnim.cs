/// <summary>
/// One running animation: the switcher whose mesh it swaps and where it is in the loop.
/// </summary>
public class SwitcherMeshAnim {
	public SwitcherAnimDefinition animDef;
	public float currTime;
	public int currFrame;
	public SwitcherPool.Switcher switcher;
	public int index;
}
