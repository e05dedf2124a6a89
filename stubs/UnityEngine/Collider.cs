// Stands in for UnityEngine.Collider: the base of the collision shapes.
namespace UnityEngine
{
	public class Collider : Component
	{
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
	}
}
