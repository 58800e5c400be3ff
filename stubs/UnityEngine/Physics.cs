// Stands in for the Unity engine (UnityEngine): colliders (boxes and spheres in world space), Rigidbody, raycasts, triggers, mouse-over, NavMeshAgent and NavMesh.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct RaycastHit {
	public Vector3 point, normal;
	public float distance;
	public Collider collider;
}

// Boxes ignore rotation: their world box is axis-aligned around the transformed center, sized by lossyScale.
public abstract class Collider : Component {
	public bool enabled = true, isTrigger;
	public abstract Bounds bounds { get; }
	internal abstract bool Cast (Vector3 o, Vector3 d, out float dist, out Vector3 normal);
}

public class BoxCollider : Collider {
	public Vector3 center, size = Vector3.one;
	public override Bounds bounds {
		get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))); }
	}
	internal override bool Cast (Vector3 o, Vector3 d, out float dist, out Vector3 normal) {
		Bounds b = bounds;
		Vector3 mn = b.min, mx = b.max;
		float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
		int axis = -1;
		dist = 0f;
		normal = Vector3.zero;
		for (int i = 0; i < 3; i++) {
			if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
			float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
			if (t1 > t2) { float k = t1; t1 = t2; t2 = k; }
			if (t1 > tin) { tin = t1; axis = i; }
			if (t2 < tout) tout = t2;
		}
		if (tin > tout || tin < 0f || axis < 0) return false;
		dist = tin;
		Vector3 n = Vector3.zero;
		n[axis] = d[axis] > 0f ? -1f : 1f;
		normal = n;
		return true;
	}
}

public class SphereCollider : Collider {
	public Vector3 center;
	public float radius;
	internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
	public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * 2f * WorldRadius); } }
	internal override bool Cast (Vector3 o, Vector3 d, out float dist, out Vector3 normal) {
		Vector3 c = transform.TransformPoint(center), m = o - c;
		float r = WorldRadius, b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - r * r, disc = b * b - q;
		dist = 0f;
		normal = Vector3.zero;
		if (q < 0f || disc < 0f || b > 0f) return false;
		dist = -b - Mathf.Sqrt(disc);
		normal = (o + d * dist - c).normalized;
		return true;
	}
}

public sealed class Rigidbody : Component {
	public Vector3 velocity;
}

public sealed class Physics {
	public const int DefaultRaycastLayers = ~4;
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	static GameObject mouseOver;

	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
		hitInfo = new RaycastHit();
		Vector3 d = direction.normalized;
		if (d == Vector3.zero) return false;
		bool any = false;
		foreach (Collider c in Colliders()) {
			if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
			float t;
			Vector3 n;
			if (c.Cast(origin, d, out t, out n) && t <= distance && (!any || t < hitInfo.distance)) {
				any = true;
				hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
			}
		}
		return any;
	}
	public static bool Linecast (Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) {
		RaycastHit h;
		return Linecast(start, end, out h, layerMask);
	}
	public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) {
		return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
	}

	// Where a ray straight down from the point first meets a solid collider (not a trigger, none of skip's) within distance.
	internal static bool Down (Vector3 from, float distance, GameObject skip, out Vector3 point) {
		Vector3 down = new Vector3(0f, -1f, 0f), n;
		float nearest = distance, t;
		bool any = false;
		foreach (Collider c in Colliders()) {
			if (c.isTrigger || Owned(c.transform, skip)) continue;
			if (c.Cast(from, down, out t, out n) && t <= nearest) { nearest = t; any = true; }
		}
		point = any ? from + down * nearest : from;
		return any;
	}
	static bool Owned (Transform t, GameObject owner) {
		for (; owner != null && t != null; t = t._parent) if (t.gameObject == owner) return true;
		return false;
	}

	static List<Collider> Colliders () {
		List<Collider> l = new List<Collider>();
		foreach (GameObject go in Engine.objects)
			if (!go.destroyed && go.activeInHierarchy)
				foreach (Component c in go.components) if (c is Collider k && k.enabled && !k.destroyed) l.Add(k);
		return l;
	}

	internal static void Reset () { touching.Clear(); mouseOver = null; }

	// The physics part of a frame: bodies and agents move, then trigger enter/exit.
	internal static void Step (float dt) {
		foreach (GameObject go in Engine.objects.ToArray())
			if (!go.destroyed && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray()) {
					if (c is Rigidbody r) go.transform.position += r.velocity * dt;
					else if (c is NavMeshAgent a && a.enabled) a.Walk(dt);
				}
		List<Collider> all = Colliders();
		Bounds[] bounds = all.ConvertAll(c => c.bounds).ToArray();
		HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < all.Count; i++) {
			if (!all[i].isTrigger) continue;
			for (int j = 0; j < all.Count; j++) {
				if (j == i || (j < i && all[j].isTrigger) || !bounds[i].Intersects(bounds[j])) continue;
				Collider a = all[Math.Min(i, j)], b = all[Math.Max(i, j)];
				if ((object)a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
			}
		}
		foreach ((Collider a, Collider b) in new List<(Collider, Collider)>(touching))
			if (!now.Contains((a, b))) { touching.Remove((a, b)); Pair(a, b, "OnTriggerExit"); }
		foreach ((Collider a, Collider b) in now)
			if (touching.Add((a, b))) Pair(a, b, "OnTriggerEnter");
	}
	static void Pair (Collider a, Collider b, string msg) {
		if (!a.destroyed) Engine.Send(a.gameObject, msg, b, true);
		if (!b.destroyed) Engine.Send(b.gameObject, msg, a, true);
	}
	// Called once their bounds meet: two boxes then touch, a sphere is tested against the other's shape.
	static bool Overlap (Collider a, Collider b) {
		SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
		if (sa != null && sb != null) {
			float r = sa.WorldRadius + sb.WorldRadius;
			return (sa.bounds.center - sb.bounds.center).sqrMagnitude <= r * r;
		}
		if (sa != null || sb != null) {
			SphereCollider s = sa ?? sb;
			Bounds box = (sa != null ? b : a).bounds;
			Vector3 c = s.bounds.center, p = Vector3.Max(box.min, Vector3.Min(box.max, c));
			return (p - c).sqrMagnitude <= s.WorldRadius * s.WorldRadius;
		}
		return true;
	}

	// The main camera's centre ray: OnMouseOver every frame to the object hit, OnMouseExit when it stops being hit.
	internal static void MouseOver () {
		Camera cam = Camera.main;
		GameObject hit = null;
		RaycastHit h;
		if (cam != null && Raycast(cam.transform.position, cam.transform.forward, out h, cam.farClipPlane)) hit = h.collider.gameObject;
		if (mouseOver != null && mouseOver != hit) Engine.Send(mouseOver, "OnMouseExit", null, false);
		if (hit != null && hit != mouseOver) Engine.Send(hit, "OnMouseEnter", null, false);
		mouseOver = hit;
		if (hit != null) Engine.Send(hit, "OnMouseOver", null, false);
	}
}

public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

public sealed class NavMeshPath {
	public NavMeshPathStatus status = NavMeshPathStatus.PathComplete;
	public Vector3[] corners = new Vector3[0];
}

public struct NavMeshHit {
	public Vector3 position;
}

// The walkable surface is the top of the solid colliders (triggers are not walked on).
public sealed class NavMesh {
	// The surface under the point: where a ray straight down from it first meets a solid collider within maxDistance;
	// false where none does (hit then holds the point itself).
	public static bool SamplePosition (Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask) {
		Vector3 p;
		bool found = Physics.Down(sourcePosition, maxDistance, null, out p);
		hit = new NavMeshHit { position = p };
		return found;
	}
}

// Walks over the surface straight toward its destination's place on the plane, at its speed, stopping within stoppingDistance.
// Each step keeps its height above the surface under it; it steps up at most half a metre, and not where no surface is.
public sealed class NavMeshAgent : Behaviour {
	const float climb = 0.5f;
	public float speed;
	internal float stoppingDistance;
	public Vector3 velocity;
	Vector3 dest;
	bool hasDestination, stopped;
	NavMeshPath _path = new NavMeshPath();

	public Vector3 destination { get { return dest; } set { SetDestination(value); } }
	public bool SetDestination (Vector3 target) {
		dest = target;
		hasDestination = true;
		stopped = false;
		_path = new NavMeshPath { corners = new[] { transform.position, target } };
		return true;
	}
	public NavMeshPath path { get { return _path; } set { _path = value; } }
	public void Stop () { stopped = true; velocity = Vector3.zero; }

	internal void Walk (float dt) {
		velocity = Vector3.zero;
		if (!hasDestination || stopped) return;
		Vector3 at = transform.position, d = dest - at, under, ahead;
		d.y = 0f;
		float left = d.magnitude - stoppingDistance;
		if (left <= 1e-4f) return;
		Vector3 dir = d / d.magnitude, to = at + dir * Mathf.Min(speed * dt, left);
		if (!Physics.Down(at + Vector3.up * climb, Mathf.Infinity, gameObject, out under)) return;
		if (!Physics.Down(new Vector3(to.x, under.y + climb, to.z), Mathf.Infinity, gameObject, out ahead)) return;
		to.y += ahead.y - under.y;
		velocity = (to - at) / dt;
		transform.position = to;
		transform.rotation = Quaternion.LookRotation(dir);
	}
}
}
