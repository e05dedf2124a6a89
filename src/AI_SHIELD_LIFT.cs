/*
 * Raises an enemy to a waypoint, attacks from there in timed loops, then lowers it to waypoint
 * step 0 and sets the runaway state. do_INIT picks the waypoint and do_FORWARD calls GetUpMove
 * each frame until it reports arrival. After that, do_IDLE, do_WAIT_ATTACK and do_ATTACK move
 * ai_status through a delay, a wait sequence and attack periods driven by temp_data and the step
 * arrays. After the last loop, do_WITHDRAW calls GetDownMove. GetUpMove and GetDownMove share
 * moveCnt and savePos, which a move resets only on arrival.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AI_SHIELD_LIFT : AI_ENEMY_BASE
{
	[NonSerialized]
	public static int ITEM_ID_LIFT_SPEED;

	[NonSerialized]
	public static int ITEM_ID_IDLE_WAIT_TIME = 1;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_WAIT_TIME = 2;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_PERIOD = 3;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_COUNT = 4;

	[NonSerialized]
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 5;

	/// <summary>
	/// Seconds elapsed in the current move, used as the horizontal interpolation factor. Zero means
	/// no move is in progress.
	/// </summary>
	private float moveCnt;

	private Vector3 savePos;

	public override void Start()
	{
		base.Start();
		savePos = transform.position;
		// Position is then set only by direct transform writes in GetUpMove and GetDownMove, so
		// any CharacterController on the object is removed.
		CharacterController characterController = gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
		if (characterController)
		{
			UnityEngine.Object.Destroy(characterController);
		}
	}

	public override void Update()
	{
		base.Update();
	}

	public override void do_INIT()
	{
		// The lift animation becomes the move action and plays at speed 2 while rising. do_FORWARD
		// sets the speed to 0 on arrival.
		aiAnimation.setMoveAction(AIAnimation_Shield.ANIMATION_LIFT_MOVE);
		PickNextWaypoint(false);
		aiAnimation.SetSpeed(2f);
		ai_status = STATUS_FORWARD;
	}

	public override void do_FORWARD()
	{
		// GetUpMove returns true once the target height is reached. isInitDirection is set on the
		// first frame whatever the result.
		if (GetUpMove(temp_data[ITEM_ID_LIFT_SPEED]))
		{
			aiAnimation.SetSpeed(0f);
			aiAnimation.fixDirection(true);
			ai_status = STATUS_IDLE;
			resetActionData();
		}
		if (!isInitDirection)
		{
			isInitDirection = true;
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
			// After the last wait entry, frames only count time until ITEM_ID_ATTACK_WAIT_TIME
			// ends the phase. An entry still playing at that point is left unfinished.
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
					aiAnimation.readyFire();
					last_action = (int)temp_attack_action[0];
					action_status++;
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
		else if ((attack_loop_count += 1) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT])
		{
			// After the final loop, the fixDirection(true) set on arrival is undone, waypoint step
			// 0 of the route becomes the target, and do_WITHDRAW starts the descent.
			ai_status = STATUS_WITHDRAW;
			aiAnimation.fixDirection(false);
			curWayPoint = Find(enemyWayPointID, 0);
			setWaypoint(false, false);
			aiAnimation.SetSpeed(2f);
		}
		else
		{
			ai_status = STATUS_IDLE;
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Shield.ANIMATION_IDLE));
			resetALL();
		}
	}

	public override void do_WITHDRAW()
	{
		// Arrival at the lower waypoint switches straight to the runaway state.
		if (GetDownMove(temp_data[ITEM_ID_LIFT_SPEED]))
		{
			ai_status = STATUS_RUNAWAY;
		}
	}

	public override bool GetUpMove(float speed)
	{
		// If the start is already at or above the target height, the rise is skipped and the check
		// at the end returns true on the first call.
		if (transform.position.y < target_waypointPosition.y)
		{
			float y = transform.position.y + speed * Time.deltaTime;
			Vector3 vector = transform.position;
			vector.y = y;
			transform.position = vector;
			if (transform.position.y >= target_waypointPosition.y)
			{
				vector = transform.position;
				vector.y = target_waypointPosition.y;
				transform.position = vector;
			}
		}
		// The start point is captured only on the first frame of a move, while moveCnt is still 0.
		if (moveCnt == 0f)
		{
			savePos = transform.position;
		}
		// x and z follow elapsed seconds, not height. Lerp clamps moveCnt at 1, so horizontal
		// travel ends after one second whatever the speed (half-way at 0.5 s), while y rises at
		// speed units per second.
		float x = Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
		float z = Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
		position = transform.position;
		position.z = z;
		transform.position = position;
		moveCnt += Time.deltaTime;
		// Arrival is judged on height alone. The full waypoint position is then snapped in and
		// moveCnt goes back to 0 so the next move recaptures savePos. With speed 2 and a rise of 4
		// units this happens after about 2 seconds.
		if (transform.position.y >= target_waypointPosition.y)
		{
			moveCnt = 0f;
			transform.position = target_waypointPosition;
			return true;
		}
		return false;
	}

	public override bool GetDownMove(float speed)
	{
		if (transform.position.y > target_waypointPosition.y)
		{
			float y = transform.position.y - speed * Time.deltaTime;
			Vector3 vector = transform.position;
			vector.y = y;
			transform.position = vector;
			if (transform.position.y <= target_waypointPosition.y)
			{
				vector = transform.position;
				vector.y = target_waypointPosition.y;
				transform.position = vector;
			}
		}
		if (moveCnt == 0f)
		{
			savePos = transform.position;
		}
		float x = Mathf.Lerp(savePos.x, target_waypointPosition.x, moveCnt);
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
		float z = Mathf.Lerp(savePos.z, target_waypointPosition.z, moveCnt);
		position = transform.position;
		position.z = z;
		transform.position = position;
		moveCnt += Time.deltaTime;
		// This mirrors GetUpMove with the height test reversed. A start at or below the target
		// height snaps to the waypoint and returns true at once.
		if (transform.position.y <= target_waypointPosition.y)
		{
			moveCnt = 0f;
			transform.position = target_waypointPosition;
			return true;
		}
		return false;
	}

	/// <summary>
	/// An interrupted attack or wait goes back to the start of the wait phase with its step data
	/// cleared. In any other state, false is returned and nothing changes.
	/// </summary>
	public override bool Stop()
	{
		if (ai_status == STATUS_WAIT_ATTACK || ai_status == STATUS_ATTACK)
		{
			ai_status = STATUS_WAIT_ATTACK;
			resetActionData();
			attackHandler = false;
			return true;
		}
		return false;
	}
}
