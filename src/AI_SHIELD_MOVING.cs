/*
 * Moves an enemy along its waypoint route, stops to attack, then travels to a return point and
 * sets the runaway state. do_INIT and do_FORWARD follow waypoints with doMove, pass through turn
 * points and stop at the first other waypoint. That stop starts the idle delay, wait sequence and
 * timed attack periods. goNext is reached from do_ATTACK, or from do_INTERRUPT once its animation
 * ends, and either repeats that cycle or starts withdrawal. returnPoint, the step of the last turn
 * point reached, sets where withdrawal begins.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AI_SHIELD_MOVING : AI_ENEMY_BASE
{
	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_LEFT;

	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_RIGHT = 1;

	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED = 2;

	[NonSerialized]
	public static int ITEM_ID_IDLE_WAIT_TIME = 3;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_WAIT_TIME = 4;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_PERIOD = 5;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_COUNT = 6;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 7;

	private int movingStauts;

	/// <summary>
	/// The step ID of the last turn point reached. It stays 0 if none was met, which do_WITHDRAW
	/// passes to doMove as false.
	/// </summary>
	private int returnPoint;

	public override void Start()
	{
		base.Start();
		if (transform.position.y < 0f)
		{
			Vector3 vector = transform.position;
			vector.y = 1f;
			transform.position = vector;
		}
	}

	public override void Update()
	{
		base.Update();
	}

	public override void do_INIT()
	{
		// A turn point as first target passes false to setWaypoint and is recorded as returnPoint.
		curWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
		setWaypoint(curWayPoint.flag_Dodge_Setting != EnemyWayPoint.DODGE_SETTING_TURN_POINT);
		if (curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT)
		{
			returnPoint = enemyWayPointStepID;
		}
		ai_status = STATUS_FORWARD;
	}

	public override void do_ENTER()
	{
	}

	public override void do_FORWARD()
	{
		if (!isInitDirection)
		{
			isInitDirection = true;
		}
		// When isDynamic is set, the speed slot is 0 plus getDirection, so a direction of 1 reads
		// slot 1, the right speed. Otherwise slot 2 is used.
		currentSpeedIdx = ((!isDynamic) ? ITEM_ID_FORWARD_SPEED : (ITEM_ID_FORWARD_SPEED_LEFT + aiAnimation.getDirection()));
		if (doMove(temp_data[currentSpeedIdx], false))
		{
			// Reaching a turn point records its step and heads on to the next waypoint. Any other
			// waypoint fixes the direction and starts the idle delay.
			if (curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT)
			{
				returnPoint = enemyWayPointStepID;
				PickNextWaypoint(false);
				movingStauts = curWayPoint.flag_Dodge_Setting;
			}
			else
			{
				aiAnimation.fixDirection(true);
				resetActionData();
				ai_status = STATUS_IDLE;
				movingStauts = EnemyWayPoint.DODGE_SETTING_NONE;
			}
		}
	}

	public override void do_IDLE()
	{
		RotateTowards(target.position);
		if (action_totaltime >= temp_data[ITEM_ID_IDLE_WAIT_TIME])
		{
			ai_status = STATUS_WAIT_ATTACK;
			resetActionData();
		}
		else
		{
			action_totaltime += Time.deltaTime;
		}
	}

	public override void do_WAIT_ATTACK()
	{
		RotateTowards(target.position);
		if (action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME])
		{
			resetActionData();
			ai_status = STATUS_ATTACK;
		}
		else
		{
			action_time += Time.deltaTime;
			action_totaltime += Time.deltaTime;
			if (action_index >= AI_Attack_Wait_Action.length)
			{
				return;
			}
			if (action_status == 0)
			{
				tempArray = (UnityScript.Lang.Array)RuntimeServices.Coerce(AI_Attack_Wait_Action[action_index], typeof(UnityScript.Lang.Array));
				temp_wait_action = (float[])tempArray.ToBuiltin(typeof(float));
				if (temp_wait_action[0] != -1f)
				{
					aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
					action_status++;
				}
				else
				{
					action_index++;
					action_status = 0;
					action_time = 0f;
				}
			}
			else if (action_status == 1 && !aiAnimation.isPlaying())
			{
				action_index++;
				action_status = 0;
				action_time = 0f;
			}
		}
	}

	public override void do_ATTACK()
	{
		RotateTowards(target.position);
		// With an attack count of 2 and a period of 3 seconds, two periods run, about 6 seconds in
		// all, before goNext.
		if (attackCount < temp_data[ITEM_ID_ATTACK_COUNT])
		{
			if (action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD])
			{
				attackHandler = false;
				resetActionData();
				attackCount++;
			}
			else
			{
				action_time += Time.deltaTime;
				action_totaltime += Time.deltaTime;
				if (action_index >= AI_Attack_Action.length)
				{
					return;
				}
				if (action_status == 0)
				{
					tempArray = (UnityScript.Lang.Array)RuntimeServices.Coerce(AI_Attack_Action[action_index], typeof(UnityScript.Lang.Array));
					temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
					aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
					last_action = (int)temp_attack_action[0];
					action_status++;
					aiAnimation.readyFire();
				}
				else if (action_status == 1)
				{
					if (temp_attack_action[0] == AIAnimation_Shield.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[1])
					{
						attackHandler = true;
						aiAnimation.fireLight();
						if (temp_attack_action[3] > 0f && UnityEngine.Random.Range(0f, 1f) < temp_attack_action[3])
						{
							applyDamage(hpScript.getWeaponDamage());
						}
						else
						{
							applyStageHitPoint((int)temp_attack_action[2]);
						}
					}
					else
					{
						bool stepDone;
						if (temp_attack_action[4] <= 0f)
						{
							stepDone = !aiAnimation.isPlaying();
						}
						else
						{
							stepDone = action_time >= temp_attack_action[4];
						}
						if (stepDone)
						{
							action_index++;
							action_status = 0;
							action_time = 0f;
							attackHandler = false;
						}
					}
				}
			}
		}
		else
		{
			goNext();
		}
	}

	public override void do_WITHDRAW()
	{
		currentSpeedIdx = ((!isDynamic) ? ITEM_ID_FORWARD_SPEED : (ITEM_ID_FORWARD_SPEED_LEFT + aiAnimation.getDirection()));
		// doMove's second argument is true only when a turn point step above 0 was recorded.
		if (doMove(temp_data[currentSpeedIdx], returnPoint > 0))
		{
			// Withdrawal continues through turn points that are neither an exit point nor step 0.
			// Any other waypoint switches to the runaway state.
			if (curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT && !curWayPoint.Exit_Point && curWayPoint.stepID != 0)
			{
				PickNextWaypoint(false);
			}
			else
			{
				ai_status = STATUS_RUNAWAY;
			}
		}
	}

	public override void do_INTERRUPT()
	{
		// The interrupting animation plays out before the loop decision, and only action_time
		// advances meanwhile.
		action_time += Time.deltaTime;
		if (!aiAnimation.isPlaying())
		{
			goNext();
		}
	}

	public override void goNext()
	{
		// attack_loop_count rises on each call. With a loop count of 3, the first two calls return
		// to idle after resetALL and the third starts withdrawal.
		if ((attack_loop_count += 1) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT])
		{
			ai_status = STATUS_WITHDRAW;
			aiAnimation.fixDirection(false);
			// Withdrawal heads to the step FindReturnPointID gives for the recorded returnPoint
			// and route direction. The log runs only in debug builds.
			enemyWayPointStepID = FindReturnPointID(returnPoint, isReverse);
			if (Debug.isDebugBuild)
			{
				Debug.Log(name + "goNext() FindReturnPointID stepID=" + enemyWayPointStepID);
			}
			curWayPoint = Find(enemyWayPointID, enemyWayPointStepID);
			setWaypoint(false);
		}
		else
		{
			ai_status = STATUS_IDLE;
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Shield.ANIMATION_IDLE));
			resetALL();
		}
	}
}
