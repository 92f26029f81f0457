// Stand-in for the Unity engine (Unity 4 API as the game calls it): Random.
namespace UnityEngine {
	public static class Random {
		static System.Random rng = new System.Random();

		// [0, 1] inclusive
		public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }

		// float: inclusive of both ends
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// int: max exclusive
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }

		public static Vector2 insideUnitCircle {
			get {
				float a = (float)(rng.NextDouble() * 2.0 * System.Math.PI);
				float r = (float)System.Math.Sqrt(rng.NextDouble());
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}
	}
}
