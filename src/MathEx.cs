using UnityEngine;

/// <summary>
/// Sine and cosine tables indexed by tenths of a degree (0..3599), built before their first use.
/// </summary>
public static class MathEx
{
	public static float[] sin;
	public static float[] cos;

	static MathEx() {
		CreateSinCosTable();
	}

	public static void CreateSinCosTable() {
		sin = new float[3600];
		cos = new float[3600];
		for(int i = 0; i < 3600; i++) {
			sin[i] = Mathf.Sin(i * 0.1f * Mathf.Deg2Rad);
			cos[i] = Mathf.Cos(i * 0.1f * Mathf.Deg2Rad);
		}
	}
}
