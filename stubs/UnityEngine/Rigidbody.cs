// Stands in for UnityEngine.Rigidbody: a body moved by Physics.Simulate. Forces gather until the
// next step, then change the velocity by force / mass * dt (torques likewise the spin, taking the
// mass as the inertia).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;

		Vector3 m_Velocity;
		internal Vector3 angularVelocity, force, torque;
		internal bool sleeping;

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; sleeping = false; }
		}

		public void AddForce(Vector3 f) { force = force + f; sleeping = false; }
		public void AddRelativeForce(Vector3 f) { AddForce(transform.rotation * f); }
		public void AddTorque(float x, float y, float z) { torque = torque + new Vector3(x, y, z); sleeping = false; }
		public void AddRelativeTorque(float x, float y, float z) { Vector3 t = transform.rotation * new Vector3(x, y, z); AddTorque(t.x, t.y, t.z); }

		public void AddForceAtPosition(Vector3 f, Vector3 position)
		{
			AddForce(f);
			Vector3 t = Vector3.Cross(position - transform.position, f);
			AddTorque(t.x, t.y, t.z);
		}

		// Pushes away from the centre (lifted by upwardsModifier below it), full at the centre and
		// falling to nothing at the radius; radius 0 means no falloff.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 pos = transform.position;
			float dist = Vector3.Distance(pos, explosionPosition);
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 dir = pos - (explosionPosition - Vector3.up * upwardsModifier);
			AddForce(dir.normalized * (explosionForce * scale));
		}

		public void Sleep()
		{
			m_Velocity = angularVelocity = force = torque = Vector3.zero;
			sleeping = true;
		}

		// One step: forces, gravity, then the move. Contacts are sorted out by Physics.Simulate.
		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping) { force = torque = Vector3.zero; return; }
			float m = mass > 0f ? mass : 1f;
			m_Velocity = m_Velocity + force * (dt / m);
			if (useGravity) m_Velocity = m_Velocity + Physics.gravity * dt;
			angularVelocity = angularVelocity + torque * (dt / m);
			force = torque = Vector3.zero;
			Transform tr = transform;
			tr.position = tr.position + m_Velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) tr.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * tr.rotation;
		}
	}
}
