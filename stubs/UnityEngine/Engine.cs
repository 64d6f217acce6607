// Stand-in for the Unity engine: the frame loop, messages, coroutines, cloning and scene loading,
// plus Engine, the host's side (register scenes and prefabs, feed touches and keys, step a frame, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		internal float resumeAt;
		internal Coroutine waitingFor;
	}

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<string> scenes = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static object pendingLoad;
		static bool building;
		internal static int frame;
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<string> keys = new HashSet<string>();

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool quit;
		/// <summary>Called with the scene's name each time one loads.</summary>
		public static Action<string> SceneLoaded;

		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) Broadcast(go, "OnApplicationQuit");
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); coroutines.Clear(); pendingAwake.Clear(); destroyQueue.Clear();
			scenes.Clear(); builders.Clear(); prefabs.Clear(); touches.Clear(); keys.Clear();
			pendingLoad = null; quit = false; building = false; frame = 0;
			Time.Reset(); AudioListener.volume = 1f;
			Application.loadedLevel = -1; Application.loadedLevelName = null; Application.openedURL = null;
			PlayerPrefs.Reset();
		}

		public static void AddScene(string name, Action build) { scenes.Add(name); builders[name] = build; }
		public static int SceneCount { get { return scenes.Count; } }
		/// <summary>Makes a hierarchy an asset (not in the scene) that Instantiate copies.</summary>
		public static GameObject MakeAsset(GameObject go) {
			foreach (Transform t in All(go.transform)) {
				t.gameObject.asset = true;
				objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components) pendingAwake.Remove(c as MonoBehaviour);
			}
			return go;
		}
		/// <summary>Builds a prefab (its scripts do not wake) and registers it for Resources.Load.</summary>
		public static void AddPrefab(string name, Func<GameObject> make) {
			building = true;
			try { prefabs[name] = MakeAsset(make()); } finally { building = false; }
		}

		public static void LoadScene(object level) {
			string name = level is int i ? scenes[i] : (string)level;
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keep) DestroyNow(go);
			Application.loadedLevel = scenes.IndexOf(name);
			Application.loadedLevelName = name;
			SceneLoaded?.Invoke(name);
			building = true;
			try { builders[name](); } finally { building = false; }
			AwakePending();
		}
		internal static void RequestLoad(object level) { pendingLoad = level; }

		// Input fed by the host: one finger and the keys held this frame.
		public static void Down(float x, float y) { SetTouch(TouchPhase.Began, x, y); }
		public static void Move(float x, float y) { SetTouch(TouchPhase.Moved, x, y); }
		public static void Up() {
			if (touches.Count > 0) SetTouch(TouchPhase.Ended, touches[0].position.x, touches[0].position.y);
		}
		public static void Key(string name) { keys.Add(name.ToLowerInvariant()); }
		static void SetTouch(TouchPhase phase, float x, float y) {
			Vector2 p = new Vector2(x, y);
			Vector2 last = touches.Count > 0 && phase != TouchPhase.Began ? touches[0].position : p;
			touches.Clear();
			touches.Add(new Touch { phase = phase, position = p, deltaPosition = p - last });
		}

		public static void Step() { Step(1f / 30f); }
		public static void Step(float dt) {
			frame++;
			Time.Advance(dt);
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.started && Live(b)) { b.started = true; Invoke(b, "Start", null); }
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Invoke(b, "Update", null);
			foreach (Coroutine c in coroutines.ToArray()) Resume(c);
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && go.GetComponent<Animation>() is Animation a && a.enabled) a.Advance(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Invoke(b, "LateUpdate", null);
			for (int i = destroyQueue.Count - 1; i >= 0; i--) {
				KeyValuePair<Object, float> d = destroyQueue[i];
				if (d.Value - Time.deltaTime > 0f) { destroyQueue[i] = new KeyValuePair<Object, float>(d.Key, d.Value - Time.deltaTime); continue; }
				destroyQueue.RemoveAt(i);
				if (d.Key is GameObject go) DestroyNow(go);
				else if (d.Key is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
				else d.Key.destroyed = true;
			}
			for (int i = touches.Count - 1; i >= 0; i--) {
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touches.RemoveAt(i);
				else { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touches[i] = t; }
			}
			keys.Clear();
			if (pendingLoad != null) { object l = pendingLoad; pendingLoad = null; LoadScene(l); }
		}

		/// <summary>Sends a message to every behaviour of every active object (OnApplicationPause and the like).</summary>
		public static void BroadcastAll(string message, object arg) {
			foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Invoke(b, message, arg);
		}
		public static IEnumerable<GameObject> SceneObjects { get { return objects.ToArray(); } }

		internal static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
		internal static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components) if (c is MonoBehaviour b) list.Add(b);
			return list;
		}
		internal static IEnumerable<Transform> All(Transform t) {
			yield return t;
			foreach (Transform c in t.children.ToArray()) foreach (Transform d in All(c)) yield return d;
		}
		static void Broadcast(GameObject go, string message) {
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b) Invoke(b, message, null);
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Added(Component c) {
			if (!(c is MonoBehaviour b) || c.gameObject.asset) return;
			pendingAwake.Add(b);
			if (!building) AwakePending();
		}
		internal static void AwakeTree(GameObject go) { if (!building) AwakePending(); }
		/// <summary>
		/// Only Awake is sent here, and OnEnable is never sent anywhere in this stub, unlike Unity,
		/// which calls OnEnable right after Awake for an enabled script on an active object.
		/// </summary>
		static void AwakePending() {
			foreach (MonoBehaviour b in pendingAwake.ToArray()) {
				if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
				pendingAwake.Remove(b);
				b.awoken = true;
				Invoke(b, "Awake", null);
			}
		}

		/// <summary>Calls a message by name (private ones too); one returning IEnumerator runs as a coroutine.</summary>
		internal static bool Invoke(MonoBehaviour b, string name, object arg) {
			string key = b.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
				methods[key] = m;
			}
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			if (result is IEnumerator routine) StartCoroutine(b, routine);
			return true;
		}

		/// <summary>
		/// No check is made that the owner is active, unlike Unity, which logs an error and does
		/// not start a coroutine on an inactive GameObject; here the first step runs at once and
		/// Resume drops the coroutine on the next frame.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			owner.coroutines.Add(c);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Resume(Coroutine c) {
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
			if (c.frame >= frame || Time.time < c.resumeAt) return;
			if (c.waitingFor != null && !c.waitingFor.done) return;
			Advance(c);
		}
		static void Advance(Coroutine c) {
			c.waitingFor = null;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { Finish(c); return; }
			c.frame = frame;
			object y = c.routine.Current;
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
			if (y is Coroutine inner) c.waitingFor = inner;
		}
		static void Finish(Coroutine c) {
			c.done = true;
			coroutines.Remove(c);
			c.owner.coroutines.Remove(c);
		}

		internal static void QueueDestroy(Object obj, float t) { destroyQueue.Insert(0, new KeyValuePair<Object, float>(obj, t)); }
		/// <summary>
		/// No OnDisable or OnDestroy message is sent to the scripts torn down here, unlike Unity,
		/// which calls both when a GameObject is destroyed, including on scene load.
		/// </summary>
		static void DestroyNow(GameObject go) {
			if (go.destroyed) return;
			foreach (Transform t in All(go.transform)) {
				GameObject g = t.gameObject;
				g.destroyed = true;
				objects.Remove(g);
				foreach (Component c in g.components) {
					c.destroyed = true;
					if (c is MonoBehaviour b) { b.StopAllCoroutines(); pendingAwake.Remove(b); }
				}
			}
			go.transform.SetParentRaw(null);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try { copy = CloneTree(src, null, map); } finally { building = wasBuilding; }
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (Object o in map.Values) if (o is Component c) Remap(c, map);
			if (!building) AwakePending();
			return original is GameObject ? copy : map[original];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) t.SetParentRaw(parent);
			map[src] = go;
			map[src.transform] = t;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneFor(go);
				go.components.Add(cc);
				map[c] = cc;
				if (cc is MonoBehaviour) Added(cc);
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}
		/// <summary>
		/// Only fields holding an Object, or arrays of Object, are pointed at the copies; a List of
		/// Objects keeps referring to the original hierarchy, unlike Unity, which remaps references
		/// inside serialized lists too.
		/// </summary>
		static void Remap(Component c, Dictionary<Object, Object> map) {
			if (!(c is MonoBehaviour)) return;
			for (Type type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) na.SetValue(ne, i);
						f.SetValue(c, na);
					}
				}
		}
	}
}
