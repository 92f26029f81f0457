// Stand-in for the Unity engine (Unity 4 API as the game calls it): Component, anything attached to a GameObject.
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject != null ? mGameObject.transform : null; } }
		/// <summary>
		/// Without a GameObject, the component keeps its own name here; in Unity a component always
		/// has a GameObject and shares its name.
		/// </summary>
		public override string name { get { return mGameObject != null ? mGameObject.name : base.name; } set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }

		// Unity 4 shortcuts
		public Renderer renderer { get { return mGameObject.renderer; } }
		public GUIText guiText { get { return mGameObject.guiText; } }
		public GUITexture guiTexture { get { return mGameObject.guiTexture; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName, null); }
	}
}
