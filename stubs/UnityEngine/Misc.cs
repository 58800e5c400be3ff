// Stands in for the Unity engine (UnityEngine): Debug, PlayerPrefs, Resources, materials and textures, TextMesh, GUITexture, ParticleSystem, Terrain, RenderSettings, Gizmos and the immediate-mode GUI (draws nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug {
		static void Write (object m, LogType type) {
			string s = m == null ? "Null" : m.ToString();
			System.Console.WriteLine(type == LogType.Log ? s : type + ": " + s);
			Application.Log(s, type);
		}
		public static void Log (object message) { Write(message, LogType.Log); }
		public static void Log (object message, Object context) { Write(message, LogType.Log); }
		public static void LogWarning (object message) { Write(message, LogType.Warning); }
		public static void LogWarning (object message, Object context) { Write(message, LogType.Warning); }
		public static void LogError (object message) { Write(message, LogType.Error); }
		public static void LogError (object message, Object context) { Write(message, LogType.Error); }
		public static void DrawLine (Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
	}

	// Kept as {"key": [type, value]} in PlayerPrefs.json under Application.persistentDataPath.
	public static class PlayerPrefs {
		static Dictionary<string, string[]> prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? "", "PlayerPrefs.json"); } }
		static Dictionary<string, string[]> P {
			get {
				if (prefs == null) prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
				return prefs;
			}
		}
		static void Set (string key, string type, string v) { P[key] = new[] { type, v }; Save(); }
		static string Get (string key, string type) { string[] e; return P.TryGetValue(key, out e) && e[0] == type ? e[1] : null; }
		public static void SetString (string key, string v) { Set(key, "s", v); }
		public static void SetInt (string key, int v) { Set(key, "i", v.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetFloat (string key, float v) { Set(key, "f", v.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString (string key, string defaultValue = "") { return Get(key, "s") ?? defaultValue; }
		public static int GetInt (string key, int defaultValue = 0) { string s = Get(key, "i"); return s == null ? defaultValue : int.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
		public static float GetFloat (string key, float defaultValue = 0f) { string s = Get(key, "f"); return s == null ? defaultValue : float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
		public static bool HasKey (string key) { return P.ContainsKey(key); }
		public static void DeleteKey (string key) { if (P.Remove(key)) Save(); }
		public static void DeleteAll () { P.Clear(); Save(); }
		public static void Save () {
			if (prefs == null) return;
			string dir = Path.GetDirectoryName(FilePath);
			if (dir != "") Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
		}
		internal static void Reset () { prefs = null; }
	}

	// Files under <app base dir>/Resources; one instance per path, as Unity returns the same asset.
	public static class Resources {
		static Dictionary<string, string> files;
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		static Object Make (string file, string name) {
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".png": case ".jpg": case ".jpeg": case ".psd": case ".tga": case ".tif": case ".bmp": return new Texture2D(0, 0) { name = name };
				case ".mat": return new Material() { name = name };
				case ".wav": case ".ogg": case ".mp3": case ".aif": return new AudioClip() { name = name };
			}
			return null;
		}
		public static Object Load (string path) {
			if (files == null) {
				files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				string root = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(root))
					foreach (string f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)) {
						string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
						files.TryAdd(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length), f);
					}
			}
			Object o;
			string file;
			if (path == null) return null;
			if (loaded.TryGetValue(path, out o)) return o;
			if (!files.TryGetValue(path, out file) || (o = Make(file, Path.GetFileName(path))) == null) return null;
			return loaded[path] = o;
		}
		public static Object Load (string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
		public static T Load<T> (string path) where T : Object { return Load(path) as T; }
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material () { colors["_Color"] = Color.white; }
		public Material (Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor (string prop, Color c) { colors[prop] = c; }
		public Color GetColor (string prop) { Color c; return colors.TryGetValue(prop, out c) ? c : Color.clear; }
		public void SetFloat (string prop, float f) { floats[prop] = f; }
		public float GetFloat (string prop) { float f; return floats.TryGetValue(prop, out f) ? f : 0f; }
		public void SetTexture (string prop, Texture t) { textures[prop] = t; }
		public Texture GetTexture (string prop) { Texture t; return textures.TryGetValue(prop, out t) ? t : null; }
		// The default shader's _Color and _MainTex, and whatever has been set.
		public bool HasProperty (string prop) { return prop == "_Color" || prop == "_MainTex" || colors.ContainsKey(prop) || floats.ContainsKey(prop) || textures.ContainsKey(prop); }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class ParticleSystem : Component {
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public int particleCount;
		bool playing = true;
		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; }
		public void Stop () { playing = false; }
		public void Emit (int count) { particleCount += count; }
	}

	public class Terrain : Component {
		public bool castShadows = true;
		public float treeDistance = 5000f, detailObjectDistance = 80f, detailObjectDensity = 1f, treeBillboardDistance = 50f, treeCrossFadeLength = 5f;
		public int treeMaximumFullLODCount = 50;
	}

	public static class RenderSettings {
		public static bool fog;
		public static Color fogColor = Color.gray, ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float fogDensity = 0.01f;
		public static Material skybox = new Material() { name = "Skybox" };
	}

	public static class Gizmos {
		public static Color color = Color.white;
		public static void DrawLine (Vector3 from, Vector3 to) { }
		public static void DrawWireSphere (Vector3 center, float radius) { }
		public static void DrawWireCube (Vector3 center, Vector3 size) { }
	}

	public class GUIContent {
		public string text, tooltip;
		public Texture image;
		public GUIContent () { }
		public GUIContent (string text) { this.text = text; }
		public GUIContent (string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public sealed class GUILayoutOption { }

	// Draws nothing; a window's function still runs, so its logic does.
	public static class GUI {
		public delegate void WindowFunction (int id);
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static bool enabled = true;
		public static int depth;
		public static void DrawTexture (Rect position, Texture image) { }
		public static void Label (Rect position, string text) { }
		public static bool Button (Rect position, string text) { return false; }
		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text) { func?.Invoke(id); return clientRect; }
		public static void DragWindow () { }
		public static void DragWindow (Rect position) { }
		public static void UnfocusWindow () { }
	}

	public static class GUILayout {
		public static Rect Window (int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return GUI.Window(id, screenRect, func, text); }
		public static void Label (string text, params GUILayoutOption[] options) { }
		public static void Label (GUIContent content, params GUILayoutOption[] options) { }
		public static bool Button (string text, params GUILayoutOption[] options) { return false; }
		public static bool Button (GUIContent content, params GUILayoutOption[] options) { return false; }
		public static bool Toggle (bool value, string text, params GUILayoutOption[] options) { return value; }
		public static bool Toggle (bool value, GUIContent content, params GUILayoutOption[] options) { return value; }
		public static string TextField (string text, params GUILayoutOption[] options) { return text; }
		public static Vector2 BeginScrollView (Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView () { }
		public static void BeginHorizontal (params GUILayoutOption[] options) { }
		public static void EndHorizontal () { }
		public static void BeginVertical (params GUILayoutOption[] options) { }
		public static void EndVertical () { }
		public static GUILayoutOption ExpandWidth (bool expand) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight (bool expand) { return new GUILayoutOption(); }
		public static GUILayoutOption Width (float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height (float height) { return new GUILayoutOption(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
