/*
 * Drives an escorted VIP through a fixed sequence of states: it walks in, waves for help, follows
 * the camera toward an escape point, thanks the player and then leaves. Start resolves the X
 * positions of the markers from inspector fields or tags and caches the transforms. The do_*
 * handlers step the VIP through INIT, ENTER, HELP, FORWARD, THANKS and WITHDRAW in that order.
 * Update switches between walk and run speeds against bounds measured from the camera, and HIT and
 * AFRAID change that pace when the VIP is struck.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_VIP : AI_HOSTAGE_BASE
{
	public Transform start_point,left_bound,right_bound,escapt_point,exit_point;
	/// <summary>
	/// These values are the fallback X positions, used when no marker transform is found.
	/// </summary>
	float start_point_X = 10,
	      left_bound_X = 5,
		  right_bound_X = -5,
		  escapt_point_X = -50,
		  exit_point_X = -60,
		  Escort_Distance,
		  speed;
	bool isWalking = true,isHitting;
	float hittingTime;
	Transform _transform,_cameraTransform;
	bool isStart;
	
	/// <summary>
	/// These are indices into temp_data; the walk index keeps the default value 0.
	/// </summary>
	new public static int ITEM_ID_FORWARD_SPEED_WALK;//行走跟隨速度
	new public static int ITEM_ID_FORWARD_SPEED_RUN=1;//跑動跟隨速度
	new public static int ITEM_ID_HIT_TIME_RUN=2;//走動受攻擊的跟隨奔跑速度
	new public static int ITEM_ID_HIT_TIME_SCARE=3;//被驚嚇時間
	new public static int ITEM_ID_WITHDRAW_SPEED=4;//退場速度
	
	public override void Awake()
	{
	}

	public override void Start()
	{
		ModelBodyAnimator mba = GetComponent<ModelBodyAnimator>();
        int key = AnimatorData.Hostage;
        mba.SetModelIndex(LevelData.MODELLIST[15][1], LevelData.MODELLIST[15][2], key);
		int[] data = LevelData.getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
		ModelHP modelHP = GetComponent<ModelHP>();
		modelHP.setHP((float)data[2]);
		setProfile(LevelData.getNpcProfileData(27));
		setAIData(0);
		// A marker with neither a tagged object nor an inspector assignment keeps its fallback X.
		if(!start_point)
			start_point = GameObject.FindWithTag("Vip_Start_Point")?.transform;
		if(start_point)
			start_point_X = start_point.position.x;
		if(!left_bound)
			left_bound = GameObject.FindWithTag("Vip_Left_Bound")?.transform;
		if(left_bound)
			left_bound_X = left_bound.position.x;
		if(!right_bound)
			right_bound = GameObject.FindWithTag("Vip_Right_Bound")?.transform;
		if(right_bound)
			right_bound_X = right_bound.position.x;
		if(!escapt_point)
			escapt_point = GameObject.FindWithTag("Vip_Escapt_Point")?.transform;
		if(escapt_point)
			escapt_point_X = escapt_point.position.x;
		if(!exit_point)
			exit_point = GameObject.FindWithTag("Vip_Exit_Point")?.transform;
		if(exit_point)
			exit_point_X = exit_point.position.x;
		//Escort_Distance
		Escort_Distance = left_bound_X - escapt_point_X;
		_transform = transform;
		_cameraTransform = Camera.main.transform;
		
		base.Start();
		// A spawn below ground is lifted to y = 1 after base.Start has run.
		if(_transform.position.y < 0)
		{
			Vector3 pos = _transform.position;
			pos.y = 1;
			_transform.position = pos;
		}
	}

	public override void start_Attack()
	{
	}

	public override void stop_Attack()
	{
	}
	
	public override void Update()
	{
		// Until doStart sets isStart, only the INIT state is updated.
		if(ai_status != STATUS_INIT && !isStart)
			return;
		base.Update();
		if(ai_status == STATUS_FORWARD)
		{
			// The two camera-relative thresholds form a band, so the speed does not flip every
			// frame. With the camera at x = 0 and the fallbacks, the VIP runs once x >= 5 and
			// walks once x <= -5. Between those two points it keeps its current speed.
			if(isWalking && _transform.position.x>=_cameraTransform.position.x + left_bound_X)
			{
				isWalking = false;
				speed = temp_data[ITEM_ID_FORWARD_SPEED_RUN];
			}
			else if(!isWalking && _transform.position.x<=_cameraTransform.position.x + right_bound_X)
			{
				isWalking = true;
				speed = temp_data[ITEM_ID_FORWARD_SPEED_WALK];
			}
			
			if(isHitting)
			{
				// After a hit, the VIP keeps running for the hit-run time and then drops back to
				// walking.
				hittingTime += Time.deltaTime;
				if(hittingTime>temp_data[ITEM_ID_HIT_TIME_RUN])
				{
					isHitting = false;
					if(!isWalking)
					{
						isWalking = true;
						speed = temp_data[ITEM_ID_FORWARD_SPEED_WALK];
					}
				}
			}
		}
	}
	
	public override void doStart()
	{
		isStart = true;
	}
	
	public override void do_INIT()
	{
		Vector3 pos = _transform.position;
		pos.x = start_point_X;
		_transform.position = pos;
		// The entry path runs from the start marker to left_bound_X, which is used here as an
		// absolute X and not relative to the camera.
		start_waypointPosition = _transform.position;
		target_waypointPosition = _transform.position;
		target_waypointPosition.x = left_bound_X;
		if (Debug.isDebugBuild) Debug.Log("start_waypointPosition = " + start_waypointPosition + ",target_waypointPosition=" + target_waypointPosition);
		speed = temp_data[ITEM_ID_FORWARD_SPEED_RUN];
		ai_status = STATUS_ENTER;
	}
	
	public override void do_ENTER()
	{
		// The VIP advances to HELP once MoveTowards reports false.
		if(!MoveTowards(start_waypointPosition,target_waypointPosition,speed,true,true,true,true))
		{
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WAVE));
			ai_status = STATUS_HELP;
		}
	}
	
	public override void do_HELP()
	{
		RotateTowards(target.position);
		// The VIP waits for the wave animation to finish before heading for the escape point and
		// starting the game.
		if(!aiAnimation.isPlaying())
		{
			aiAnimation.Play("Walk");
			start_waypointPosition = _transform.position;
			target_waypointPosition = _transform.position;
			target_waypointPosition.x = escapt_point_X;
			ai_status = STATUS_FORWARD;
			speed = temp_data[ITEM_ID_HIT_TIME_RUN];
			isWalking = false;
			targetedStatus = TARGET_AVAILABLE;
			gameControl.updateHostage(true,this);
			gameControl.doGameStart();
		}
	}
	
	public override void do_FORWARD()
	{
		if(!MoveTowards(start_waypointPosition,target_waypointPosition,speed,true,true,true,true))
		{
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WAVE));
			ai_status = STATUS_THANKS;
			gameControl.doVIP_GameStop();
		}
	}
	
	public override void do_HIT()
	{
		// A hit that arrives while an earlier one is still timing is ignored. A walking VIP speeds
		// up to a run, and a VIP that is already running becomes scared.
		if(!isHitting)
		{
			isHitting = true;
			hittingTime = 0;
			if(isWalking)
			{
				isWalking = false;
				speed = temp_data[ITEM_ID_FORWARD_SPEED_RUN];
			}
			else
			{
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_SCARE),true);
				ai_status = STATUS_AFRAID;
			}
		}
	}
	
	public override void do_AFRAID()
	{
		// The timer carries on from the reset in do_HIT. The VIP leaves the scared state after the
		// scare time, or earlier if it crosses either camera threshold.
		hittingTime+=Time.deltaTime;
		if(hittingTime>temp_data[ITEM_ID_HIT_TIME_SCARE])
		{
			stopAFRAID();
		}
		else if(transform.position.x>=_cameraTransform.position.x + left_bound_X)
		{
			stopAFRAID();
			isWalking = false;
			speed = temp_data[ITEM_ID_FORWARD_SPEED_RUN];
		}
		else if(transform.position.x<=_cameraTransform.position.x + right_bound_X)
		{
			stopAFRAID();
			isWalking = true;
			speed = temp_data[ITEM_ID_FORWARD_SPEED_WALK];
		}
	}
	
	public override void stopAFRAID()
	{
		isHitting = false;
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Hostage.ANIMATION_SCARE),false);
		ai_status = STATUS_FORWARD;
	}
	
	public override void do_THANKS()
	{
		RotateTowards(target.position);
		if(!aiAnimation.isPlaying())
		{
			aiAnimation.Play("Walk");
			start_waypointPosition = _transform.position;
			target_waypointPosition = _transform.position;
			target_waypointPosition.x = exit_point_X;
			// The withdraw speed is fixed at 2 here instead of being read from temp_data.
			speed =  2;
			ai_status = STATUS_WITHDRAW;
		}
	}
	
	public override void do_WITHDRAW()
	{
		if(!MoveTowards(start_waypointPosition,target_waypointPosition,speed,true,true,true,true))
		{
			// Reaching the exit reports game over with false, while do_DEAD reports true.
			AI_Base.gameControl.doVIP_GameOver(false);
			ai_status = STATUS_RUNAWAY;
		}
	}
	
	public override void do_DEAD()
	{
		AI_Base.gameControl.doVIP_GameOver(true);
		base.do_DEAD();
	}
	
	public override int getLeftDistance()
	{
		// The result is capped at the escort distance. With the fallbacks, x = 20 gives min(55,
		// 70) = 55, and x = -20 gives 30.
		return Mathf.RoundToInt(Mathf.Min(Escort_Distance,transform.position.x-escapt_point_X));
	}
}
