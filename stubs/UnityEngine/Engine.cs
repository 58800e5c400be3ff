// Stands in for the Unity engine (UnityEngine): the frame loop, messages, coroutines, scenes (Engine is the stand-in's own, for the host), Application, AsyncOperation, Time.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Coroutine> routines = new List<Coroutine>();
	internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
	internal static double time;
	internal static int frame;
	static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static List<string> sceneNames = new List<string>();
	static string pendingLoad;
	static List<AsyncOperation> pendingOps = new List<AsyncOperation>();
	static Dictionary<Type, Dictionary<string, MethodInfo>[]> methods = new Dictionary<Type, Dictionary<string, MethodInfo>[]>();

	// The stand-in's own (host only): set by Application.Quit.
	public static bool quit;

	// The stand-in's own (host only): a scene builder by name.
	public static void RegisterScene (string name, Action build) {
		if (!scenes.ContainsKey(name)) sceneNames.Add(name);
		scenes[name] = build;
	}

	// The stand-in's own (host only): forget every object and all state, keep the registered scenes.
	public static void Reset (string dataPath) {
		foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
		objects.Clear();
		routines.Clear();
		destroyQueue.Clear();
		pendingLoad = null;
		pendingOps.Clear();
		Physics.Reset();
		time = 0;
		frame = 0;
		quit = false;
		Time.fixedDeltaTime = 0.02f;
		Application.Reset(dataPath);
		Input.Reset();
		Screen.Reset();
		PlayerPrefs.Reset();
		Random.Reset();
	}

	// The stand-in's own (host only): every live object.
	public static List<GameObject> Objects () { return objects.FindAll(g => !g.destroyed); }

	// The stand-in's own (host only): that many frames, or the frames that make that much game time, unless the game quits.
	public static void Run (int frames) { for (int i = 0; i < frames && !quit; i++) Step(); }
	public static void RunSeconds (float seconds) { Run((int)Math.Ceiling(seconds / Time.fixedDeltaTime - 1e-4)); }

	// The stand-in's own (host only): one frame in Unity's order.
	public static void Step () {
		for (bool any = true; any; ) {
			any = false;
			foreach (MonoBehaviour m in Behaviours())
				if (!m.started && Runs(m)) { m.started = true; any = true; Call(m, "Start"); }
		}
		// FixedUpdate runs exactly once per frame here, since a frame lasts one fixed step; Unity
		// runs it zero or more times per frame as real time passes.
		Phase("FixedUpdate");
		Physics.Step(Time.deltaTime);
		Phase("Update");
		foreach (Coroutine c in routines.ToArray()) {
			if (c.done || c.lastFrame == frame) continue;
			if (c.owner.destroyed || !c.owner._go.activeInHierarchy) { c.done = true; continue; }
			if (c.waitTime > time + 1e-5 || (c.waitCo != null && !c.waitCo.done) || (c.waitOp != null && !c.waitOp.isDone)) continue;
			Advance(c);
		}
		foreach (GameObject go in objects)
			if (go.activeInHierarchy)
				foreach (Component c in go.components) {
					if (c is Animation a && a.enabled) a.Advance(Time.deltaTime);
					else if (c is AudioSource s && s.enabled) s.Advance(Time.deltaTime);
				}
		Phase("LateUpdate");
		// OnGUI gets one call per frame, whereas Unity calls it once per GUI event, often several
		// times a frame.
		Phase("OnGUI");
		Physics.MouseOver();
		for (List<KeyValuePair<Object, double>> due; (due = destroyQueue.FindAll(p => p.Value <= time + 1e-5)).Count > 0; ) {
			destroyQueue.RemoveAll(p => p.Value <= time + 1e-5);
			foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
		}
		routines.RemoveAll(c => c.done);
		if (pendingLoad != null) {
			string name = pendingLoad;
			pendingLoad = null;
			Load(name);
		}
		Input.EndFrame();
		time += Time.deltaTime;
		frame++;
	}

	static void Phase (string msg) {
		foreach (MonoBehaviour m in Behaviours()) if (m.started && Runs(m)) Call(m, msg);
	}
	static bool Runs (MonoBehaviour m) { return !m.destroyed && m.awoken && m._enabled && m._go.activeInHierarchy; }
	static List<MonoBehaviour> Behaviours () {
		List<MonoBehaviour> l = new List<MonoBehaviour>();
		foreach (GameObject go in objects) foreach (Component c in go.components) if (c is MonoBehaviour m) l.Add(m);
		return l;
	}

	internal static void LoadLevel (string name, AsyncOperation op) {
		if (!scenes.ContainsKey(name)) {
			Debug.LogError("No scene called '" + name + "' is registered; nothing loaded.");
			if (op != null) op.isDone = true;
			return;
		}
		pendingLoad = name;
		if (op != null) pendingOps.Add(op);
	}

	static void Load (string name) {
		foreach (GameObject go in objects.ToArray())
			if (go.transform._parent == null && !go.keep) DestroyNow(go);
		int start = objects.Count;
		Application.loadedLevelName = name;
		scenes[name]();
		// Each new AudioSource with a clip starts playing; Unity starts only those whose
		// playOnAwake is set.
		for (int i = start; i < objects.Count; i++)
			foreach (Component c in objects[i].components)
				if (c is AudioSource s) s.PlayOnAwake();
		foreach (MonoBehaviour m in Behaviours())
			if (!m.destroyed && m.awoken && m._go.activeInHierarchy) Call(m, "OnLevelWasLoaded", sceneNames.IndexOf(name), true);
		foreach (AsyncOperation op in pendingOps) op.isDone = true;
		pendingOps.Clear();
	}

	// Awake then OnEnable, when a behaviour first lives on an active object.
	internal static void Wake (MonoBehaviour m) {
		m.awoken = true;
		Call(m, "Awake");
		if (m._enabled && !m.destroyed && m._go.activeInHierarchy) Call(m, "OnEnable");
	}

	internal static List<KeyValuePair<GameObject, bool>> Snapshot (GameObject root) {
		List<KeyValuePair<GameObject, bool>> l = new List<KeyValuePair<GameObject, bool>>();
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) l.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy));
		return l;
	}
	internal static void ActivationChanged (List<KeyValuePair<GameObject, bool>> before) {
		foreach (KeyValuePair<GameObject, bool> p in before) {
			GameObject go = p.Key;
			bool now = go.activeInHierarchy;
			if (now == p.Value || go.destroyed) continue;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour m) || m.destroyed) continue;
				if (now) { if (!m.awoken) Wake(m); else if (m._enabled) Call(m, "OnEnable"); }
				else {
					if (m.awoken && m._enabled) Call(m, "OnDisable");
					m.StopAllCoroutines();
				}
			}
		}
	}

	internal static void DestroyNow (Object o) {
		if ((object)o == null || o.destroyed) return;
		if (o is GameObject go) {
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
				GameObject g = t.gameObject;
				bool act = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray()) Kill(c, act);
				g.destroyed = true;
			}
			if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
			objects.RemoveAll(g => g.destroyed);
		}
		else if (o is Component c) {
			// Destroying a Transform silently does nothing here; Unity refuses it and logs an
			// error.
			if (c is Transform) return;
			Kill(c, c._go.activeInHierarchy);
			c._go.components.Remove(c);
		}
		else o.destroyed = true;
	}
	static void Kill (Component c, bool active) {
		if (c.destroyed) return;
		if (c is MonoBehaviour m && m.awoken) {
			if (active && m._enabled) Call(m, "OnDisable");
			Call(m, "OnDestroy");
			m.StopAllCoroutines();
		}
		c.destroyed = true;
	}

	// Instantiate: copies the object with its children and components, remaps references to the copy.
	internal static Object Clone (GameObject src, Object original, Vector3 position, Quaternion rotation) {
		Dictionary<object, object> map = new Dictionary<object, object>();
		List<GameObject> made = new List<GameObject>();
		GameObject root = CloneTree(src, null, map, made);
		root.name = src.name + "(Clone)";
		foreach (KeyValuePair<object, object> p in map)
			if (p.Key is Component c) CopyFields(c, (Component)p.Value, c.GetType(), map);
		root.transform.lp = position;
		root.transform.lr = rotation;
		foreach (GameObject g in made) {
			if (!g.activeInHierarchy) continue;
			foreach (Component c in g.components.ToArray()) {
				if (c is MonoBehaviour m && !m.destroyed && !m.awoken) Wake(m);
				else if (c is AudioSource s) s.PlayOnAwake();
			}
		}
		return (Object)map[original];
	}
	static GameObject CloneTree (GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made) {
		GameObject go = new GameObject(src.name);
		made.Add(go);
		map[src] = go;
		go.tag = src.tag;
		go.layer = src.layer;
		go.activeSelf = src.activeSelf;
		map[src.transform] = go.transform;
		if (parent != null) { go.transform._parent = parent; parent.children.Add(go.transform); }
		foreach (Component c in src.components) {
			if (c is Transform || c.destroyed) continue;
			Component n = (Component)Activator.CreateInstance(c.GetType(), true);
			n.gameObject = go;
			if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
			go.components.Add(n);
			map[c] = n;
		}
		foreach (Transform ch in src.transform.children) CloneTree(ch.gameObject, go.transform, map, made);
		return go;
	}
	static void CopyFields (object from, object to, Type type, Dictionary<object, object> map) {
		// Copies every instance field not marked NonSerialized or readonly, private ones included,
		// but no delegates; Unity's Instantiate copies only serialized fields, so private
		// unserialized state reaches the copy here but not in Unity.
		for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map, 0));
	}
	static object Remap (object v, Dictionary<object, object> map, int depth) {
		if (v == null || v is string || v.GetType().IsValueType) return v;
		if (v is Object) return map.TryGetValue(v, out object n) ? n : v;
		if (depth > 8) return v;
		if (v is Array a) {
			Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
			return b;
		}
		Type t = v.GetType();
		if (v is IList l && t.IsGenericType && t.GetConstructor(Type.EmptyTypes) != null) {
			IList m = (IList)Activator.CreateInstance(t);
			foreach (object e in l) m.Add(Remap(e, map, depth + 1));
			return m;
		}
		if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.GetConstructor(Type.EmptyTypes) != null && !(v is IEnumerable)) {
			object c = Activator.CreateInstance(t);
			CopyFields(v, c, t, map);
			return c;
		}
		return v;
	}

	// Messages by reflection: a method of that name with 0 or 1 parameter, declared anywhere in the class chain.
	internal static MethodInfo FindMethod (Type type, string name, bool hasArg) {
		if (!methods.TryGetValue(type, out Dictionary<string, MethodInfo>[] byName))
			methods[type] = byName = new[] { new Dictionary<string, MethodInfo>(), new Dictionary<string, MethodInfo>() };
		Dictionary<string, MethodInfo> d = byName[hasArg ? 1 : 0];
		if (d.TryGetValue(name, out MethodInfo found)) return found;
		for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				int n = mi.GetParameters().Length;
				if (mi.Name != name || n > 1 || mi.ContainsGenericParameters) continue;
				if (found == null || n == (hasArg ? 1 : 0)) found = mi;
			}
		return d[name] = found;
	}
	internal static object Invoke (MonoBehaviour m, MethodInfo mi, object arg) {
		ParameterInfo[] ps = mi.GetParameters();
		object[] args = null;
		if (ps.Length == 1) {
			Type pt = ps[0].ParameterType;
			if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
			else if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, pt);
			args = new[] { arg };
		}
		try { return mi.Invoke(m, args); }
		catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
		catch (Exception e) { LogException(e); }
		return null;
	}
	internal static bool Call (MonoBehaviour m, string msg, object arg = null, bool hasArg = false) {
		MethodInfo mi = FindMethod(m.GetType(), msg, hasArg);
		if (mi == null) return false;
		if (Invoke(m, mi, arg) is IEnumerator r && !m.destroyed) m.StartCoroutine(r);
		return true;
	}
	// SendMessage: every behaviour of an active object, enabled or not.
	internal static bool Send (GameObject go, string msg, object arg, bool hasArg) {
		if (go == null || !go.activeInHierarchy) return false;
		bool any = false;
		foreach (Component c in go.components.ToArray())
			if (c is MonoBehaviour m && !m.destroyed && m.awoken) any |= Call(m, msg, arg, hasArg);
		return any;
	}
	internal static void LogException (Exception e) {
		string st = e.StackTrace ?? "";
		string first = st.Split('\n')[0].Trim();
		string msg = e.GetType().Name + ": " + e.Message + (first.Length > 0 ? "\n" + first : "");
		System.Console.WriteLine("Exception: " + msg);
		Application.Log(msg, LogType.Exception, st);
	}

	// Runs a coroutine up to its next yield and records what it waits for.
	internal static void Advance (Coroutine c) {
		c.lastFrame = frame;
		c.waitTime = -1;
		c.waitCo = null;
		c.waitOp = null;
		object y;
		try {
			if (!c.routine.MoveNext()) { c.done = true; return; }
			y = c.routine.Current;
		}
		catch (Exception e) { LogException(e); c.done = true; return; }
		// Only WaitForSeconds, Coroutine and AsyncOperation are waited on; any other yielded value
		// resumes the routine next frame after Update, whereas Unity gives WaitForEndOfFrame and
		// WaitForFixedUpdate their own points in the frame.
		if (y is WaitForSeconds w) c.waitTime = time + w.seconds;
		else if (y is Coroutine k) c.waitCo = k;
		else if (y is AsyncOperation op) c.waitOp = op;
	}
}

/// <summary>
/// Only isDone exists here, turning true when the scene is built at the end of a frame; Unity's
/// AsyncOperation also has progress, priority and allowSceneActivation.
/// </summary>
public class AsyncOperation : YieldInstruction {
	public bool isDone { get; internal set; }
}

public sealed class Application {
	public delegate void LogCallback (string condition, string stackTrace, LogType type);
	static LogCallback logCallback;
	public static string loadedLevelName { get; internal set; } = "";
	public static string persistentDataPath { get; private set; } = "";

	public static void LoadLevel (string name) { Engine.LoadLevel(name, null); }
	public static AsyncOperation LoadLevelAsync (string name) {
		AsyncOperation op = new AsyncOperation();
		Engine.LoadLevel(name, op);
		return op;
	}
	public static void Quit () { Engine.quit = true; }
	public static void RegisterLogCallback (LogCallback handler) { logCallback = handler; }

	// Debug's path to the log callback (Debug prints the message itself).
	internal static void Log (string msg, LogType type, string stackTrace = "") {
		LogCallback cb = logCallback;
		if (cb == null) return;
		try { cb(msg, stackTrace, type); }
		catch (Exception e) { System.Console.WriteLine("Exception in log callback: " + e.Message); }
	}
	internal static void Reset (string dataPath) {
		persistentDataPath = dataPath;
		if (!string.IsNullOrEmpty(dataPath)) System.IO.Directory.CreateDirectory(dataPath);
		loadedLevelName = "";
		logCallback = null;
	}
}

public sealed class Time {
	public static float fixedDeltaTime { get; set; } = 0.02f;
	/// <summary>
	/// deltaTime always equals fixedDeltaTime here, so every frame lasts one fixed step; in Unity
	/// it is the measured time of the last frame and equals fixedDeltaTime only inside FixedUpdate.
	/// </summary>
	public static float deltaTime { get { return fixedDeltaTime; } }
	public static float time { get { return (float)Engine.time; } }
}
}
