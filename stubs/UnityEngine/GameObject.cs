// Stand-in for the Unity engine (Unity 4 API as the game calls it): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool mActiveSelf = true;
		[NonSerialized] internal bool detached; // a prefab (Engine.Prefab) or a clone being built: not in the scene
		[NonSerialized] Transform mTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			components.Add(mTransform);
			Engine.gameObjects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name) {
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return mTransform; } }

		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy {
			get {
				if (!mActiveSelf || detached || destroyed) return false;
				Transform p = mTransform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (mActiveSelf == value) return;
			mActiveSelf = value;
			Engine.Refresh(this);
		}

		// Unity 4 shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T AddComponent<T>() { return (T)(object)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponentInChildren(Type type) {
			Array a = Collect(type, true, false);
			return a.Length > 0 ? (Component)a.GetValue(0) : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return (T[])(object)Collect(typeof(T), true, includeInactive); }

		// An array of the asked type (Component[] for component types), so "as T[]" works as in Unity.
		Array Collect(Type type, bool children, bool includeInactive) {
			List<Component> found = new List<Component>();
			CollectInto(this, type, children, includeInactive, found);
			Array a = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) || type.IsInterface ? type : typeof(Component), found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return a;
		}
		static void CollectInto(GameObject go, Type type, bool children, bool includeInactive, List<Component> found) {
			if (children && !includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			if (!children) return;
			foreach (Transform t in go.transform.children) CollectInto(t.gameObject, type, true, includeInactive, found);
		}

		// The first active object of that name.
		public static GameObject Find(string name) {
			// A name containing '/' is only ever compared whole against each object's name in this
			// stub, whereas Unity treats it as a path and walks the hierarchy.
			foreach (GameObject go in Engine.gameObjects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			bool received = Engine.Send(this, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
