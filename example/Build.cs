// The host's scene-building helpers: they stand in for the Unity editor's scenes (objects made in code).
using UnityEngine;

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
}
