// Stands in for UnityEngine.Physics: queries over the live colliders of the loaded scenes, and the
// fixed step that moves rigidbodies and reports contacts and trigger overlaps. Pairs are tested box
// against box (each shape's world bounds); rays and spheres test the shapes themselves. Raycasts hit
// triggers too, as the engine did by default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			ignored.Clear(); contacts.Clear(); triggers.Clear();
		}

		public static void IgnoreCollision(Collider a, Collider b)
		{
			if (!a || !b) return;
			ignored.Add((a, b));
			ignored.Add((b, a));
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = o as Collider;
				if (c && c.Live) list.Add(c);
			}
			return list;
		}

		internal static List<Collider> Solids()
		{
			return Colliders().FindAll(c => !c.isTrigger);
		}

		// Parts of one object tree do not collide with each other, nor pairs set apart by IgnoreCollision.
		internal static bool MayTouch(Collider a, Collider b)
		{
			return a.transform.root != b.transform.root && !ignored.Contains((a, b));
		}

		// The smallest move of box a out of box b, when they overlap.
		internal static bool Penetration(Bounds a, Bounds b, out Vector3 push)
		{
			push = Vector3.zero;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = Math.Min(Collider.Get(a.max, i), Collider.Get(b.max, i)) - Math.Max(Collider.Get(a.min, i), Collider.Get(b.min, i));
				if (o <= 0f) return false;
				if (o < best)
				{
					best = o;
					push = Vector3.zero;
					Collider.Set(ref push, i, Collider.Get(a.center, i) < Collider.Get(b.center, i) ? -o : o);
				}
			}
			return true;
		}

		static bool InMask(Collider c, int mask) { return ((1 << c.gameObject.layer) & mask) != 0; }

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				RaycastHit h;
				if (InMask(c, layerMask) && c.Raycast(ray, distance, out h)) hits.Add(h);
			}
			return hits.ToArray();
		}

		static bool Nearest(Ray ray, float distance, int layerMask, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			bool found = false;
			foreach (RaycastHit h in RaycastAll(ray, distance, layerMask))
				if (!found || h.distance < hit.distance) { hit = h; found = true; }
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Nearest(new Ray(origin, direction), distance, DefaultRaycastLayers, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Nearest(new Ray(start, end - start), Vector3.Distance(start, end), DefaultRaycastLayers, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Nearest(new Ray(start, end - start), Vector3.Distance(start, end), layerMask, out hit);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders().FindAll(c => InMask(c, layerMask) && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}

		// One fixed step, called by the engine: bodies move, a dynamic body is pushed out of the solid
		// colliders it entered (losing the speed into them, and some of the rest to friction), and
		// OnCollisionEnter / OnTriggerEnter / OnTriggerExit go to both sides of each new or ended pair.
		// Only pairs with a rigidbody or a CharacterController on one side are looked at.
		internal static void Simulate(float dt)
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
				((Rigidbody)o).Integrate(dt);

			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> nowContacts = new HashSet<(Collider, Collider)>();
			HashSet<(Collider, Collider)> nowTriggers = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				Collider a = all[i];
				Rigidbody rb = a.attachedRigidbody;
				if (!rb && !(a is CharacterController)) continue;
				bool dynamic = rb && !rb.isKinematic && !(a is CharacterController);
				for (int j = 0; j < all.Count; j++)
				{
					Collider b = all[j];
					if (i == j || !MayTouch(a, b)) continue;
					Vector3 push;
					if (!Penetration(a.WorldBounds(), b.WorldBounds(), out push)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						if (!Has(nowTriggers, a, b)) nowTriggers.Add((a, b));
						continue;
					}
					if (!dynamic) continue;
					if (!Has(nowContacts, a, b) && nowContacts.Add((a, b)) && !Has(contacts, a, b))
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision(b));
						b.gameObject.SendMessage("OnCollisionEnter", new Collision(a));
					}
					rb.transform.position = rb.transform.position + push;
					Vector3 n = push.normalized, v = rb.velocity;
					float vn = Vector3.Dot(v, n);
					if (vn < 0f) v = v - n * vn;
					rb.velocity = v * 0.9f;
					rb.angularVelocity = rb.angularVelocity * 0.9f;
				}
			}
			foreach (var p in nowTriggers)
				if (!Has(triggers, p.Item1, p.Item2)) Both(p, "OnTriggerEnter");
			foreach (var p in triggers)
				if (!Has(nowTriggers, p.Item1, p.Item2) && p.Item1 && p.Item2) Both(p, "OnTriggerExit");
			contacts = nowContacts;
			triggers = nowTriggers;
		}

		static bool Has(HashSet<(Collider, Collider)> set, Collider a, Collider b)
		{
			return set.Contains((a, b)) || set.Contains((b, a));
		}

		static void Both((Collider, Collider) p, string message)
		{
			p.Item1.gameObject.SendMessage(message, p.Item2);
			if (p.Item2) p.Item2.gameObject.SendMessage(message, p.Item1);
		}
	}
}
