// Stands in for UnityEngine.Rigidbody: a body moved by forces and gravity.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
	}
}
