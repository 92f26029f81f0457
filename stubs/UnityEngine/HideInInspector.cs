// Stand-in for the Unity engine (Unity 4 API as the game calls it): HideInInspector (the field is still copied by Instantiate).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
