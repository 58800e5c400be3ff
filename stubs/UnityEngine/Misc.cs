// Stands in for the Unity engine (UnityEngine): Debug, PlayerPrefs, Resources, materials and textures, TextMesh, GUITexture, ParticleSystem, Terrain, RenderSettings, Gizmos and the immediate-mode GUI (draws nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	public enum LogType { Error, Warning, Log, Exception }

	public static class Debug {
		static void Write (object m, LogType type) {
			string s = m == null ? "null" : m.ToString();
			System.Console.WriteLine(type == LogType.Log ? s : type + ": " + s);
			Application.Log(s, type);
		}
		public static void Log (object message) { Write(message, LogType.Log); }
		public static void LogWarning (object message) { Write(message, LogType.Warning); }
		public static void LogError (object message) { Write(message, LogType.Error); }
		/// <summary>
		/// Draws nothing in this stub, whatever the color and duration; Unity draws the line in the
		/// Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
	}

	// Kept as {"key": [type, value]} in PlayerPrefs.json under Application.persistentDataPath.
	public static class PlayerPrefs {
		static Dictionary<string, string[]> prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? "", "PlayerPrefs.json"); } }
		static Dictionary<string, string[]> Entries {
			get {
				if (prefs == null) prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
				return prefs;
			}
		}
		/// <summary>
		/// Each Set writes the whole file at once through Save; Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set (string key, string type, string v) { Entries[key] = new[] { type, v }; Save(); }
		static string Get (string key, string type) { string[] e; return Entries.TryGetValue(key, out e) && e[0] == type ? e[1] : null; }
		public static void SetString (string key, string v) { Set(key, "s", v); }
		public static void SetInt (string key, int v) { Set(key, "i", v.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString (string key, string defaultValue = "") { return Get(key, "s") ?? defaultValue; }
		public static int GetInt (string key, int defaultValue = 0) { string s = Get(key, "i"); return s == null ? defaultValue : int.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
		public static bool HasKey (string key) { return Entries.ContainsKey(key); }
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
				// Only the extension picks the asset type and the file is never read, so a texture
				// loads as 0 by 0, unlike Unity, which imports the image.
				case ".png": case ".jpg": case ".jpeg": case ".psd": case ".tga": case ".tif": case ".bmp": return new Texture2D(0, 0) { name = name };
				case ".mat": return new Material() { name = name };
				case ".wav": case ".ogg": case ".mp3": case ".aif": return new AudioClip() { name = name };
			}
			// Any other extension, such as a prefab or text, loads as null here, where Unity
			// returns the asset.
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
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material () { colors["_Color"] = Color.white; }
		public Material (Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor (string prop, Color c) { colors[prop] = c; }
		public Color GetColor (string prop) { Color c; return colors.TryGetValue(prop, out c) ? c : Color.clear; }
		public void SetTexture (string prop, Texture t) { textures[prop] = t; }
		public Texture GetTexture (string prop) { Texture t; return textures.TryGetValue(prop, out t) ? t : null; }
		// The default shader's _Color and _MainTex, and whatever has been set.
		public bool HasProperty (string prop) { return prop == "_Color" || prop == "_MainTex" || colors.ContainsKey(prop) || textures.ContainsKey(prop); }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}

	public class ParticleSystem : Component {
		public float emissionRate;
		public int particleCount;
		/// <summary>
		/// Emit only adds to a count that never falls; in Unity the particles die at the end of
		/// their lifetime.
		/// </summary>
		public void Emit (int count) { particleCount += count; }
	}

	public class Terrain : Component {
		public bool castShadows;
		public float treeDistance, detailObjectDistance, detailObjectDensity, treeBillboardDistance, treeCrossFadeLength;
		public int treeMaximumFullLODCount;
	}

	public static class RenderSettings {
		public static Color fogColor, ambientLight;
		public static float fogDensity;
		public static Material skybox;
	}

	public static class Gizmos {
		public static Color color = Color.white;
		public static void DrawLine (Vector3 from, Vector3 to) { }
	}

	public class GUIContent {
		public string text;
		public GUIContent (string text, string tooltip) { this.text = text; }
	}

	public sealed class GUILayoutOption { }

	// Draws nothing; a window's function still runs, so its logic does.
	public static class GUI {
		public delegate void WindowFunction (int id);
		public static Color contentColor = Color.white;
		public static void DrawTexture (Rect position, Texture image) { }
		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text) { func?.Invoke(id); return clientRect; }
		public static void DragWindow (Rect position) { }
		public static void UnfocusWindow () { }
	}

	public static class GUILayout {
		public static Rect Window (int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return GUI.Window(id, screenRect, func, text); }
		public static void Label (string text, params GUILayoutOption[] options) { }
		/// <summary>
		/// No click ever happens in this stub, so Button is always false, and Toggle and TextField
		/// hand back what they were given.
		/// </summary>
		public static bool Button (GUIContent content, params GUILayoutOption[] options) { return false; }
		public static bool Toggle (bool value, GUIContent content, params GUILayoutOption[] options) { return value; }
		public static string TextField (string text, params GUILayoutOption[] options) { return text; }
		public static Vector2 BeginScrollView (Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView () { }
		public static void BeginHorizontal (params GUILayoutOption[] options) { }
		public static void EndHorizontal () { }
		public static GUILayoutOption ExpandWidth (bool expand) { return new GUILayoutOption(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
