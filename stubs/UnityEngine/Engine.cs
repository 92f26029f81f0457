// Stand-in for the Unity engine: the player's frame loop and object registry (stand-in only; Unity has no such type).
// The host drives it: Frame() runs one frame; PressKey/SetTilt/SetTouch feed the device's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Each frame adds this fixed step to Time.time, while Unity uses the measured time between
		/// frames.
		/// </summary>
		public static float deltaTime = 1f / 30f;
		public static bool quitRequested;
		public static string persistentDataPath = "save";
		public static Queue<string> keyboardInput = new Queue<string>();

		internal static List<GameObject> gameObjects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<ScriptableObject> scriptables = new List<ScriptableObject>();
		static List<Object> toDestroy = new List<Object>();
		static bool quitSent;

		// ---- frame loop ----

		public static void Frame() {
			Input.BeginFrame();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && !mb.started) { mb.started = true; Message(mb, "Start"); }
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && mb.started) Message(mb, "Update");
			RunInvokes();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && mb.started) Message(mb, "LateUpdate");
			RunDestroys();
			if (quitRequested && !quitSent) {
				quitSent = true;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.destroyed && mb.gameObject.activeInHierarchy) Message(mb, "OnApplicationQuit");
			}
			Time.time += deltaTime;
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy; }

		public static void PressKey(KeyCode k) { Input.pressed.Add(k); }
		public static void SetTilt(float x) { Input.acceleration = new Vector3(x, 0f, -1f); }
		public static void SetTouch(float x, float y, string phase) { Input.touchEvents.Enqueue(new Input.TouchEvent { x = x, y = y, phase = phase }); }

		// Marks a GameObject as a prefab: kept out of the scene (no messages, not found) while its own
		// active flag stays as set, so Instantiate gives clones that are in the scene and run.
		public static GameObject Prefab(GameObject go) {
			go.detached = true;
			Refresh(go);
			return go;
		}

		public static void Reset() {
			foreach (GameObject go in gameObjects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			foreach (ScriptableObject so in scriptables) so.destroyed = true;
			gameObjects.Clear();
			behaviours.Clear();
			scriptables.Clear();
			toDestroy.Clear();
			invokes.Clear();
			quitRequested = false;
			quitSent = false;
			keyboardInput.Clear();
			Time.time = 0f;
			Input.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
		}

		// ---- messages ----

		static Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// The most derived method of that name with no parameters, private or public.
		static MethodInfo FindMessage(Type type, string name) {
			Dictionary<string, MethodInfo> byName;
			if (!messageCache.TryGetValue(type, out byName)) messageCache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (byName.TryGetValue(name, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == 0) { m = mi; break; }
			byName[name] = m;
			return m;
		}

		internal static void Message(Object target, string name) {
			MethodInfo m = FindMessage(target.GetType(), name);
			if (m == null) return;
			InvokeSafe(m, target, null);
		}

		static object InvokeSafe(MethodInfo m, object target, object[] args) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
				return null;
			}
		}

		// Calls a method by name on a behaviour: one taking the value (converted if need be), or none.
		internal static object Call(MonoBehaviour target, string name, object value, bool hasValue) {
			MethodInfo m = FindMethod(target.GetType(), name, value, hasValue);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) args = new object[] { Convert(value, ps[0].ParameterType) };
			return InvokeSafe(m, target, args);
		}

		static MethodInfo FindMethod(Type type, string name, object value, bool hasValue) {
			MethodInfo none = null, one = null;
			for (Type t = type; t != null; t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name != name) continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (ps.Length == 0 && none == null) none = mi;
					if (ps.Length == 1 && one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value) || value is string)) one = mi;
				}
				if (none != null || one != null) break;
			}
			if (hasValue && value != null) return one ?? none;
			return none ?? one;
		}

		static object Convert(object value, Type type) {
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			// Turning a string into an enum, or any value through ChangeType, is done only by this
			// stub; Unity's SendMessage passes the value unconverted.
			if (value is string && type.IsEnum) return Enum.Parse(type, (string)value);
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// SendMessage: every behaviour of the GameObject with a method of that name.
		internal static bool Send(GameObject go, string name, object value) {
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (FindMethod(mb.GetType(), name, value, value != null) == null) continue;
				received = true;
				Call(mb, name, value, value != null);
			}
			return received;
		}

		// ---- lifecycle ----

		internal static void Attach(GameObject go, Component c) {
			c.mGameObject = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			UpdateState(mb);
		}

		internal static void AddScriptable(ScriptableObject so) {
			scriptables.Add(so);
			Message(so, "Awake");
			if (!so.destroyed) Message(so, "OnEnable");
		}

		// Sends what a change of active state calls for, over the GameObject and its children.
		internal static void Refresh(GameObject go) {
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) UpdateState(mb);
			}
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		static void UpdateState(MonoBehaviour mb) {
			if (mb.destroyed) return;
			bool active = mb.gameObject.activeInHierarchy;
			if (active && !mb.awoken) {
				mb.awoken = true;
				Message(mb, "Awake");
			}
			if (mb.destroyed) return;
			active = mb.gameObject.activeInHierarchy;
			if (active && mb.enabled && !mb.enabledSent) {
				mb.enabledSent = true;
				Message(mb, "OnEnable");
			} else if ((!active || !mb.enabled) && mb.enabledSent) {
				mb.enabledSent = false;
				Message(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb) {
			if (mb.awoken) UpdateState(mb);
		}

		// ---- destroy ----

		internal static void MarkForDestroy(Object obj) {
			if (obj.markedForDestroy) return;
			obj.markedForDestroy = true;
			toDestroy.Add(obj);
		}

		static void RunDestroys() {
			List<Object> due = new List<Object>(toDestroy);
			toDestroy.Clear();
			foreach (Object o in due) DestroyNow(o);
		}

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.destroyed = true;
				if (go.transform.mParent != null) go.transform.mParent.children.Remove(go.transform);
				go.destroyed = true;
				gameObjects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null) {
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			ScriptableObject so = obj as ScriptableObject;
			if (so != null) {
				Message(so, "OnDisable");
				Message(so, "OnDestroy");
				scriptables.Remove(so);
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c) {
			if (c.destroyed || c is Transform) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (mb.enabledSent) { mb.enabledSent = false; Message(mb, "OnDisable"); }
				if (mb.awoken) Message(mb, "OnDestroy");
				behaviours.Remove(mb);
				CancelInvoke(mb);
			}
			c.destroyed = true;
		}

		// ---- find ----

		internal static List<Object> FindAll(Type type) {
			List<Object> found = new List<Object>();
			if (typeof(ScriptableObject).IsAssignableFrom(type)) {
				foreach (ScriptableObject so in scriptables) if (!so.destroyed && type.IsInstanceOfType(so)) found.Add(so);
				return found;
			}
			foreach (GameObject go in gameObjects) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { found.Add(go); continue; }
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		// ---- invoke ----

		class Invocation { public MonoBehaviour target; public string method; public float due; }
		static List<Invocation> invokes = new List<Invocation>();

		internal static void AddInvoke(MonoBehaviour mb, string method, float time) {
			invokes.Add(new Invocation { target = mb, method = method, due = Time.time + time });
		}
		static void CancelInvoke(MonoBehaviour mb) {
			invokes.RemoveAll(i => i.target == (object)mb);
		}
		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i) || i.due > Time.time + deltaTime * 0.001f) continue;
				invokes.Remove(i);
				if (!i.target.destroyed) Call(i.target, i.method, null, false);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo != null) {
				GameObject copy = CloneHierarchy(srcGo, map);
				copy.name = srcGo.name + "(Clone)";
				copy.detached = true;
				foreach (KeyValuePair<Object, Object> p in map.ToArray())
					if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
				copy.detached = false;
				Refresh(copy);
				return map[original];
			}
			// otherwise a ScriptableObject
			ScriptableObject clone = (ScriptableObject)Activator.CreateInstance(original.GetType(), true);
			map[original] = clone;
			CopyFields(original, clone, map);
			clone.name = original.name + "(Clone)";
			AddScriptable(clone);
			return clone;
		}

		static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name);
			go.detached = true;
			go.mActiveSelf = src.mActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.mGameObject = go;
				go.components.Add(cc);
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null) behaviours.Add(mb);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children) {
				GameObject cgo = CloneHierarchy(child.gameObject, map);
				cgo.detached = false;
				cgo.transform.mParent = t;
				t.children.Add(cgo.transform);
			}
			return go;
		}

		// Copies the fields Unity would serialize (public, of a serializable type; every
		// field of the engine's own types), remapping references to objects inside the clone.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map) { CopyFields(src, dst, map, 0); }
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth) {
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool engineType = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					// Non-public fields of game types are never copied here, while Unity's
					// Instantiate also copies private fields marked SerializeField; the clone
					// keeps what its constructor gave them.
					if (!engineType && !(f.IsPublic && Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
			// A null field stays null in this stub; Unity's serializer gives a null field of a
			// serializable class a new instance.
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			Type t = v.GetType();
			if (t.IsArray) {
				Array a = (Array)v;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)v, r = (IList)Activator.CreateInstance(t);
				foreach (object e in l) r.Add(CopyValue(e, map, depth));
				return r;
			}
			if (t.IsClass && t != typeof(string) && Serializable(t)) {
				if (depth >= 7) return null;
				object r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, r, map, depth + 1);
				return r;
			}
			return v;
		}

		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.Namespace == "UnityEngine") return true;
			if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
