/*
 * Spins roationObject while Fire keeps being called and passes a shot to ModelWeapon only once the
 * held time exceeds fireRate. A ready sound plays while it winds up, and its pitch falls as
 * runRate grows.
 */
using UnityEngine;

[System.Serializable]
public class ModelWeaponAnimation : ModelWeapon {
	private float 	fireRate = 0.4f;
	public Vector3 	roation;
	public Transform 	roationObject;
	public float 	runRate = 0;
	private bool 	isFire = false;
	private float 	isFireCnt = 0;

	private float saveTime = 0;
	public float soundLingth = 0;
	public float soundLingthCnt = 0;

	//ゲームの処理
	public override bool  Fire (){
		float checkTime = 0;
		// Real time since the previous call accumulates in runRate. Holding about 0.5 s fires, and
		// the 0.8 cap drains in about 0.4 s once the 0.4 s isFireCnt window has lapsed.
		if(saveTime == 0){
			saveTime = Time.realtimeSinceStartup;
			checkTime = Time.deltaTime;
			
		}else{
			checkTime = Time.realtimeSinceStartup - saveTime;
			saveTime = Time.realtimeSinceStartup;
		}
		
		runRate += checkTime;
		isFire = true;
		isFireCnt = 0.4f;
		
		if(runRate > fireRate){
			base.Fire();
			if(runRate > fireRate+fireRate)
				runRate = fireRate+fireRate;
			soundLingth = 0;
			return true;
		}
		return false;
	}

	override public void  Update (){
		base.Update();

		if (!isFire) {
			if (runRate > 0) {
				runRate -= Time.deltaTime + Time.deltaTime;
				if (runRate < 0)
					runRate = 0;
			}
		} else {
			isFireCnt -= Time.deltaTime;
			if (isFireCnt < 0) {
				isFire = false;
				saveTime = 0;
			}
		}

		if(runRate > 0 || isFireCnt > 0){
			soundLingthCnt += Time.deltaTime;
			roationObject.Rotate (roation * (runRate + isFireCnt));
		}
		
		if(runRate < fireRate && runRate > 0 && soundLingthCnt >= soundLingth){
			// runRate 0.3 gives pitch 1.0, and the next ready sound waits for the clip length
			// scaled by that pitch.
			readySpeed = 1.3f - runRate;
			PlayReadySound();
			soundLingth = readyClips[0].length * readySpeed;
			soundLingthCnt = 0;
		}
	}
}
