/*
 * Civilian NPC driven by a per-frame switch on ai_status. A flash does not stun it. The next
 * Update turns the flash into a withdraw toward the next waypoint with the flashed animation.
 * Running away removes it from GameControl and destroys its object.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_CIVILIAN_BASE : AI_Base
{
	[NonSerialized]
	protected static int STATUS_INIT;
	[NonSerialized]
	protected static int STATUS_FORWARD = 1;
	[NonSerialized]
	protected static int STATUS_ACTION = 2;
	[NonSerialized]
	protected static int STATUS_WITHDRAW = 3;
	[NonSerialized]
	protected static int STATUS_RUNAWAY = 4;

	public override void Start ()
	{
		base.Start();
		
		// AI_Data must already be set through setAIData, or this conversion has nothing to read.
		temp_data = AI_Data.ToBuiltin(typeof(float)) as float[];
		
		transform.position = curWayPoint.transform.position;
	}

	public override void Update () 
	{
		base.Update();

		if(isFlashed)
		{
			updateFlashStatus();
		}

		// Inspector toggle. The flash it sets is acted on by the flash check in the following
		// Update.
		if(testFlashOn)
		{
			setFlashTime(0);
			testFlashOn = false;
		}

		int status = ai_status;
		if(status == STATUS_INIT)
			do_INIT();
		else if(status == STATUS_FORWARD)
			do_FORWARD();
		else if(status == STATUS_ACTION)
			do_ACTION();
		else if(status == STATUS_WITHDRAW)
			do_WITHDRAW();
		else if(status == STATUS_RUNAWAY)
			do_RUNAWAY();
	}

	protected int ai_status = STATUS_INIT;
	protected int action_index;
	protected int action_status;
	protected float action_time = 0;
	protected float action_totaltime = 0;
	protected int attack_loop_count;

	protected float attackTime = 0.5f;
	protected int attackCount;
	protected bool attackHandler;
	public bool testFlashOn;

	public virtual void do_INIT() {}
	public virtual void do_FORWARD() {}
	public virtual void do_ACTION() {}
	public virtual void do_WITHDRAW() {}

	public virtual void do_RUNAWAY()
	{
		// The NPC is unregistered from GameControl before its object is destroyed, along with any
		// leftover dead object.
		gameControl.eraseNpc(this.gameObject);
		
		if(hpScript.deadObject)
			Destroy(hpScript.deadObject);
		
		Destroy(this.gameObject);
	}

	public virtual void do_FLASH()
	{
	}
		
	public override void setFlashTime(float time)
	{
		isFlashed = true;
	}

	/// <summary>
	/// Ends the flash at once, switches to withdraw and targets the next waypoint without random
	/// offset.
	/// </summary>
	public override void updateFlashStatus()
	{
		isFlashed = false;
		ai_status = STATUS_WITHDRAW;
		curWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
		setWaypoint(false);
		aiAnimation.Play(aiAnimation.getState(aiAnimation.getFlashedAction()), 1f, false);
	}

	public override void do_DEAD()
	{
		gameControl.updateCivilianKill();
		base.do_DEAD();
	}
}
