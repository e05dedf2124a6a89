/*
 * Turns a copy of a live character into a physics corpse. createDeadBody clones the character and
 * strips the clone's animation, movement, weapon, hit and HP components. It then moves the clone
 * to the dead-object layer and, unless the source is on the Machine layer, calls addRagdoll.
 * addRagdoll walks the transforms under the clone and equips eleven named Biped bones. Each bone
 * gets a box collider and a dynamic body from AddBoxCollider and AddRigidbody, and every bone
 * except the pelvis also gets an AddCharacterJoint to a parent bone found by GetTF. The resulting
 * rigidbodies are handed to the ModelDead component added to the clone.
 */
using UnityEngine;

[System.Serializable]
public class ModelRagdoll : MonoBehaviour
{
	/// <summary>
	/// Holds the layer index returned by NameToLayer, not a bit mask; the implicit int conversions
	/// make assigning it to a GameObject's layer select that layer.
	/// </summary>
	[System.NonSerialized]
	public static LayerMask ragdollLayer = LayerMask.NameToLayer ("DeadObject");

	/// <summary>
	/// Returns a new instance; the source go is only instantiated and read for its layer, and every
	/// removal below targets the clone.
	/// </summary>
	public static GameObject createDeadBody(GameObject go)
	{
		int			i;
		GameObject	nObj		= Instantiate (go) as GameObject;
		Animator	nAnimator	= nObj.GetComponent<Animator> ();
		// Object.Destroy defers the actual removal to the end of the frame, so components
		// destroyed in this method still exist while the rest of it runs.
		if (nAnimator)
			Destroy (nAnimator);

		CharacterController nCC		= nObj.GetComponent<CharacterController> ();
		Destroy (nCC);

		ModelDead			nDead	= nObj.AddComponent<ModelDead> ();

		ModelBodyAnimator	bodyAnim		= nObj.GetComponent<ModelBodyAnimator> ();

		// The weapon objects come from the body animator and are destroyed one by one, so the
		// corpse carries none of them.
		GameObject []	weaponGO	= bodyAnim.getWeaponGO ();
		for (i=0; i<weaponGO.Length; i++)
			Destroy (weaponGO[i]);
		
		if (bodyAnim.headObj)
			Destroy (bodyAnim.headObj.collider);

		Destroy (bodyAnim.hitCollider);

		if (bodyAnim.npcCollider)
			Destroy (bodyAnim.npcCollider.gameObject);

		// The head renderer is read before bodyAnim is destroyed a few steps later, so ModelDead
		// keeps a reference to it.
		if (bodyAnim.headObj)
		    nDead.headRender = bodyAnim.headObj.renderer;

		Destroy (bodyAnim);

		ModelAnimator nAnimData = nObj.GetComponent<ModelAnimator> ();
		if (nAnimData)
			Destroy (nAnimData);

		ModelHP nHp = nObj.GetComponent<ModelHP> ();
		Destroy (nHp);

		// Only the root's layer is set here; addRagdoll sets the layer of each bone it equips, and
		// other children keep their own layer.
		nObj.layer = ragdollLayer;
// Machineの3バージョンは破壊されるのでラグドール不要
		if(go.layer != LayerMask.NameToLayer ("Machine")){
			// The untyped array from addRagdoll is copied into a typed Rigidbody array in the same
			// bone order.
			UnityScript.Lang.Array arr = addRagdoll (nObj);
			nDead.ragdollRigidbody = new Rigidbody[arr.length];
			for (i = 0; i < arr.length; i++)
			{
				nDead.ragdollRigidbody[i] = arr[i] as Rigidbody;
			}
		}

		return nObj;
	}
	
	/// <summary>
	/// Returns the bodies in the order GetComponentsInChildren lists the bones; transforms with any
	/// other name are left untouched, so a rig without these names yields an empty list.
	/// </summary>
	public static UnityScript.Lang.Array addRagdoll(GameObject go)
	{
		UnityScript.Lang.Array	rigidbodyList = new UnityScript.Lang.Array();
		// Each joint looks up its parent bone in this same array and reads that parent's Rigidbody
		// at the moment the joint is made, so a parent listed after its child would leave the
		// child's connected body null.
		Transform[] 	tfs 		= go.GetComponentsInChildren<Transform> ();

		BoxCollider		nBoxCol;
		CharacterJoint	nJoint;
		Rigidbody		nRigidbody;

		for (int lp = 0; lp < tfs.Length; lp++) {
			Transform tf = tfs [lp];
			
			// The pelvis is the root of the chain and gets no joint. Its mass is 1.25 × 2.5 =
			// 3.125, the same as Spine1; thighs and calves get 0.75 × 2.5 = 1.875, and head and
			// arms get 0.75 × 1.5 = 1.125, for a total of 19.375 when all eleven bones are found.
			if (tf.name == "Bip001 Pelvis") {
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.10f, 0.00f, 0.00f), new Vector3 (0.10f, 0.22f, 0.35f));
				nRigidbody 	= AddRigidbody (tf.gameObject, 1.250f * 2.500f);
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if (tf.name == "Bip001 L Thigh") {
				// The joint is added before the rigidbody: CharacterJoint requires a Rigidbody, so
				// Unity adds one with the joint, and AddRigidbody then finds it and only sets its
				// mass. Each limit array reads as limit, bounciness, spring and damper, so the hip
				// twists from -20 to 70 degrees, swings up to 30 on swing1 and is locked on
				// swing2.
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 Pelvis", tfs), Vector3.zero, new Vector3 (0, 0, 1), new Vector3 (0, 1, 0),
				                            new float[] { -20, 0, 0, 0 },
											new float[] { 70, 0, 0, 0 },
											new float[] { 30, 0, 0, 0 },
											new float[] {  0,  0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 2.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.08f, 0.00f, 0.00f), new Vector3 (0.15f, 0.20f, 0.20f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if (tf.name == "Bip001 L Calf") {
				// The knee bends one way only: low twist -80, with high twist and both swings at
				// 0.
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 L Thigh", tfs), Vector3.zero, new Vector3 (0, 0, 1), new Vector3 (0, 1, 0),
				                            new float[] { -80, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 2.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.15f, 0.00f, 0.00f), new Vector3 (0.10f, 0.20f, 0.20f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if (tf.name == "Bip001 R Thigh") {
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 Pelvis", tfs), Vector3.zero, new Vector3 (0, 0, 1), new Vector3 (0, 1, 0),
				                            new float[] { -20, 0, 0, 0 },
				                            new float[] {  70, 0, 0, 0 },
				                            new float[] {  30, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 2.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.08f, 0.00f, 0.00f), new Vector3 (0.15f, 0.20f, 0.20f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if (tf.name == "Bip001 R Calf") {
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 R Thigh", tfs), Vector3.zero, new Vector3 (0, 0, 1), new Vector3 (0, 1, 0),
				                            new float[] { -80, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 2.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.15f, 0.00f, 0.00f), new Vector3 (0.10f, 0.20f, 0.20f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if (tf.name == "Bip001 Spine1") {
				// Spine1 is also the parent for the head and both upper arms, so it must come
				// before them in tfs for their joints to connect.
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 Pelvis", tfs), Vector3.zero, new Vector3 (0, 0, -1), new Vector3 (0, 1, 0),
				                            new float[] { -20, 0, 0, 0 },
				                            new float[] {  20, 0, 0, 0 },
				                            new float[] {  10, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 1.250f * 2.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.10f, 0.00f, 0.00f), new Vector3 (0.16f, 0.25f, 0.40f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if (tf.name == "Bip001 Head") {
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 Spine1", tfs), Vector3.zero, new Vector3 (0, 0, -1), new Vector3 (0, 1, 0),
				                            new float[] { -40, 0, 0, 0 },
				                            new float[] {  25, 0, 0, 0 },
				                            new float[] {  25, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 1.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.25f, 0.02f, 0.00f), new Vector3 (0.50f, 0.40f, 0.40f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if (tf.name == "Bip001 L UpperArm") {
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 Spine1", tfs), Vector3.zero, new Vector3 (0, 0, 1), new Vector3 (0, -1, 0),
				                            new float[] { -70, 0, 0, 0 },
				                            new float[] {  10, 0, 0, 0 },
				                            new float[] {  50, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 1.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.15f, 0.00f, 0.00f), new Vector3 (0.15f, 0.15f, 0.15f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if(tf.name == "Bip001 L Forearm") {
				// The elbow twists about the bone's -Y axis and allows only low twist down to -90
				// degrees.
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 L UpperArm", tfs), Vector3.zero, new Vector3 (0, -1, 0), new Vector3 (0, 0, 1),
				                            new float[] { -90, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 1.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.18f, 0.00f, 0.00f), new Vector3 (0.20f, 0.15f, 0.15f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if (tf.name == "Bip001 R UpperArm") {
				// Mirrors the left upper arm with the main axis negated, (0,0,-1) instead of
				// (0,0,1); the right forearm likewise negates its swing axis.
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 Spine1", tfs), Vector3.zero, new Vector3 (0, 0, -1), new Vector3 (0, -1, 0),
				                            new float[] { -70, 0, 0, 0 },
				                            new float[] {  10, 0, 0, 0 },
				                            new float[] {  50, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 1.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.15f, 0.00f, 0.00f), new Vector3 (0.15f, 0.15f, 0.15f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			} else if(tf.name == "Bip001 R Forearm") {
				nJoint = AddCharacterJoint (tf.gameObject, GetTF ("Bip001 R UpperArm", tfs), Vector3.zero, new Vector3 (0, -1, 0), new Vector3 (0, 0, -1),
				                            new float[] { -90, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 },
				                            new float[] {   0, 0, 0, 0 });
				
				nRigidbody = AddRigidbody (tf.gameObject, 0.750f * 1.500f);
				nBoxCol = AddBoxCollider (tf.gameObject, new Vector3 (-0.18f, 0.00f, 0.00f), new Vector3 (0.20f, 0.15f, 0.15f));
				rigidbodyList.Add(nRigidbody);
				tf.gameObject.layer = ragdollLayer;
			}
		}
		return rigidbodyList;
	}

	/// <summary>
	/// Reuses a BoxCollider already on the object, so repeated calls leave a single collider with
	/// the latest center and size; either way the collider ends up enabled.
	/// </summary>
	public static BoxCollider AddBoxCollider(GameObject _go, Vector3 _center, Vector3 _size)
	{
		BoxCollider		nBox		= _go.GetComponent<BoxCollider>();
		if (nBox != null)
		{
			nBox.center		= _center;
			nBox.size		= _size;
			nBox.enabled	= true;
		}
		else
		{
			nBox			= _go.AddComponent<BoxCollider>();
			nBox.center		= _center;
			nBox.size		= _size;
			nBox.enabled	= true;
		}
		
		return nBox;
	}
	
	/// <summary>
	/// Reuses an existing Rigidbody, which is how the body Unity added along with a CharacterJoint
	/// gets its mass; the body is always left dynamic and under gravity.
	/// </summary>
	public static Rigidbody AddRigidbody(GameObject _go, float _mass)
	{
		Rigidbody	nRigidbody	= _go.GetComponent <Rigidbody>();
		if(nRigidbody != null)
		{
			nRigidbody.mass = _mass;
			nRigidbody.useGravity = true;
			nRigidbody.isKinematic = false;
		}		
		else
		{
			nRigidbody				= _go.AddComponent<Rigidbody>();
			nRigidbody.mass			= _mass;
			nRigidbody.useGravity	= true;		
			nRigidbody.isKinematic	= false;
		}
		return nRigidbody;
	}
	
	/// <summary>
	/// Each limit array must hold at least four values, read as limit, bounciness, spring and
	/// damper. An existing joint on the object is overwritten rather than a second one being added.
	/// </summary>
	public static CharacterJoint AddCharacterJoint(GameObject _go, Transform _connectedBody, Vector3 _anchor, Vector3 _axis, Vector3 _swingAxis, float[] _lowTwistLimit, float[] _highTwistLimit, float[] _swing1Limit, float[] _swing2Limit)
	{
		CharacterJoint		nJoint		= _go.GetComponent<CharacterJoint>();
		// SoftJointLimit is a struct, so each assignment to the joint copies it, and the same
		// local can be refilled for the next limit.
		SoftJointLimit	nSLimit = new SoftJointLimit();
		if(nJoint != null)
		{
			// _connectedBody must not be null, but its Rigidbody may be, which leaves the joint
			// attached to the world.
			nJoint.connectedBody	= _connectedBody.rigidbody;
			nJoint.anchor			= _anchor;
			nJoint.axis				= _axis;
			nJoint.swingAxis		= _swingAxis;
			
			nSLimit.limit			= _lowTwistLimit[0];
			nSLimit.bounciness		= _lowTwistLimit[1];
			nSLimit.spring			= _lowTwistLimit[2];
			nSLimit.damper			= _lowTwistLimit[3];
			nJoint.lowTwistLimit	= nSLimit;
			
			nSLimit.limit			= _highTwistLimit[0];
			nSLimit.bounciness		= _highTwistLimit[1];
			nSLimit.spring			= _highTwistLimit[2];
			nSLimit.damper			= _highTwistLimit[3];
			nJoint.highTwistLimit	= nSLimit;
			
			nSLimit.limit			= _swing1Limit[0];
			nSLimit.bounciness		= _swing1Limit[1];
			nSLimit.spring			= _swing1Limit[2];
			nSLimit.damper			= _swing1Limit[3];
			nJoint.swing1Limit		= nSLimit;
			
			nSLimit.limit			= _swing2Limit[0];
			nSLimit.bounciness		= _swing2Limit[1];
			nSLimit.spring			= _swing2Limit[2];
			nSLimit.damper			= _swing2Limit[3];
			nJoint.swing2Limit		= nSLimit;
		}
		else
		{
			nJoint					= _go.AddComponent<CharacterJoint>();
			nJoint.connectedBody	= _connectedBody.rigidbody;
			nJoint.anchor			= _anchor;
			nJoint.axis				= _axis;
			nJoint.swingAxis		= _swingAxis;
			
			nSLimit.limit			= _lowTwistLimit[0];
			nSLimit.bounciness		= _lowTwistLimit[1];
			nSLimit.spring			= _lowTwistLimit[2];
			nSLimit.damper			= _lowTwistLimit[3];
			nJoint.lowTwistLimit	= nSLimit;
			
			nSLimit.limit			= _highTwistLimit[0];
			nSLimit.bounciness		= _highTwistLimit[1];
			nSLimit.spring			= _highTwistLimit[2];
			nSLimit.damper			= _highTwistLimit[3];
			nJoint.highTwistLimit	= nSLimit;
			
			nSLimit.limit			= _swing1Limit[0];
			nSLimit.bounciness		= _swing1Limit[1];
			nSLimit.spring			= _swing1Limit[2];
			nSLimit.damper			= _swing1Limit[3];
			nJoint.swing1Limit		= nSLimit;
			
			nSLimit.limit			= _swing2Limit[0];
			nSLimit.bounciness		= _swing2Limit[1];
			nSLimit.spring			= _swing2Limit[2];
			nSLimit.damper			= _swing2Limit[3];
			nJoint.swing2Limit		= nSLimit;
		}		
		return nJoint;
	}
	/// <summary>
	/// Linear search that returns the first transform with exactly this name, or null if none
	/// matches; callers pass the result straight to AddCharacterJoint, so the named bone must
	/// exist.
	/// </summary>
	public static Transform GetTF(string _name, Transform[] _tfs)
	{
		Transform nTransform = null;
		
		for (int lp = 0; lp < _tfs.Length; lp++)
		{
			Transform tf = _tfs[lp];
			if (tf.name == _name)
			{
				nTransform = tf;
				break;
			}
		}
		return nTransform;
	}
}
