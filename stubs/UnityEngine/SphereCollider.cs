// Stands in for UnityEngine.SphereCollider: a sphere around a local centre; the radius grows with
// the largest axis of the object's scale.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Vector3 c = WorldCenter, m = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(m, ray.direction), k = m.sqrMagnitude - r * r;
			if (k <= 0f) return false;
			float disc = b * b - k;
			if (b > 0f || disc < 0f) return false;
			float t = -b - MathF.Sqrt(disc);
			if (t > maxDistance) return false;
			hit.point = ray.GetPoint(t);
			hit.normal = (hit.point - c).normalized;
			hit.distance = t;
			hit.collider = this;
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 c = WorldCenter, d = p - c;
			float r = WorldRadius;
			return d.magnitude <= r ? p : c + d.normalized * r;
		}

		internal override Bounds WorldBounds()
		{
			float r = WorldRadius;
			return new Bounds(WorldCenter, new Vector3(2f * r, 2f * r, 2f * r));
		}
	}
}
