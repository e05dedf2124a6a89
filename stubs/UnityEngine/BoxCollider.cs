// Stands in for UnityEngine.BoxCollider: a box in the object's local space (position, rotation and
// scale of the transform all apply).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		Vector3 Min { get { return center - size * 0.5f; } }
		Vector3 Max { get { return center + size * 0.5f; } }

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Transform tr = transform;
			Vector3 o = tr.InverseTransformPoint(ray.origin);
			Vector3 d = tr.InverseTransformPoint(ray.origin + ray.direction) - o;
			float t; Vector3 n;
			if (!RayBox(o, d, Min, Max, maxDistance, out t, out n)) return false;
			hit.point = ray.GetPoint(t);
			hit.normal = tr.TransformDirection(n).normalized;
			hit.distance = t;
			hit.collider = this;
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Transform tr = transform;
			return tr.TransformPoint(Clamp(tr.InverseTransformPoint(p), Min, Max));
		}

		internal override Bounds WorldBounds()
		{
			Transform tr = transform;
			Vector3 a = Min, b = Max, lo = tr.TransformPoint(a), hi = lo;
			for (int i = 1; i < 8; i++)
			{
				Vector3 c = tr.TransformPoint(new Vector3((i & 1) != 0 ? b.x : a.x, (i & 2) != 0 ? b.y : a.y, (i & 4) != 0 ? b.z : a.z));
				lo = new Vector3(Mathf.Min(lo.x, c.x), Mathf.Min(lo.y, c.y), Mathf.Min(lo.z, c.z));
				hi = new Vector3(Mathf.Max(hi.x, c.x), Mathf.Max(hi.y, c.y), Mathf.Max(hi.z, c.z));
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}
}
