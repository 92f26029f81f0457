// Stand-in for the Unity engine (Unity 4 API as the game calls it): MonoBehaviour, the base of the game's scripts.
// Its messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) are found by name and sent by Engine.
using System;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal bool enabledSent; // OnEnable sent and OnDisable not yet

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
	}
}
