/*
 * Deactivates the GameObject it is attached to whenever CloseMySelfTF is invoked.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour 
{
	public void  CloseMySelfTF ()
	{
		gameObject.SetActive(false);
	}
}
