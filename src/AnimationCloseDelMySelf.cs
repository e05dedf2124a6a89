/*
 * Destroys its own GameObject once the animation has stopped and at least waitTimeToDestroy
 * real-time seconds have passed since Awake.
 */
using UnityEngine;

[System.Serializable]
public class AnimationCloseDelMySelf : MonoBehaviour {
	
	public float waitTimeToDestroy = 1;
	public float timecnt;
	
	public virtual void Awake () {
		timecnt = Time.realtimeSinceStartup + waitTimeToDestroy;
	}
	
	public virtual void Update () {
		if( !animation.isPlaying ) {
			if( timecnt <= Time.realtimeSinceStartup  ) {
				Destroy(this.gameObject);
			}
		}		
	}
}
