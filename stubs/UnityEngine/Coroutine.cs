// Stand-in for the Unity engine (Unity 4 API as the game calls it): YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame.
namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal bool finished;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
