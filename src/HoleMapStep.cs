using UnityEngine;

/// <summary>
/// One layout of the hole map: which of the maxPaths paths are open (paths[i] != 0), their widths,
/// the distances between neighbouring paths (interWidths, null = HoleMap.pathsDistance) and how many
/// points it lasts.
/// </summary>
public class HoleMapStep {
	public int[] paths;
	public float[] widths;
	public float[] interWidths;
	public int cant;
	public int steps;

	/// <summary>
	/// Weights of one, two and three open paths for the random steps.
	/// </summary>
	public static float[] randomMapChances = new float[]{1f, 0f, 0f};

	public static void SetRandomMapChances(float[] chances){
		randomMapChances = chances;
	}
}
