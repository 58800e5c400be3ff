// Stands in for the Unity Serializer package: its attributes, JSON helpers, extended coroutines and level state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class)]
public class SerializeAllAttribute : Attribute {}

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class DoNotSerializeAttribute : Attribute {}

public static class RadicalRoutineExtensions {

	// Runs the routine on the object's first behaviour.
	public static Coroutine StartExtendedCoroutine (this GameObject go, IEnumerator routine) {
		return go.GetComponent<MonoBehaviour>().StartCoroutine(routine);
	}
}

namespace Serialization {

	public static class UnitySerializer {

		public static string JSONSerialize (object data) {
			return LevelSerializer.ToToken(data, data == null ? typeof(object) : data.GetType(), 0).ToString(Formatting.None);
		}

		public static T JSONDeserialize<T> (string json) {
			return (T)LevelSerializer.FromToken(JToken.Parse(json), typeof(T), null);
		}
	}

	// The game's state as JSON: every live object by its path (root/child/..., "#n" for the n-th duplicate name),
	// its active flag, local position and rotation, and the saveable fields of the game's behaviours on it.
	public static class LevelSerializer {

		static readonly Assembly engine = typeof(GameObject).Assembly, plugins = typeof(LevelSerializer).Assembly;
		static readonly Dictionary<Assembly, bool> gameAssemblies = new Dictionary<Assembly, bool>();

		// The game's own types: assemblies built on the engine, other than the engine and these stand-ins.
		static bool Game (Type t) {
			Assembly a = t.Assembly;
			bool game;
			if (!gameAssemblies.TryGetValue(a, out game))
				gameAssemblies[a] = game = a != engine && a != plugins && Array.Exists(a.GetReferencedAssemblies(), n => n.Name == engine.GetName().Name);
			return game;
		}

		static bool Leaf (Type t) {
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
		}

		static Type Element (Type t) {
			if (t.IsArray)
				return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static bool Dict (Type t) {
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>);
		}

		// Values, strings, enums, the engine's structs (vectors, colours), the game's data classes and collections of them;
		// never engine objects or delegates.
		static bool Saveable (Type t) {
			if (Leaf(t) || t.IsValueType && t.Assembly == engine)
				return true;
			Type e = Element(t);
			if (e != null)
				return Saveable(e);
			if (Dict(t))
				return Saveable(t.GetGenericArguments()[0]) && Saveable(t.GetGenericArguments()[1]);
			return Game(t) && !t.IsArray && !typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract
				&& (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null);
		}

		// Every instance field of [SerializeAll] classes (and of the engine's structs) except [DoNotSerialize] ones, else the
		// public ones; never [NonSerialized].
		static List<FieldInfo> Fields (Type t) {
			bool all = t.IsValueType && t.Assembly == engine || t.IsDefined(typeof(SerializeAllAttribute), true);
			List<FieldInfo> fields = new List<FieldInfo>();
			for (; t != null && (Game(t) || t.Assembly == engine && t.IsValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((all || f.IsPublic) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsDefined(typeof(DoNotSerializeAttribute), true) && Saveable(f.FieldType))
						fields.Add(f);
			return fields;
		}

		internal static JToken ToToken (object value, Type t, int depth) {
			if (value == null || depth > 20)
				return JValue.CreateNull();
			if (Leaf(t))
				return JToken.FromObject(value);
			JArray list = new JArray();
			if (value is IDictionary) {
				Type[] g = t.GetGenericArguments();
				foreach (DictionaryEntry e in (IDictionary)value)
					list.Add(new JArray(ToToken(e.Key, g[0], depth + 1), ToToken(e.Value, g[1], depth + 1)));
				return list;
			}
			if (value is IList) {
				foreach (object e in (IList)value)
					list.Add(ToToken(e, Element(t), depth + 1));
				return list;
			}
			JObject o = new JObject();
			foreach (FieldInfo f in Fields(t))
				o[f.Name] = ToToken(f.GetValue(value), f.FieldType, depth + 1);
			return o;
		}

		// Builds the value, filling old (an existing object) in place: collections are rebuilt, but their class elements are
		// filled into the existing ones (same key, or same index when the counts match), so their engine references stay.
		internal static object FromToken (JToken j, Type t, object old) {
			if (j == null || j.Type == JTokenType.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (Leaf(t))
				return j.ToObject(t);
			if (Dict(t)) {
				Type[] g = t.GetGenericArguments();
				IDictionary was = old as IDictionary, d = (IDictionary)Activator.CreateInstance(t);
				foreach (JToken p in j) {
					object k = FromToken(p[0], g[0], null);
					d[k] = FromToken(p[1], g[1], was != null && was.Contains(k) ? was[k] : null);
				}
				return d;
			}
			Type e = Element(t);
			if (e != null) {
				IList before = old as IList;
				JArray a = (JArray)j;
				IList l = t.IsArray ? Array.CreateInstance(e, a.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < a.Count; i++) {
					object x = FromToken(a[i], e, before != null && before.Count == a.Count ? before[i] : null);
					if (t.IsArray)
						l[i] = x;
					else
						l.Add(x);
				}
				return l;
			}
			object r = old ?? Activator.CreateInstance(t);
			foreach (FieldInfo f in Fields(t)) {
				JToken v = ((JObject)j)[f.Name];
				if (v != null)
					f.SetValue(r, FromToken(v, f.FieldType, f.GetValue(r)));
			}
			return r;
		}

		static void Walk (Transform t, string prefix, Dictionary<string, int> names, List<KeyValuePair<string, GameObject>> list) {
			int n;
			names.TryGetValue(t.name, out n);
			names[t.name] = n + 1;
			string path = prefix + t.name + (n > 0 ? "#" + n : "");
			list.Add(new KeyValuePair<string, GameObject>(path, t.gameObject));
			Dictionary<string, int> children = new Dictionary<string, int>();
			foreach (Transform c in t)
				Walk(c, path + "/", children, list);
		}

		static List<KeyValuePair<string, GameObject>> Paths () {
			List<KeyValuePair<string, GameObject>> list = new List<KeyValuePair<string, GameObject>>();
			Dictionary<string, int> roots = new Dictionary<string, int>();
			foreach (GameObject go in Engine.Objects())
				if (go.transform.parent == null)
					Walk(go.transform, "", roots, list);
			return list;
		}

		// The game's behaviours on the object, keyed by type name ("#n" for the n-th of a type).
		static List<KeyValuePair<string, MonoBehaviour>> Behaviours (GameObject go, Type[] skip) {
			List<KeyValuePair<string, MonoBehaviour>> list = new List<KeyValuePair<string, MonoBehaviour>>();
			Dictionary<string, int> types = new Dictionary<string, int>();
			foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) {
				Type t = m == null ? null : m.GetType();
				if (t == null || !Game(t) || Array.IndexOf(skip, t) >= 0)
					continue;
				int n;
				types.TryGetValue(t.FullName, out n);
				types[t.FullName] = n + 1;
				list.Add(new KeyValuePair<string, MonoBehaviour>(t.FullName + (n > 0 ? "#" + n : ""), m));
			}
			return list;
		}

		// The state of every live object; behaviours of the skipped types are left out.
		public static string SerializeLevel (params Type[] skip) {
			JObject level = new JObject();
			foreach (KeyValuePair<string, GameObject> p in Paths()) {
				Transform t = p.Value.transform;
				JObject c = new JObject();
				foreach (KeyValuePair<string, MonoBehaviour> m in Behaviours(p.Value, skip))
					c[m.Key] = ToToken(m.Value, m.Value.GetType(), 0);
				level[p.Key] = new JObject(new JProperty("a", p.Value.activeSelf), new JProperty("p", ToToken(t.localPosition, typeof(Vector3), 0)),
					new JProperty("r", ToToken(t.localRotation, typeof(Quaternion), 0)), new JProperty("c", c));
			}
			return level.ToString(Formatting.None);
		}

		// Applies a SerializeLevel string to the objects found at the same paths (fields, local position and rotation),
		// then sends them OnDeserialized; behaviours of the skipped types are left as they are.
		public static void LoadLevelState (string data, params Type[] skip) {
			JObject level = JObject.Parse(data);
			List<GameObject> restored = new List<GameObject>();
			foreach (KeyValuePair<string, GameObject> p in Paths()) {
				JObject o = level[p.Key] as JObject;
				if (o == null)
					continue;
				Transform t = p.Value.transform;
				t.localPosition = (Vector3)FromToken(o["p"], typeof(Vector3), null);
				t.localRotation = (Quaternion)FromToken(o["r"], typeof(Quaternion), null);
				// A saved behaviour that the object no longer has (one added at run time) is added again.
				foreach (JProperty saved in ((JObject)o["c"]).Properties()) {
					Type type = null;
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
						if (type == null)
							type = a.GetType(saved.Name);
					if (type != null && Game(type) && p.Value.GetComponent(type) == null)
						p.Value.AddComponent(type);
				}
				foreach (KeyValuePair<string, MonoBehaviour> m in Behaviours(p.Value, skip)) {
					JToken s = o["c"][m.Key];
					if (s != null)
						FromToken(s, m.Value.GetType(), m.Value);
				}
				restored.Add(p.Value);
			}
			foreach (GameObject go in restored)
				if (go != null)
					go.SendMessage("OnDeserialized", SendMessageOptions.DontRequireReceiver);
		}

		// Sets each object found at a saved path active or inactive as it was saved.
		public static void LoadActiveStates (string data) {
			JObject level = JObject.Parse(data);
			List<KeyValuePair<GameObject, bool>> flags = new List<KeyValuePair<GameObject, bool>>();
			foreach (KeyValuePair<string, GameObject> p in Paths())
				if (level[p.Key] is JObject o)
					flags.Add(new KeyValuePair<GameObject, bool>(p.Value, (bool)o["a"]));
			foreach (KeyValuePair<GameObject, bool> f in flags)
				if (f.Key != null && f.Key.activeSelf != f.Value)
					f.Key.SetActive(f.Value);
		}
	}
}
