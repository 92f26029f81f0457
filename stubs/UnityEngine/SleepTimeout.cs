// Stand-in for the Unity engine (Unity 4 API as the game calls it): SleepTimeout.
namespace UnityEngine {
	public sealed class SleepTimeout {
		public const int SystemSetting = -2;
	}
}
