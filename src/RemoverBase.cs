/*
 * Shared isDead flag plus a HitDead hook that subclasses override; it is empty here.
 */
using UnityEngine;

[System.Serializable]
public class RemoverBase : MonoBehaviour {
	public bool isDead;
	
	public virtual void HitDead(){
		
	}
}
