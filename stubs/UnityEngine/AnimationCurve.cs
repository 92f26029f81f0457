// Stand-in for the Unity engine (Unity 4 API as the game calls it): AnimationCurve and Keyframe, evaluated as
// Hermite splines between the keys (the value is held before the first key and after the last).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Keyframe {
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve {
		[SerializeField] Keyframe[] mKeys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public AnimationCurve() { mKeys = new Keyframe[0]; }

		public Keyframe[] keys {
			get { return (Keyframe[])mKeys.Clone(); }
			set { mKeys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(mKeys, (a, b) => a.time.CompareTo(b.time)); }
		}
		public int length { get { return mKeys.Length; } }
		public Keyframe this[int index] { get { return mKeys[index]; } }

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		public int AddKey(Keyframe key) {
			List<Keyframe> l = new List<Keyframe>(mKeys);
			l.Add(key);
			keys = l.ToArray();
			return Array.IndexOf(mKeys, key);
		}

		public float Evaluate(float time) {
			if (mKeys.Length == 0) return 0f;
			if (time <= mKeys[0].time) return mKeys[0].value;
			Keyframe last = mKeys[mKeys.Length - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (mKeys[i].time < time) i++;
			Keyframe k0 = mKeys[i - 1], k1 = mKeys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			float m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * m0 + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * m1;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			float t = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
	}
}
