// Stands in for UnityEngine.CharacterController: a collider that moves its transform and stops
// against other solid colliders. Its upright capsule is taken as the box around it, and contacts are
// resolved box against box.
using System;

namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float height = 2f;
		public float radius = 0.5f;

		float fallSpeed;
		internal bool isGrounded;

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z)), h = Math.Max(height * Math.Abs(s.y), 2f * r);
			return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(2f * r, h, 2f * r));
		}

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Bounds b = WorldBounds();
			float t; Vector3 n;
			if (!RayBox(ray.origin, ray.direction, b.min, b.max, maxDistance, out t, out n)) return false;
			hit.point = ray.GetPoint(t);
			hit.normal = n;
			hit.distance = t;
			hit.collider = this;
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Bounds b = WorldBounds();
			return Clamp(p, b.min, b.max);
		}

		// Moves along y, then x, then z; on each axis it stops at the face of a solid collider that it
		// entered on that axis (one it already stood in does not hold it).
		public CollisionFlags Move(Vector3 motion)
		{
			Transform tr = transform;
			CollisionFlags flags = CollisionFlags.None;
			if (!Live) { tr.position = tr.position + motion; return flags; }
			System.Collections.Generic.List<Collider> solids = Physics.Solids();
			foreach (int i in new int[] { 1, 0, 2 })
			{
				float m = Get(motion, i);
				if (m == 0f) continue;
				Vector3 step = Vector3.zero;
				Set(ref step, i, m);
				tr.position = tr.position + step;
				foreach (Collider c in solids)
				{
					Vector3 push;
					if (c == this || !Physics.MayTouch(this, c)) continue;
					Bounds a = WorldBounds(), b = c.WorldBounds();
					if (!Physics.Penetration(a, b, out push)) continue;
					float fix = m > 0f ? Get(b.min, i) - Get(a.max, i) : Get(b.max, i) - Get(a.min, i);
					if (fix * m >= 0f || Math.Abs(fix) > Math.Abs(m) + 1e-4f) continue;
					step = Vector3.zero;
					Set(ref step, i, fix);
					tr.position = tr.position + step;
					flags |= i != 1 ? CollisionFlags.Sides : (m < 0f ? CollisionFlags.Below : CollisionFlags.Above);
				}
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}

		// speed is per second; y is ignored and gravity builds up while not grounded.
		public bool SimpleMove(Vector3 speed)
		{
			float dt = Time.deltaTime;
			fallSpeed = isGrounded ? Physics.gravity.y * dt : fallSpeed + Physics.gravity.y * dt;
			Move(new Vector3(speed.x * dt, fallSpeed * dt, speed.z * dt));
			return isGrounded;
		}
	}
}
