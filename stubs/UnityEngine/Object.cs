// Stands in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, coroutine yields and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
public enum PrimitiveType { Cube }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class RequireComponent : Attribute {
	public Type type;
	public RequireComponent (Type type) { this.type = type; }
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal string methodName;
	internal bool done;
	internal int lastFrame = -1;
	internal double waitTime = -1;
	internal Coroutine waitCo;
	internal AsyncOperation waitOp;
}

public class Object {
	[NonSerialized] internal bool destroyed;
	[NonSerialized] string _name;
	public virtual string name { get { return _name; } set { _name = value; } }

	public static bool operator == (Object a, Object b) {
		bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
		if (an || bn) return an && bn;
		return ReferenceEquals(a, b);
	}
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public static implicit operator bool (Object o) { return !(o == null); }
	public override bool Equals (object o) { return o == null ? destroyed : o is Object x && this == x; }
	public override int GetHashCode () { return base.GetHashCode(); }
	/// <summary>
	/// Gives the bare name; Unity adds the type in brackets after it.
	/// </summary>
	public override string ToString () { return name; }
	internal Object CloneShallow () { return (Object)MemberwiseClone(); }

	public static void Destroy (Object obj, float t = 0f) {
		if ((object)obj != null) Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
	}
	// The object itself, or a component's object; null for assets.
	static GameObject GameObjectOf (Object o) { return o as GameObject ?? (o as Component)?.gameObject; }

	public static void DontDestroyOnLoad (Object obj) {
		GameObject go = GameObjectOf(obj);
		if (go != null) go.transform.root.gameObject.keep = true;
	}
	public static Object Instantiate (Object original) {
		GameObject go = GameObjectOf(original);
		return go != null ? Instantiate(original, go.transform.position, go.transform.rotation) : Instantiate(original, Vector3.zero, Quaternion.identity);
	}
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		if (original == null) throw new ArgumentException("Instantiate was given no object to copy.");
		GameObject go = GameObjectOf(original);
		if (go != null) return Engine.Clone(go, original, position, rotation);
		Object o = original is Material mt ? new Material(mt) : original.CloneShallow();
		o.name = original.name + "(Clone)";
		return o;
	}
}

public sealed class GameObject : Object {
	[NonSerialized] internal List<Component> components = new List<Component>();
	[NonSerialized] internal bool keep;
	Transform _transform;
	/// <summary>
	/// Any string is taken as a tag here; Unity throws when the tag is not defined.
	/// </summary>
	public string tag = "Untagged";
	public int layer;
	public bool activeSelf { get; internal set; } = true;

	/// <summary>
	/// A GameObject made without a name is called "unnamed" in this stub; Unity calls it "New Game
	/// Object".
	/// </summary>
	public GameObject () : this("unnamed") { }
	public GameObject (string name) {
		this.name = name;
		_transform = new Transform();
		_transform.gameObject = this;
		components.Add(_transform);
		Engine.objects.Add(this);
	}

	public Transform transform { get { return _transform; } }
	public GameObject gameObject { get { return this; } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }

	public bool activeInHierarchy {
		get { return activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
	}

	public void SetActive (bool value) {
		if (activeSelf == value) return;
		List<KeyValuePair<GameObject, bool>> before = Engine.Snapshot(this);
		activeSelf = value;
		Engine.ActivationChanged(before);
	}
	public void SetActiveRecursively (bool state) {
		List<KeyValuePair<GameObject, bool>> before = Engine.Snapshot(this);
		foreach (KeyValuePair<GameObject, bool> p in before) p.Key.activeSelf = state;
		Engine.ActivationChanged(before);
	}

	public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent (Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (r.type != null && !r.type.IsAbstract && GetComponent(r.type) == null) AddComponent(r.type);
		Component c = (Component)Activator.CreateInstance(type, true);
		c.gameObject = this;
		components.Add(c);
		if (c is MonoBehaviour m && activeInHierarchy) Engine.Wake(m);
		return c;
	}

	public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
	public Component GetComponent (Type type) {
		foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
		return null;
	}
	public T[] GetComponents<T> () { List<T> l = new List<T>(); Collect(l, false, false); return l.ToArray(); }
	public T GetComponentInChildren<T> () {
		List<T> l = new List<T>();
		Collect(l, true, false);
		return l.Count > 0 ? l[0] : default(T);
	}
	public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
		List<T> l = new List<T>();
		Collect(l, true, includeInactive);
		return l.ToArray();
	}
	internal void Collect<T> (List<T> l, bool deep, bool inactive) {
		if (deep && !inactive && !activeInHierarchy) return;
		foreach (Component c in components) if (c is T t) l.Add(t);
		if (deep) foreach (Transform ch in _transform.children.ToArray()) ch.gameObject.Collect(l, true, inactive);
	}

	public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
	public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		if (!Engine.Send(this, methodName, value, value != null) && options == SendMessageOptions.RequireReceiver)
			Debug.LogError("Nothing on '" + name + "' receives the message " + methodName + ".");
	}

	public static GameObject Find (string name) {
		string[] parts = name.Trim('/').Split('/');
		foreach (GameObject go in Engine.objects) {
			if (go.destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
			Transform t = go._transform;
			int i = parts.Length - 2;
			for (; i >= 0 && t._parent != null && t._parent.name == parts[i]; i--) t = t._parent;
			if (i < 0 && (!name.StartsWith("/") || t._parent == null)) return go;
		}
		return null;
	}
	public static GameObject CreatePrimitive (PrimitiveType type) {
		GameObject go = new GameObject(type.ToString());
		go.AddComponent<MeshFilter>().mesh = new Mesh();
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		go.AddComponent<BoxCollider>();
		return go;
	}
}

public class Component : Object {
	[NonSerialized] internal GameObject _go;
	public GameObject gameObject { get { return _go; } internal set { _go = value; } }
	public Transform transform { get { return _go.transform; } }
	public override string name { get { return _go.name; } set { _go.name = value; } }
	public string tag { get { return _go.tag; } set { _go.tag = value; } }
	public Renderer renderer { get { return _go.renderer; } }
	public Animation animation { get { return _go.animation; } }
	public Camera camera { get { return _go.camera; } }
	public Rigidbody rigidbody { get { return _go.rigidbody; } }

	public T GetComponent<T> () { return _go.GetComponent<T>(); }
	public T GetComponentInChildren<T> () { return _go.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
}

public class Behaviour : Component {
	[NonSerialized] internal bool _enabled = true;
	public bool enabled {
		get { return _enabled; }
		set {
			if (_enabled == value) return;
			_enabled = value;
			MonoBehaviour m = this as MonoBehaviour;
			if (m != null && m.awoken && !destroyed && _go.activeInHierarchy) Engine.Call(m, value ? "OnEnable" : "OnDisable");
		}
	}
}

public class MonoBehaviour : Behaviour {
	[NonSerialized] internal bool awoken, started;

	public Coroutine StartCoroutine (IEnumerator routine) {
		if (routine == null) return null;
		if (!_go.activeInHierarchy) {
			Debug.LogError("'" + name + "' is inactive, so it starts no coroutine.");
			return null;
		}
		Coroutine c = new Coroutine { owner = this, routine = routine };
		Engine.routines.Add(c);
		Engine.Advance(c);
		return c;
	}
	public Coroutine StartCoroutine (string methodName, object value = null) {
		MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
		IEnumerator r = m == null ? null : Engine.Invoke(this, m, value) as IEnumerator;
		if (r == null) { Debug.LogError("'" + name + "' has no coroutine method " + methodName + "."); return null; }
		Coroutine c = StartCoroutine(r);
		if (c != null) c.methodName = methodName;
		return c;
	}
	public void StopCoroutine (string methodName) {
		foreach (Coroutine c in Engine.routines) if (c.owner == (object)this && c.methodName == methodName) c.done = true;
	}
	public void StopAllCoroutines () {
		foreach (Coroutine c in Engine.routines) if (c.owner == (object)this) c.done = true;
	}
}
}
