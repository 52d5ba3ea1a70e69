// Stand-in for the engine's physics (UnityEngine), kept plain: colliders as world axis-aligned boxes,
// trigger messages, a character controller that lands and is held back, and a raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		internal virtual void Box(Vector3 at, out Vector3 min, out Vector3 max) { min = max = at; }
		internal void Box(out Vector3 min, out Vector3 max) { Box(transform.position, out min, out max); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Rotated boxes are reduced to their world axis-aligned bounds, so they overlap more than
		/// in Unity, which tests the oriented box.
		/// </summary>
		internal override void Box(Vector3 at, out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Quaternion r = transform.rotation;
			Vector3 s = transform.lossyScale;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
				Vector3 p = at + r * Vector3.Scale(s, corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded { get; private set; }

		/// <summary>
		/// A box around the controller instead of Unity's capsule; its center offset and skin width
		/// are ignored.
		/// </summary>
		internal override void Box(Vector3 at, out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3(radius * Math.Abs(s.x), height * 0.5f * Math.Abs(s.y), radius * Math.Abs(s.z));
			min = at - half;
			max = at + half;
		}

		// Moves down onto what it lands on, or up onto one it was put into below its middle, then along
		// x and z unless something solid is in the way.
		public void Move(Vector3 motion)
		{
			const float skin = 0.01f;
			List<Collider> hits = new List<Collider>();
			List<Collider> solids = Physics.Solids(this);
			Vector3 pos = transform.position, min, max, smin, smax;
			isGrounded = false;
			Box(pos, out min, out max);
			if (motion.y <= 0)
			{
				Collider ground = null;
				float top = min.y + motion.y;
				foreach (Collider s in solids)
				{
					s.Box(out smin, out smax);
					if (smax.x <= min.x || smin.x >= max.x || smax.z <= min.z || smin.z >= max.z) continue;
					if (smax.y <= pos.y && smax.y >= top) { top = smax.y; ground = s; }
				}
				if (ground != null) { isGrounded = true; hits.Add(ground); motion.y = top - min.y; }
			}
			pos.y += motion.y;
			for (int axis = 0; axis < 2; axis++)
			{
				Vector3 next = pos + (axis == 0 ? new Vector3(motion.x, 0, 0) : new Vector3(0, 0, motion.z));
				Box(next, out min, out max);
				Collider block = null;
				foreach (Collider s in solids)
				{
					s.Box(out smin, out smax);
					if (smax.x > min.x && smin.x < max.x && smax.z > min.z && smin.z < max.z && smax.y > min.y + skin && smin.y < max.y) { block = s; break; }
				}
				if (block == null) pos = next;
				else if (!hits.Contains(block)) hits.Add(block);
			}
			transform.position = pos;
			foreach (Collider h in hits)
				Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = h });
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		internal static HashSet<long> touching = new HashSet<long>();

		internal static List<Collider> All()
		{
			List<Collider> list = new List<Collider>();
			foreach (Component c in Engine.components) if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
			return list;
		}
		internal static List<Collider> Solids(Collider self)
		{
			List<Collider> list = All();
			list.RemoveAll(c => c.isTrigger || c == self);
			return list;
		}

		// Every overlapping pair with a trigger gets OnTriggerEnter on its first frame, then OnTriggerStay.
		internal static void TriggerPass()
		{
			List<Collider> all = All();
			int n = all.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			for (int i = 0; i < n; i++) all[i].Box(out min[i], out max[i]);
			int[] order = new int[n];
			for (int i = 0; i < n; i++) order[i] = i;
			Array.Sort(order, (a, b) => min[a].z.CompareTo(min[b].z));
			HashSet<long> now = new HashSet<long>();
			for (int oi = 0; oi < n; oi++)
			{
				int i = order[oi];
				for (int oj = oi + 1; oj < n && min[order[oj]].z < max[i].z; oj++)
				{
					int j = order[oj];
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
					if (min[j].x >= max[i].x || max[j].x <= min[i].x || min[j].y >= max[i].y || max[j].y <= min[i].y || max[j].z <= min[i].z) continue;
					if (!a.Live || !b.Live) continue;
					long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
					now.Add(key);
					string msg = touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
					Engine.Send(a.gameObject, msg, b);
					if (b.Live && a.Live) Engine.Send(b.gameObject, msg, a);
				}
			}
			touching = now;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in All())
			{
				Vector3 min, max;
				c.Box(out min, out max);
				float t0 = 0, t1 = best;
				if (!Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1) || !Slab(origin.z, d.z, min.z, max.z, ref t0, ref t1)) continue;
				if (t0 <= 0) continue;
				best = t0;
				hitInfo = new RaycastHit { collider = c, point = origin + d * t0 };
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			if (a > b) { float t = a; a = b; b = t; }
			t0 = Math.Max(t0, a);
			t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
	}
}
