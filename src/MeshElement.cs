/// <summary>
/// A sprite's run of quads in a MeshContainer: amount quads from offset (set by MeshContainer.Add).
/// </summary>
public class MeshElement
{
	public int amount;
	public int offset;
}
