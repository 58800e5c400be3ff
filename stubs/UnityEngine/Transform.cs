// Stands in for the Unity engine (UnityEngine): Transform (local values composed through the parents).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component, IEnumerable {
	[NonSerialized] internal Transform _parent;
	[NonSerialized] internal List<Transform> children = new List<Transform>();
	internal Vector3 lp;
	internal Quaternion lr = Quaternion.identity;
	internal Vector3 ls = Vector3.one;

	public Transform parent {
		get { return _parent; }
		set {
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			List<KeyValuePair<GameObject, bool>> before = Engine.Snapshot(gameObject);
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
			position = p;
			rotation = r;
			Vector3 ps = value == null ? Vector3.one : value.lossyScale;
			ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			Engine.ActivationChanged(before);
		}
	}
	static float Div (float a, float b) { return b == 0f ? a : a / b; }

	public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
	public int childCount { get { return children.Count; } }
	/// <summary>
	/// An index out of range throws the list's ArgumentOutOfRangeException in this stub; Unity
	/// throws a UnityException saying the transform child is out of bounds.
	/// </summary>
	public Transform GetChild (int index) { return children[index]; }
	public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }

	public Transform Find (string name) {
		Transform t = this;
		foreach (string part in name.Split('/')) {
			Transform next = null;
			foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
			if (next == null) return null;
			t = next;
		}
		return t;
	}

	public Vector3 localPosition { get { return lp; } set { lp = value; } }
	public Quaternion localRotation { get { return lr; } set { lr = value; } }
	public Vector3 localScale { get { return ls; } set { ls = value; } }

	public Vector3 position {
		get { return _parent == null ? lp : _parent.TransformPoint(lp); }
		set { lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
	}
	public Quaternion rotation {
		get { return _parent == null ? lr : _parent.rotation * lr; }
		set { lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
	}
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 lossyScale { get { return _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls); } }

	public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

	public Vector3 TransformPoint (Vector3 p) {
		Vector3 v = lp + lr * Vector3.Scale(ls, p);
		return _parent == null ? v : _parent.TransformPoint(v);
	}
	public Vector3 InverseTransformPoint (Vector3 p) {
		if (_parent != null) p = _parent.InverseTransformPoint(p);
		Vector3 v = Quaternion.Inverse(lr) * (p - lp);
		return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
	}
	public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

	public void LookAt (Transform target) { LookAt(target.position, Vector3.up); }
	public void LookAt (Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
	public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
		Vector3 d = worldPosition - position;
		if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
	}
	// Along the object's own axes.
	public void Translate (Vector3 t) {
		position += TransformDirection(t);
	}
}
}
