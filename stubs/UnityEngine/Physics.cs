// Stand-in for the Unity engine (not Unity's code, written from the scripts' calls):
// 3D colliders with trigger detection, Physics.Raycast, BoxCollider2D and Physics2D.OverlapPoint.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	// An upright capsule (world y) as in Unity; Move moves the transform (no collision response).
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 p)
		{
			Transform t = transform;
			Vector3 l = t.InverseTransformPoint(new Vector3(p.x, p.y, t.position.z));
			return Math.Abs(l.x - offset.x) <= size.x / 2 && Math.Abs(l.y - offset.y) <= size.y / 2;
		}
	}

	public static class Physics2D
	{
		// The enabled BoxCollider2D of an active object containing the point; of several, the one
		// with the lowest z (nearest the camera), as Unity documents; on a tie the later-created one.
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			float bestZ = float.PositiveInfinity;
			foreach (GameObject g in Engine.objects)
			{
				if (!g.wasLive) continue;
				foreach (Component c in g.components)
				{
					// Only BoxCollider2D is tested here, while Unity's OverlapPoint checks every
					// kind of 2D collider.
					if (c is BoxCollider2D b && b.enabled && !b.destroyed && b.Contains(point))
					{
						float z = g.m_transform.position.z;
						if (z <= bestZ) { best = b; bestZ = z; }
					}
				}
			}
			return best;
		}
	}

	public static class Physics
	{
		static HashSet<long> s_touching = new HashSet<long>();
		internal static void Reset() => s_touching.Clear();

		public static bool Raycast(Ray ray, float distance)
		{
			Vector3 a = ray.origin, b = ray.origin + ray.direction * distance;
			foreach (Collider c in LiveColliders())
				if (new Shape(c).HitsSegment(a, b)) return true;
			return false;
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject g in Engine.objects)
				if (g.wasLive)
					foreach (Component c in g.components)
						if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
			return list;
		}

		// One physics step: OnTriggerEnter(other) on both objects of each pair that overlaps now and
		// did not at the last step, at least one of the two a trigger.
		internal static void StepTriggers()
		{
			// Pairs fire here without any Rigidbody, while Unity sends trigger messages only when
			// one of the two has one. OnTriggerStay and OnTriggerExit are never sent, though Unity
			// sends both.
			List<Shape> shapes = LiveColliders().Select(c => new Shape(c)).OrderBy(s => s.c.z - s.bound).ToList();
			HashSet<long> now = new HashSet<long>();
			List<(Collider, Collider)> enters = new List<(Collider, Collider)>();
			for (int i = 0; i < shapes.Count; i++)
			{
				Shape a = shapes[i];
				for (int j = i + 1; j < shapes.Count && shapes[j].c.z - shapes[j].bound <= a.c.z + a.bound; j++)
				{
					Shape b = shapes[j];
					if (a.col.m_go == b.col.m_go || !(a.col.isTrigger || b.col.isTrigger)) continue;
					if ((a.c - b.c).magnitude > a.bound + b.bound || !a.Overlaps(b)) continue;
					long key = ((long)Math.Min(a.col.id, b.col.id) << 32) | (uint)Math.Max(a.col.id, b.col.id);
					now.Add(key);
					if (!s_touching.Contains(key)) enters.Add((a.col, b.col));
				}
			}
			s_touching = now;
			foreach (var (a, b) in enters)
			{
				Engine.SendMessage(a.m_go, "OnTriggerEnter", b, true);
				Engine.SendMessage(b.m_go, "OnTriggerEnter", a, true);
			}
		}

		// A collider in world space: a capsule p0-p1 of radius r (a sphere when p0 == p1) or a box.
		struct Shape
		{
			public Collider col;
			public bool box;
			public Vector3 c, p0, p1, ax, ay, az, half;
			public float r, bound;

			public Shape(Collider col)
			{
				this = default;
				this.col = col;
				Transform t = col.transform;
				Vector3 s = t.lossyScale;
				s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				switch (col)
				{
					case SphereCollider sc:
						c = p0 = p1 = t.TransformPoint(sc.center);
						bound = r = sc.radius * Math.Max(s.x, Math.Max(s.y, s.z));
						break;
					case CharacterController cc:
						c = t.TransformPoint(cc.center);
						r = cc.radius * Math.Max(s.x, s.z);
						float h = Math.Max(cc.height * s.y, 2 * r) / 2;
						p0 = c - Vector3.up * (h - r);
						p1 = c + Vector3.up * (h - r);
						bound = h;
						break;
					case BoxCollider bc:
						box = true;
						c = t.TransformPoint(bc.center);
						Quaternion q = t.rotation;
						ax = q * Vector3.right; ay = q * Vector3.up; az = q * Vector3.forward;
						half = Vector3.Scale(bc.size, s) / 2;
						half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
						bound = half.magnitude;
						break;
				}
			}

			Vector3 Local(Vector3 p) { Vector3 d = p - c; return new Vector3(Vector3.Dot(d, ax), Vector3.Dot(d, ay), Vector3.Dot(d, az)); }

			float BoxDistance(Vector3 p)
			{
				Vector3 l = Local(p);
				return new Vector3(Math.Max(Math.Abs(l.x) - half.x, 0), Math.Max(Math.Abs(l.y) - half.y, 0), Math.Max(Math.Abs(l.z) - half.z, 0)).magnitude;
			}

			public bool Overlaps(Shape o)
			{
				if (!box && !o.box) return SegmentDistance(p0, p1, o.p0, o.p1) <= r + o.r;
				if (box && o.box) return BoxesOverlap(this, o);
				Shape bx = box ? this : o, cap = box ? o : this;
				// the distance from a point moving along the segment to the box is convex: ternary search
				float lo = 0, hi = 1;
				for (int i = 0; i < 40; i++)
				{
					float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
					if (bx.BoxDistance(Lerp(cap.p0, cap.p1, m1)) < bx.BoxDistance(Lerp(cap.p0, cap.p1, m2))) hi = m2; else lo = m1;
				}
				return bx.BoxDistance(Lerp(cap.p0, cap.p1, (lo + hi) / 2)) <= cap.r;
			}

			public bool HitsSegment(Vector3 a, Vector3 b)
			{
				if (!box) return SegmentDistance(a, b, p0, p1) <= r;
				Vector3 o = Local(a), d = Local(b) - o;
				float tmin = 0, tmax = 1;
				for (int i = 0; i < 3; i++)
				{
					float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? half.x : i == 1 ? half.y : half.z;
					if (Math.Abs(di) < 1e-9f) { if (Math.Abs(oi) > hi) return false; continue; }
					float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
					if (t1 > t2) (t1, t2) = (t2, t1);
					tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
					if (tmin > tmax) return false;
				}
				return true;
			}

			static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

			static bool BoxesOverlap(Shape a, Shape b)
			{
				Vector3[] A = { a.ax, a.ay, a.az }, B = { b.ax, b.ay, b.az };
				List<Vector3> axes = new List<Vector3>(A.Concat(B));
				foreach (Vector3 u in A) foreach (Vector3 v in B) { Vector3 x = Vector3.Cross(u, v); if (x.sqrMagnitude > 1e-8f) axes.Add(x.normalized); }
				Vector3 t = b.c - a.c;
				foreach (Vector3 l in axes)
				{
					float ra = a.half.x * Math.Abs(Vector3.Dot(a.ax, l)) + a.half.y * Math.Abs(Vector3.Dot(a.ay, l)) + a.half.z * Math.Abs(Vector3.Dot(a.az, l));
					float rb = b.half.x * Math.Abs(Vector3.Dot(b.ax, l)) + b.half.y * Math.Abs(Vector3.Dot(b.ay, l)) + b.half.z * Math.Abs(Vector3.Dot(b.az, l));
					if (Math.Abs(Vector3.Dot(t, l)) > ra + rb) return false;
				}
				return true;
			}

			// Closest distance between segments p1-q1 and p2-q2 (Ericson, Real-Time Collision Detection 5.1.9).
			static float SegmentDistance(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
			{
				Vector3 d1 = q1 - p1, d2 = q2 - p2, rr = p1 - p2;
				float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, rr), s, t;
				const float eps = 1e-9f;
				if (a <= eps && e <= eps) return rr.magnitude;
				if (a <= eps) { s = 0; t = Mathf.Clamp01(f / e); }
				else
				{
					float cc = Vector3.Dot(d1, rr);
					if (e <= eps) { t = 0; s = Mathf.Clamp01(-cc / a); }
					else
					{
						float bb = Vector3.Dot(d1, d2), denom = a * e - bb * bb;
						s = denom != 0 ? Mathf.Clamp01((bb * f - cc * e) / denom) : 0;
						t = (bb * s + f) / e;
						if (t < 0) { t = 0; s = Mathf.Clamp01(-cc / a); }
						else if (t > 1) { t = 1; s = Mathf.Clamp01((bb - cc) / a); }
					}
				}
				return ((p1 + d1 * s) - (p2 + d2 * t)).magnitude;
			}
		}
	}
}
