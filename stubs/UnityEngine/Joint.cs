// Stands in for UnityEngine.Joint, CharacterJoint and SoftJointLimit: the values are held; bodies
// joined by them move on their own.
namespace UnityEngine
{
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 axis = Vector3.right;
	}

	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis = Vector3.up;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
	}

	public struct SoftJointLimit
	{
		public float limit, bounciness, spring, damper;
	}
}
