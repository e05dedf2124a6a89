/*
 * Walks a hostage from the end of its waypoint path. When it stops being targeted it waves at the
 * target and then walks on, and finishing the path triggers the base runaway cleanup.
 */
using System;
using UnityEngine;

/// <summary>
/// 人質AI
/// </summary>
[System.Serializable]
public class AI_HOSTAGE : AI_HOSTAGE_BASE
{
	/// <summary>
	/// Without an initializer this is 0, so the speed is read from temp_data[0].
	/// </summary>
	public static int ITEM_ID_FORWARD_SPEED;//前進速度
    private bool isTurning = false;
    private int turningFrame = 0;
	
	//初期化
	public override void Start ()
	{
		base.Start();
	}
	
	public override void stop_Attack()
	{
		// base.stop_Attack sets isLeaving only after this check, so the wave plays only on the
		// first call.
		if(!isLeaving) {
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WAVE));
			ai_status = STATUS_THANKS;
		}
		base.stop_Attack();
	}

	public override void do_INIT () {
		aiAnimation.setMoveAction(AIAnimation_Hostage.ANIMATION_WALK);//移動開始時のアニメーションに切り替え
		
		curWayPoint = FindEnd(enemyWayPointID);
		setWaypoint(false);
		
		ai_status = STATUS_FORWARD;
	}

	public override void do_FORWARD (){
		if(doMove(temp_data[ITEM_ID_FORWARD_SPEED])) {
			ai_status = STATUS_RUNAWAY;//逃亡する
		}
	}
	
	public override void do_THANKS (){
		RotateTowards(target.position);//Playerの方を向く
		// Walking starts again only once the wave animation is over.
		if(!aiAnimation.isPlaying()) {
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WALK));
			ai_status = STATUS_FORWARD;
		}
	}

}
