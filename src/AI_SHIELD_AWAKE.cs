/*
 * Runs a stationary enemy that waits idle until start_Attack wakes it, then moves it through timed
 * states by rewriting ai_status: do_AWAKE delays, do_WAIT_ATTACK plays a scripted wait sequence,
 * and do_ATTACK runs a set number of attack periods before it repeats or returns to idle. Counts
 * and timings come from temp_data slots named by the ITEM_ID_ constants. Each step's animation,
 * timing and damage values come from the AI_Attack_Wait_Action and AI_Attack_Action entries.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AI_SHIELD_AWAKE : AI_ENEMY_BASE
{
	[NonSerialized]
	public static int ITEM_ID_IDLE_WAIT_TIME;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_WAIT_TIME = 1;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_PERIOD = 2;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_COUNT = 3;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 4;

	public override void Start()
	{
		base.Start();
		// A spawn point below the ground plane is raised to y = 1, and x and z are kept.
		if (transform.position.y < 0f)
		{
			Vector3 vector = transform.position;
			vector.y = 1f;
			transform.position = vector;
		}
		aiAnimation.setIdleAction(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE);
	}

	public override void Update()
	{
		base.Update();
	}

	public override void start_Attack()
	{
		base.start_Attack();
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE));
		isLookTarget = true;
		isContinuedLook = true;
		ai_status = STATUS_AWAKE;
	}

	public override void stop_Attack()
	{
		isLookTarget = false;
		isContinuedLook = false;
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
		ai_status = STATUS_IDLE;
		// This goes back to idle like do_INIT but also calls addBullet, as the attack loop's final
		// branch does.
		aiAnimation.addBullet();
	}

	public override void do_INIT()
	{
		isLookTarget = false;
		isContinuedLook = false;
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
		ai_status = STATUS_IDLE;
	}

	public override void do_ENTER()
	{
	}

	public override void do_IDLE()
	{
	}

	public override void do_AWAKE()
	{
		RotateTowards(target.position);
		// The delay before the wait phase is read from the ITEM_ID_IDLE_WAIT_TIME slot, and only
		// action_totaltime advances here.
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
				// An entry whose first value is -1 plays nothing and is skipped in the same frame,
				// with no wait for an animation.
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
		// Each attack period lasts ITEM_ID_ATTACK_PERIOD seconds and ends with resetActionData and
		// an attackCount increment. With a count of 3, three periods run before the loop decision
		// below.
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
					if (temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[1])
					{
						attackHandler = true;
						aiAnimation.fireLight();
						// Value [3] is the chance of direct weapon damage. At 0.25 a roll below
						// 0.25 applies it, about one shot in four. At 0 the stage hit point value
						// in [2] is always applied.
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
						// A step length in [4] of zero or less ends the step when its animation
						// stops. A positive value such as 0.8 ends it once action_time reaches
						// 0.8.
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
		else if ((attack_loop_count += 1) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT])
		{
			// attack_loop_count rises each time the periods run out. With a loop count of 2, the
			// first pass repeats and the second ends here in idle.
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
			ai_status = STATUS_IDLE;
			aiAnimation.addBullet();
		}
		else
		{
			ai_status = STATUS_AWAKE;
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Shield.ANIMATION_IDLE));
			resetALL();
		}
	}
}
