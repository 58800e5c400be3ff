// The host that plays the Unity engine's part: it loads the first scene, steps frames and feeds input from commands on standard input.
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

// Commands, one a line, # starts a comment (OBJ: an object's name or path, e.g. "UI Root (2D)/menu/pause", inactive ones too; first match):
//   frames N | seconds S                 run N frames / S seconds of game time
//   press KEY                            KEY down for one frame, then released (KeyCode name: E, Escape, Return, UpArrow, Mouse0...)
//   hold KEY | release KEY               KEY down / up from the next frame on
//   axis NAME VALUE                      a project input axis (Mouse_X, Mouse_Y, MouseScroll, ControllerLS_X...)
//   tilt X Y Z                           the accelerometer's reading (Input.acceleration)
//   touch FINGER X Y PHASE | touch none  one touch (PHASE: Began, Moved, Stationary, Ended, Canceled), or none
//   click OBJ                            an NGUI click through UICamera (ignored while UICamera.allowInput is false)
//   choose OBJ ITEM                      pick an item of the object's UIPopupList (ignored while UICamera.allowInput is false)
//   send OBJ METHOD [ARG]                SendMessage, as another script or an animation event does (ARG: int, float, string or an OBJ, by the method)
//   move OBJ X Y Z                       set the world position
//   aim OBJ                              turn the main camera (and the player) to look at the object
//   set OBJ COMPONENT FIELD VALUE        a field or property (FIELD may be a path: _gameSettings.currentResolutonID)
//   show OBJ [COMPONENT [FIELD]]         active flag, position, components, children / the component's fields / one value
//                                        (on an Animation, FIELD may name a clip: its state)
//   show scene | show screen             the loaded level and the root objects / the resolution and the cursor
//   quit
public static class Host {

	const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;
	static bool stop;

	public static void Start (string dataPath, string firstScene) {
		CultureInfo.CurrentCulture = inv;
		stop = false;
		Engine.Reset(dataPath);
		Scenes.Register();
		// The project's input axes, which InputManager reads by name.
		foreach (string axis in new string[] { "ControllerLS_X", "ControllerLS_Y", "ControllerRS_X", "ControllerRS_Y", "ControllerDPad_X", "ControllerDPad_Y", "ControllerTriggers", "Mouse_X", "Mouse_Y", "MouseScroll" })
			Input.SetAxis(axis, 0f);
		Application.LoadLevel(firstScene);
		Engine.Step();
	}

	static void Main (string[] args) {
		string data = Environment.GetEnvironmentVariable("GAME_DATA");
		if (string.IsNullOrEmpty(data))
			data = Path.Combine(AppContext.BaseDirectory, "data");
		Start(data, args.Length > 0 ? args[0] : "00_preloader");
		string line;
		while (!stop && !Engine.quit && (line = System.Console.ReadLine()) != null)
			Execute(line);
	}

	// Runs one command; what it prints (the game's Debug lines too) goes to standard output and is returned.
	public static string Execute (string line) {
		TextWriter output = System.Console.Out;
		StringWriter log = new StringWriter(inv);
		System.Console.SetOut(new Tee(output, log));
		try {
			Run(Split(line));
		}
		catch (Exception e) {
			System.Console.WriteLine("error: " + e.Message);
		}
		finally {
			System.Console.SetOut(output);
		}
		return log.ToString();
	}

	static void Run (List<string> w) {
		if (w.Count == 0)
			return;
		int i;
		GameObject go;
		switch (w[0]) {
			case "frames": Engine.Run(int.Parse(w[1])); return;
			case "seconds": Engine.RunSeconds(float.Parse(w[1], inv)); return;
			case "press": Key(w[1], true); Engine.Step(); Key(w[1], false); return;
			case "hold": Key(w[1], true); return;
			case "release": Key(w[1], false); return;
			case "axis": Input.SetAxis(w[1], float.Parse(w[2], inv)); return;
			case "tilt": Input.SetAcceleration(Vec(w[1] + "," + w[2] + "," + w[3])); return;
			case "quit": stop = true; return;
			case "touch":
				if (w[1] == "none") {
					Input.SetTouches();
					return;
				}
				Touch t = new Touch();
				t.fingerId = int.Parse(w[1]);
				t.position = new Vector2(float.Parse(w[2], inv), float.Parse(w[3], inv));
				t.phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[4], true);
				foreach (Touch old in Input.touches)
					if (old.fingerId == t.fingerId)
						t.deltaPosition = t.position - old.position;
				Input.SetTouches(t);
				return;
		}
		if (w[0] == "show" && w.Count == 2 && w[1] == "screen") {
			Print("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : "") + ", cursor " + (Screen.showCursor ? "shown" : "hidden"));
			return;
		}
		if (w[0] == "show" && w.Count == 2 && w[1] == "scene") {
			Print("scene " + Application.loadedLevelName);
			foreach (GameObject root in Engine.Objects())
				if (root.transform.parent == null)
					Print("  " + root.name + (root.activeSelf ? "" : " (inactive)"));
			return;
		}
		if (w[0] != "click" && w[0] != "choose" && w[0] != "send" && w[0] != "move" && w[0] != "aim" && w[0] != "set" && w[0] != "show") {
			Print("error: unknown command: " + w[0]);
			return;
		}
		go = Find(w, out i);
		if (go == null) {
			Print("error: no object " + (w.Count > 1 ? w[1] : ""));
			return;
		}
		switch (w[0]) {
			case "click":
				if (!UICamera.allowInput)
					Print("click ignored: UICamera.allowInput is false");
				UICamera.Click(go);
				break;
			case "choose": {
				UIPopupList list = go.GetComponent<UIPopupList>();
				string item = string.Join(" ", w.GetRange(i, w.Count - i));
				if (list == null || !list.items.Contains(item)) {
					Print("error: no item " + item + " in " + go.name + (list != null ? " (" + string.Join(", ", list.items) + ")" : ""));
					return;
				}
				if (!UICamera.allowInput)
					Print("choose ignored: UICamera.allowInput is false");
				list.Choose(item);
				break;
			}
			case "send": Send(go, w[i], i + 1 < w.Count ? string.Join(" ", w.GetRange(i + 1, w.Count - i - 1)) : null); break;
			case "move": go.transform.position = Vec(w[i] + "," + w[i + 1] + "," + w[i + 2]); break;
			case "aim":
				Camera cam = Camera.main;
				if (cam == null) {
					Print("error: no main camera");
					return;
				}
				if (HM_playerManager.instance != null) {
					Vector3 to = go.transform.position - HM_playerManager.instance.transform.position;
					HM_playerManager.instance.transform.rotation = Quaternion.Euler(0f, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg, 0f);
				}
				cam.transform.LookAt(go.transform.position);
				break;
			case "set": {
				object target = Part(go, w[i]);
				if (target == null)
					return;
				// The DLC flags are a purchase check: no command of the host unlocks an episode.
				if (target is HM_DLCManager) {
					Print("error: HM_DLCManager is not settable");
					return;
				}
				string value = string.Join(" ", w.GetRange(i + 2, w.Count - i - 2));
				Member(target, w[i + 1], value, true);
				Print(w[i + 1] + " = " + Text(Member(target, w[i + 1], null, false), 0));
				break;
			}
			case "show":
				if (i >= w.Count) {
					Print(PathOf(go) + (go.activeSelf ? " active" : " inactive") + " at " + go.transform.position);
					foreach (Component c in go.GetComponents<Component>())
						Print("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : ""));
					foreach (Transform ch in go.transform)
						Print("  /" + ch.name);
					return;
				}
				object part = Part(go, w[i]);
				if (part == null)
					return;
				if (i + 1 < w.Count && part is Animation && ((Animation)part)[w[i + 1]] != null) {
					Print("  " + State(((Animation)part)[w[i + 1]]));
					return;
				}
				if (i + 1 < w.Count) {
					object v = Member(part, w[i + 1], null, false);
					if (v is IDictionary) {
						foreach (DictionaryEntry e in (IDictionary)v)
							Print("  " + Text(e, 1));
					}
					else if (v is IEnumerable && !(v is string) && !(v is UnityEngine.Object)) {
						foreach (object item in (IEnumerable)v)
							Print("  " + Text(item, 1));
					}
					else Print(w[i + 1] + " = " + Text(v, 0));
					return;
				}
				if (part.GetType().Assembly == typeof(Transform).Assembly) {
					foreach (FieldInfo f in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						Print("  " + f.Name + " = " + Text(f.GetValue(part), 1));
					foreach (PropertyInfo p in part.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
						// (material and materials would make the renderer its own copy, as in Unity)
						if (p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && !p.Name.StartsWith("material"))
							Print("  " + p.Name + " = " + Text(p.GetValue(part), 1));
					if (part is Animation)
						foreach (AnimationState s in (Animation)part)
							Print("  " + State(s));
					return;
				}
				for (Type ty = part.GetType(); ty != typeof(MonoBehaviour) && ty != typeof(Behaviour) && ty != typeof(Component) && ty != null; ty = ty.BaseType)
					foreach (FieldInfo f in ty.GetFields(all | BindingFlags.DeclaredOnly))
						if (!f.Name.Contains("<"))
							Print("  " + f.Name + " = " + Text(f.GetValue(f.IsStatic ? null : part), 1));
				break;
		}
	}

	// Words split by spaces; "double quotes" keep spaces; a word starting with # starts a comment.
	static List<string> Split (string line) {
		List<string> w = new List<string>();
		StringBuilder b = null;
		bool quoted = false;
		foreach (char c in line.Trim()) {
			if (c == '#' && b == null && !quoted)
				break;
			if (c == '"') { quoted = !quoted; if (b == null) b = new StringBuilder(); }
			else if (char.IsWhiteSpace(c) && !quoted) { if (b != null) w.Add(b.ToString()); b = null; }
			else (b = b ?? new StringBuilder()).Append(c);
		}
		if (b != null)
			w.Add(b.ToString());
		return w;
	}

	static void Print (string s) {
		System.Console.WriteLine(s);
	}

	static void Key (string name, bool held) {
		KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		Input.SetKey(k, held);
		if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2)
			Input.SetMouseButton(k - KeyCode.Mouse0, held);
	}

	static string PathOf (GameObject go) {
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			p = t.name + "/" + p;
		return p;
	}

	// The object named by the words after the command (the longest run of words that names one); i: the next word.
	static GameObject Find (List<string> w, out int i) {
		for (i = w.Count; i > 1; i--) {
			GameObject go = Named(string.Join(" ", w.GetRange(1, i - 1)));
			if (go != null)
				return go;
		}
		return null;
	}

	// The first object, inactive ones too, with that name or path.
	static GameObject Named (string q) {
		foreach (GameObject go in Engine.Objects()) {
			string p = PathOf(go);
			if (p == q || p.EndsWith("/" + q))
				return go;
		}
		return null;
	}

	static string State (AnimationState s) {
		return s.name + ": time " + Text(s.time, 1) + ", speed " + Text(s.speed, 1) + ", weight " + Text(s.weight, 1) + ", enabled " + s.enabled;
	}

	// The object itself ("GameObject", "Transform") or its component of that type name.
	static object Part (GameObject go, string type) {
		if (type == "GameObject")
			return go;
		foreach (Component c in go.GetComponents<Component>())
			if (c.GetType().Name.Equals(type, StringComparison.OrdinalIgnoreCase))
				return c;
		Print("error: no " + type + " on " + go.name);
		return null;
	}

	// Reads (or writes) a field or property by a dotted path.
	static object Member (object target, string path, string value, bool write) {
		string[] names = path.Split('.');
		for (int n = 0; n < names.Length; n++) {
			Type type = target.GetType();
			FieldInfo f = null;
			PropertyInfo p = null;
			for (Type t = type; f == null && p == null && t != null; t = t.BaseType) {
				f = t.GetField(names[n], all | BindingFlags.DeclaredOnly);
				if (f == null)
					p = t.GetProperty(names[n], all | BindingFlags.DeclaredOnly);
			}
			if (f == null && p == null)
				throw new Exception("no member " + names[n] + " in " + type.Name);
			Type mt = f != null ? f.FieldType : p.PropertyType;
			if (write && n == names.Length - 1) {
				object v = Parse(value, mt);
				if (f != null) f.SetValue(target, v);
				else p.SetValue(target, v);
				return v;
			}
			target = f != null ? f.GetValue(target) : p.GetValue(target);
			if (target == null && n < names.Length - 1)
				throw new Exception(names[n] + " is null");
		}
		return target;
	}

	static object Parse (string s, Type t) {
		if (t == typeof(string)) return s;
		if (t == typeof(int)) return int.Parse(s, inv);
		if (t == typeof(float)) return float.Parse(s, inv);
		if (t == typeof(bool)) return bool.Parse(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(Vector3)) return Vec(s);
		if (t == typeof(Color)) {
			string[] c = s.Split(',');
			return new Color(float.Parse(c[0], inv), float.Parse(c[1], inv), float.Parse(c[2], inv), c.Length > 3 ? float.Parse(c[3], inv) : 1f);
		}
		return Convert.ChangeType(s, t, inv);
	}

	static Vector3 Vec (string s) {
		string[] c = s.Split(',');
		return new Vector3(float.Parse(c[0], inv), float.Parse(c[1], inv), float.Parse(c[2], inv));
	}

	// A value as show prints it; engine objects by name, engine values by their own ToString, lists and dictionaries as their items,
	// the game's data classes (and engine values with no ToString of their own, as Bounds) as their fields.
	static string Text (object v, int depth) {
		if (v is UnityEngine.Object) {
			UnityEngine.Object o = (UnityEngine.Object)v;
			if (o is Material && o != null)
				return "Material " + ((Material)o).color + (((Material)o).mainTexture != null ? " " + ((Material)o).mainTexture.name : "");
			return o == null ? "null" : o is GameObject ? o.name : o.name + " (" + o.GetType().Name + ")";
		}
		if (v == null) return "null";
		if (v is string) return "\"" + v + "\"";
		if (v is float) return ((float)v).ToString(inv);
		if (v is DictionaryEntry) return Text(((DictionaryEntry)v).Key, depth) + ": " + Text(((DictionaryEntry)v).Value, depth);
		List<string> parts = new List<string>();
		if (v is IDictionary) {
			foreach (DictionaryEntry e in (IDictionary)v)
				parts.Add(Text(e, depth + 1));
			return "{" + string.Join(", ", parts) + "}";
		}
		if (v is IEnumerable) {
			foreach (object e in (IEnumerable)v)
				parts.Add(Text(e, depth + 1));
			return "[" + string.Join(", ", parts) + "]";
		}
		Type t = v.GetType();
		if (t.IsPrimitive || t.IsEnum || t.Namespace == "UnityEngine" && t.GetMethod("ToString", Type.EmptyTypes).DeclaringType == t || depth > 2 || v is Delegate)
			return Convert.ToString(v, inv);
		foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
			parts.Add(f.Name + ": " + Text(f.GetValue(v), depth + 1));
		return "{" + string.Join(", ", parts) + "}";
	}

	// SendMessage to the object; a method that takes a GameObject gets the object ARG names, and the engine converts
	// a text argument to each receiving method's parameter type.
	static void Send (GameObject go, string method, string arg) {
		MethodInfo found = null;
		foreach (Component c in go.GetComponents<Component>())
			for (Type t = c.GetType(); t != null && found == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(all | BindingFlags.DeclaredOnly))
					if (mi.Name == method && mi.GetParameters().Length == (arg == null ? 0 : 1))
						found = mi;
		if (found == null) {
			Print("error: no " + method + (arg == null ? "()" : "(arg)") + " on " + go.name);
			return;
		}
		object value = arg;
		if (arg != null && found.GetParameters()[0].ParameterType == typeof(GameObject)) {
			value = Named(arg);
			if (value == null) {
				Print("error: no object " + arg);
				return;
			}
		}
		if (!go.activeInHierarchy)
			Print("error: " + go.name + " is inactive");
		go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	// Writes to the console and to the command's log.
	class Tee : TextWriter {
		TextWriter a, b;
		public Tee (TextWriter a, TextWriter b) { this.a = a; this.b = b; }
		public override Encoding Encoding { get { return a.Encoding; } }
		public override void Write (char c) { a.Write(c); b.Write(c); }
		public override void Write (string s) { a.Write(s); b.Write(s); }
		public override void WriteLine (string s) { a.WriteLine(s); b.WriteLine(s); }
	}
}
