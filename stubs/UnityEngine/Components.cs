// Stands in for the Unity engine (UnityEngine): Animation and its states and clips, AudioSource and AudioClip, Renderer, MeshFilter, Mesh, Camera, Light.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

// Once: the state stops at its end; ClampForever: it stays on its last frame.
public enum WrapMode { Once, Loop, ClampForever }
public enum AudioRolloffMode { Logarithmic, Linear }

public class AnimationClip : Object {
	public float length;
	public WrapMode wrapMode;
}

[Serializable]
public class AnimationState {
	public string name;
	public AnimationClip clip;
	public int layer;
	public float weight, speed = 1f, time;
	public bool enabled;
	public WrapMode wrapMode;
	internal float target, fadeRate;
	internal bool fading, stopAtZero;
	internal List<Transform> mixing = new List<Transform>();

	public float length { get { return clip != null ? clip.length : 0f; } }
	public float normalizedTime {
		get { return length > 0f ? time / length : 0f; }
		set { time = value * length; }
	}
	/// <summary>
	/// The recursive argument is ignored and the transform is only recorded; in Unity a mixing
	/// transform limits the state to that transform and, when recursive, to its children.
	/// </summary>
	public void AddMixingTransform (Transform mix, bool recursive = true) { mixing.Add(mix); }

	internal void Stop () { enabled = false; time = 0f; fading = false; }
	internal void FadeTo (float to, float fade, bool stop) {
		if (fade <= 0f) { weight = to; fading = false; if (stop && to <= 0f) Stop(); return; }
		target = to;
		fadeRate = Mathf.Abs(to - weight) / fade;
		fading = true;
		stopAtZero = stop;
	}
}

public sealed class Animation : Behaviour, IEnumerable {
	internal List<AnimationState> states = new List<AnimationState>();
	public AnimationClip clip;

	public AnimationState this[string name] {
		get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
	}
	public IEnumerator GetEnumerator () { return states.ToArray().GetEnumerator(); }

	// Also how the host gives an object its clips.
	public void AddClip (AnimationClip clip, string newName) {
		AnimationState s = this[newName];
		if (s == null) states.Add(s = new AnimationState { name = newName });
		s.clip = clip;
		s.wrapMode = clip.wrapMode;
	}

	public bool isPlaying { get { foreach (AnimationState s in states) if (s.enabled) return true; return false; } }
	public bool IsPlaying (string name) { AnimationState s = this[name]; return s != null && s.enabled; }

	public bool Play () { return clip != null && Play(clip.name); }
	public bool Play (string animation) {
		AnimationState s = Prepare(animation, 0f);
		if (s == null) return false;
		s.weight = 1f;
		s.fading = false;
		return true;
	}
	public void CrossFade (string animation, float fadeLength = 0.3f) {
		AnimationState s = this[animation];
		if (s == null) return;
		if (!s.enabled) s.weight = 0f;
		Prepare(animation, fadeLength);
		s.FadeTo(1f, fadeLength, false);
	}
	public void Blend (string animation, float targetWeight = 1f, float fadeLength = 0.3f) {
		AnimationState s = this[animation];
		if (s == null) return;
		if (!s.enabled) { s.enabled = true; s.weight = 0f; }
		s.FadeTo(targetWeight, fadeLength, false);
	}
	// Enables the state (its time kept) and stops or fades out the others of its layer.
	AnimationState Prepare (string animation, float fade) {
		AnimationState s = this[animation];
		if (s == null) { Debug.LogWarning("No animation state named '" + animation + "' on " + name + ", nothing played."); return null; }
		foreach (AnimationState o in states)
			if (o != s && o.enabled && o.layer == s.layer) {
				if (fade > 0f) o.FadeTo(0f, fade, true);
				else o.Stop();
			}
		s.enabled = true;
		return s;
	}
	public void Stop () { foreach (AnimationState s in states) s.Stop(); }

	internal void Advance (float dt) {
		foreach (AnimationState s in states) {
			if (s.fading) {
				s.weight = Mathf.MoveTowards(s.weight, s.target, s.fadeRate * dt);
				if (s.weight == s.target) { s.fading = false; if (s.stopAtZero && s.target <= 0f) { s.Stop(); continue; } }
			}
			if (!s.enabled) continue;
			s.time += dt * s.speed;
			if (s.wrapMode == WrapMode.Loop) continue;
			bool end = s.speed >= 0f ? s.time >= s.length : s.time <= 0f;
			if (!end) continue;
			if (s.wrapMode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0f, s.length);
			else s.Stop();
		}
	}
}

public class AudioClip : Object {
	/// <summary>
	/// Here length is a settable field that starts at one second; in Unity it is read-only and
	/// comes from the clip's audio data.
	/// </summary>
	public float length = 1f;
}

public sealed class AudioSource : Behaviour {
	public AudioClip clip;
	float _volume = 1f;
	public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
	public float pitch = 1f, dopplerLevel, minDistance, maxDistance, panLevel, spread, pan, time;
	public int priority;
	public bool loop, bypassEffects;
	public AudioRolloffMode rolloffMode;
	[NonSerialized] bool playing;

	public bool isPlaying { get { return playing && clip != null; } }
	public void Play () { if (clip != null) { playing = true; time = 0f; } }
	public void Stop () { playing = false; time = 0f; }

	// Scene-built and instantiated sources start playing when they wake enabled on an active object.
	internal void PlayOnAwake () { if (enabled && gameObject.activeInHierarchy) Play(); }
	internal void Advance (float dt) {
		if (!isPlaying) return;
		time += dt * Mathf.Abs(pitch);
		if (time < clip.length) return;
		if (loop && clip.length > 0f) time %= clip.length;
		else Stop();
	}
}

public class Mesh : Object { }

public class MeshFilter : Component {
	public Mesh mesh;
}

public class Renderer : Component {
	public bool enabled = true;
	Material[] shared = new Material[0];
	[NonSerialized] HashSet<Material> own = new HashSet<Material>();

	public Material sharedMaterial {
		get { return shared.Length > 0 ? shared[0] : null; }
		set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
	}
	public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); } }
	// A renderer's own copy, made on first use as Unity does.
	public Material material {
		get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
		set { sharedMaterial = value; }
	}
	public Material[] materials {
		get {
			for (int i = 0; i < shared.Length; i++)
				if (shared[i] != null && !own.Contains(shared[i])) {
					Material m = new Material(shared[i]);
					m.name = shared[i].name + " (Instance)";
					own.Add(m);
					shared[i] = m;
				}
			return (Material[])shared.Clone();
		}
		set { sharedMaterials = value; }
	}
	/// <summary>
	/// A box at the transform's position sized by its lossy scale; Unity gives the world-space box
	/// around the rendered mesh instead.
	/// </summary>
	public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	/// <summary>
	/// True only when the bounds centre lies inside the main camera's view; Unity reports whether
	/// any camera, scene view included, renders the object.
	/// </summary>
	public bool isVisible {
		get {
			Camera cam = Camera.main;
			if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
			Transform ct = cam.transform;
			Vector3 d = bounds.center - ct.position;
			float z = Vector3.Dot(d, ct.forward);
			if (z <= cam.nearClipPlane || z > cam.farClipPlane) return false;
			Vector3 l = Quaternion.Inverse(ct.rotation) * d;
			float t = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
			return Mathf.Abs(l.y) <= z * t && Mathf.Abs(l.x) <= z * t * cam.aspect;
		}
	}
}

public class MeshRenderer : Renderer { }

public sealed class Camera : Behaviour {
	/// <summary>
	/// These start at zero here, unlike Unity, whose new camera has a 60-degree field of view and
	/// clip planes at 0.3 and 1000, so a camera left unset here makes isVisible false for
	/// everything.
	/// </summary>
	public float fieldOfView, nearClipPlane, farClipPlane;
	public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
	public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

	// The enabled camera on an active object tagged "MainCamera".
	public static Camera main {
		get {
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
			return null;
		}
	}
}

public sealed class Light : Behaviour {
	public Color color = Color.white;
	public float intensity = 1f;
}
}
