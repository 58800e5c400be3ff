// The host's scene-building helpers: they stand in for the Unity editor's scenes (objects made in code).
using UnityEngine;
using System.Collections.Generic;

public static class Build {

	// A new object under parent (or at the root), at a local position.
	public static GameObject Obj (string name, Transform parent, float x, float y, float z) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Obj (string name, Transform parent) {
		return Obj(name, parent, 0f, 0f, 0f);
	}

	// An animation clip of that length added to the object's Animation (added when missing).
	public static AnimationClip Clip (GameObject go, string name, float length, WrapMode mode) {
		Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		clip.wrapMode = mode;
		anim.AddClip(clip, name);
		if (anim.clip == null)
			anim.clip = clip;
		return clip;
	}

	// A main camera's view: the renderers' visibility and the mouse-over ray read it, and the stalker's kill zooms its field of view.
	public static Camera View (Camera cam) {
		cam.fieldOfView = 60f;
		cam.nearClipPlane = 0.3f;
		cam.farClipPlane = 1000f;
		return cam;
	}

	public static AudioClip Sound (string name, float length) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	// A box collider of that size, a trigger or not.
	public static BoxCollider Box (GameObject go, float x, float y, float z, bool trigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	// A menu button at a height in its panel.
	public static UIButtonKeys Button (string name, Transform parent, float y) {
		return Obj(name, parent, 0f, y, 0f).AddComponent<UIButtonKeys>();
	}

	// A menu button whose click sends functionName to target.
	public static UIButtonKeys Button (string name, Transform parent, float y, GameObject target, string functionName) {
		return Message(Button(name, parent, y), target, functionName);
	}

	// The button also sends functionName to target when clicked, after the click receivers it already has.
	public static UIButtonKeys Message (UIButtonKeys b, GameObject target, string functionName) {
		UIButtonMessage m = b.gameObject.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = functionName;
		return b;
	}

	// Up and down arrows move through the buttons in this order.
	public static void Link (params UIButtonKeys[] b) {
		for (int i = 1; i < b.Length; i++) {
			b[i - 1].selectOnDown = b[i];
			b[i].selectOnUp = b[i - 1];
		}
	}

	// A menu panel, faded in as the group of that id.
	public static Transform Panel (List<panelSocket> sockets, Transform parent, string name, int id) {
		GameObject go = Obj(name, parent);
		panelSocket socket = new panelSocket();
		socket.relatedID = id;
		socket.panels.Add(go.AddComponent<UIPanel>());
		sockets.Add(socket);
		return go.transform;
	}

	// A save list: its grid and first button (labels bL and date), which the menu reuses for the first save and copies for the others;
	// a click on one asks for the save named on its bL.
	public static UIButtonKeys SaveList (string name, Transform parent, out UIGrid grid) {
		GameObject go = Obj(name, parent);
		grid = go.AddComponent<UIGrid>();
		grid.cellHeight = 60f;
		go.AddComponent<UICenterOnChild>();
		UIButtonKeys first = Button("state1", go.transform, 0f);
		first.gameObject.AddComponent<UIButton_SaveState>();
		Obj("bL", first.transform).AddComponent<UILabel>();
		Obj("date", first.transform).AddComponent<UILabel>();
		return first;
	}
}
