// Stands in for UnityEngine.Collision: what OnCollisionEnter receives, the other collider's side.
namespace UnityEngine
{
	public class Collision
	{
		internal Collider other;

		internal Collision(Collider other) { this.other = other; }

		public Transform transform { get { return other ? other.transform : null; } }
	}
}
