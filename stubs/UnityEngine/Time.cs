// Stand-in for the Unity engine (Unity 4 API as the game calls it): Time, advanced by Engine.Frame().
namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.deltaTime; } }
	}
}
