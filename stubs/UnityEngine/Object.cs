// Stand-in for the Unity engine (Unity 4 API as the game calls it): Object, the base of every engine object.
// A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool markedForDestroy;
		[NonSerialized] string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		public static Object Instantiate(Object original) {
			return Engine.Clone(original);
		}

		// Destroyed at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj == null) return;
			Engine.MarkForDestroy(obj);
		}
		public static void DestroyImmediate(Object obj) {
			if (obj == null) return;
			Engine.DestroyNow(obj);
		}

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = Engine.FindAll(type);
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
