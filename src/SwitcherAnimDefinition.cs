/// <summary>
/// A looping animation over tiles of a TileSet.
/// </summary>
public class SwitcherAnimDefinition {
	public string id;
	public float fps;
	public int totalFrames;
	public float totalTime;
	public TileSet.Tile[] tiles;
}
