using UnityEngine;

/// <summary>
/// Put on a child hit collider (body or head of a carried NPC) so hits count for the object it
/// belongs to.
/// </summary>
[System.Serializable]
public class ColliderSet : MonoBehaviour
{
	public Transform myScriptTF;
	
	public virtual Transform getMainTransform()
	{
		return myScriptTF;
	}
}
