// Part of the stand-in for the Unity engine: box colliders, ray casts and trigger events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// An object waiting for its destruction at the end of the frame is out of the physics already.
		internal bool Live
		{
			get
			{
				if (!enabled || m_Destroyed || m_Doomed || !gameObject.m_InScene) return false;
				for (Transform t = transform; t != null; t = t.parent) if (t.gameObject.m_Doomed) return false;
				return true;
			}
		}
		// The world box: centre, three unit axes and the half sizes along them.
		internal virtual void WorldBox(out Vector3 centre, Vector3[] axes, out Vector3 half) { throw new NotSupportedException(); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void WorldBox(out Vector3 centre, Vector3[] axes, out Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			Quaternion r = transform.rotation;
			centre = transform.TransformPoint(center);
			axes[0] = r * Vector3.right;
			axes[1] = r * Vector3.up;
			axes[2] = r * Vector3.forward;
			half = new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<long> s_Touching = new HashSet<long>();
		static Dictionary<Collider, long> s_Ids = new Dictionary<Collider, long>();

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers); }

		// The nearest collider that the ray enters: one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			direction = Vector3.Normalize(direction);
			float best = distance;
			bool found = false;
			Vector3[] axes = new Vector3[3];
			foreach (Component c in Engine.s_Components)
			{
				Collider col = c as Collider;
				// Layer 2 (Ignore Raycast) is never hit: the rays' own thin boxes are on it.
				if (col == null || !col.Live || col.gameObject.layer == 2 || (layerMask & (1 << col.gameObject.layer)) == 0) continue;
				Vector3 centre, half;
				col.WorldBox(out centre, axes, out half);
				float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
				bool miss = false;
				Vector3 d = centre - origin;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float e = Vector3.Dot(axes[i], d), f = Vector3.Dot(axes[i], direction);
					if (Math.Abs(f) < 1e-9f) { if (Math.Abs(e) > half[i]) miss = true; continue; }
					float t1 = (e - half[i]) / f, t2 = (e + half[i]) / f;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > tEnter) tEnter = t1;
					if (t2 < tExit) tExit = t2;
					if (tEnter > tExit) miss = true;
				}
				if (miss || tEnter < 0 || tEnter > best) continue;
				best = tEnter;
				found = true;
				hit.collider = col;
				hit.distance = tEnter;
				hit.point = origin + direction * tEnter;
			}
			return found;
		}

		// Each pair of live colliders, one of them a trigger, that starts to overlap gets OnTriggerEnter on both sides.
		internal static void Step()
		{
			List<Collider> cols = new List<Collider>();
			foreach (Component c in Engine.s_Components)
				if (c is Collider && ((Collider)c).Live) cols.Add((Collider)c);
			int n = cols.Count;
			Vector3[] centres = new Vector3[n], halves = new Vector3[n];
			Vector3[][] axes = new Vector3[n][];
			for (int i = 0; i < n; i++)
			{
				axes[i] = new Vector3[3];
				cols[i].WorldBox(out centres[i], axes[i], out halves[i]);
			}
			HashSet<long> touching = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
					if (cols[i].gameObject == cols[j].gameObject) continue;
					float ri = halves[i].magnitude, rj = halves[j].magnitude;
					if (Vector3.Distance(centres[i], centres[j]) > ri + rj) continue;
					if (!Overlap(centres[i], axes[i], halves[i], centres[j], axes[j], halves[j])) continue;
					long key = Id(cols[i]) * 1000003L + Id(cols[j]);
					touching.Add(key);
					if (!s_Touching.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(cols[i], cols[j]));
				}
			s_Touching = touching;
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				Notify(pair.Key, pair.Value);
				Notify(pair.Value, pair.Key);
			}
		}

		static long Id(Collider c)
		{
			long id;
			if (!s_Ids.TryGetValue(c, out id)) s_Ids[c] = id = s_Ids.Count + 1;
			return id;
		}

		static void Notify(Collider self, Collider other)
		{
			if (!self.Live || !other.Live) return;
			foreach (Component c in self.gameObject.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_Destroyed) Engine.Send(b, "OnTriggerEnter", other);
			}
		}

		// Separating axis test of two oriented boxes; boxes that touch or graze (by less than 0.00075: a thin ray along
		// a diagonal grazes the corners of the squares beside it by its half width, 0.0005) do not overlap; a ray that
		// LightSignal stops 0.001 inside the box it hit overlaps that box.
		static bool Overlap(Vector3 ca, Vector3[] a, Vector3 ha, Vector3 cb, Vector3[] b, Vector3 hb)
		{
			List<Vector3> tests = new List<Vector3>(15);
			tests.AddRange(a);
			tests.AddRange(b);
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
				{
					Vector3 x = Vector3.Cross(a[i], b[j]);
					if (x.sqrMagnitude > 1e-8f) tests.Add(Vector3.Normalize(x));
				}
			Vector3 d = cb - ca;
			foreach (Vector3 axis in tests)
			{
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++)
				{
					ra += ha[i] * Math.Abs(Vector3.Dot(a[i], axis));
					rb += hb[i] * Math.Abs(Vector3.Dot(b[i], axis));
				}
				if (Math.Abs(Vector3.Dot(d, axis)) >= ra + rb - 7.5e-4f) return false;
			}
			return true;
		}
	}
}
