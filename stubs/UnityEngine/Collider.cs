// Stands in for UnityEngine.Collider: the base of the collision shapes. Shapes live in world space,
// worked out from the transform each time they are asked.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The rigidbody on this object or the nearest parent.
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb) return rb;
				}
				return null;
			}
		}

		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

		// Shape tests, overridden by each shape. A ray starting inside a shape does not hit it.
		internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		internal virtual Vector3 ClosestPoint(Vector3 p) { return transform.position; }
		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }

		// Slab test of a ray against an axis-aligned box: the entry distance and face normal.
		internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, float maxT, out float t, out Vector3 n)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			n = Vector3.zero; t = 0f;
			for (int i = 0; i < 3; i++)
			{
				float oi = Get(o, i), di = Get(d, i), lo = Get(min, i), hi = Get(max, i);
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < lo || oi > hi) return false;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di, s = -1f;
				if (t1 > t2) { float k = t1; t1 = t2; t2 = k; s = 1f; }
				if (t1 > tmin) { tmin = t1; n = Vector3.zero; Set(ref n, i, s); }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0f || tmin > maxT) return false;
			t = tmin;
			return true;
		}

		internal static float Get(Vector3 v, int i) { return i == 0 ? v.x : (i == 1 ? v.y : v.z); }
		internal static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }

		internal static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}
	}
}
