/*
 * Moves a civilian to a waypoint, plays a scripted action sequence a set number of times, then
 * sends it to the next waypoint and on to run away. Each do_ method handles one value of ai_status
 * per frame and moves it on from INIT to FORWARD, ACTION, WITHDRAW and RUNAWAY, reading speeds and
 * the repeat count from temp_data by the ITEM_ID indices.
 */
using UnityEngine;

public class AI_CIVILIAN_MOVING : AI_CIVILIAN_BASE {
	public static int ITEM_ID_FORWARD_SPEED_LEFT;
	public static int ITEM_ID_FORWARD_SPEED_RIGHT = 1;
	public static int ITEM_ID_FORWARD_SPEED = 2;
	public static int ITEM_ID_ATTACK_COUNT = 3;
	public override void Start () {
		base.Start ();
		if (transform.position.y < 0) {
			Vector3 position = transform.position;
			position.y = 1;
			transform.position = position;
		}
	}
	
	public override void Update () {base.Update ();}
	public override void do_INIT () {
		aiAnimation.setMoveAction(AIAnimation_Civilian.ANIMATION_MOVE);
		curWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
		setWaypoint(true);
		ai_status = STATUS_FORWARD;
	}
	
	public override void do_FORWARD () {
		// With isDynamic the index is 0 plus the animation direction, so a direction of 1 picks
		// temp_data[1], the right-hand speed; otherwise temp_data[2] is used.
		currentSpeedIdx = (isDynamic ? (ITEM_ID_FORWARD_SPEED_LEFT + aiAnimation.getDirection()) : ITEM_ID_FORWARD_SPEED);
		if (doMove(temp_data[currentSpeedIdx])) {
			aiAnimation.Play(aiAnimation.getState(AIAnimation_Civilian.ANIMATION_ACTION));
			ai_status = STATUS_ACTION;
		}
	}
	
	public override void do_ACTION () {
		// Each full pass through AI_Attack_Action counts as one attack; once temp_data[3] passes
		// are done, the civilian withdraws only after the current animation ends.
		if (attackCount < temp_data[ITEM_ID_ATTACK_COUNT]) {
			action_time += Time.deltaTime;
			action_totaltime += Time.deltaTime;
			if (action_index < AI_Attack_Action.length) {
				switch (action_status) {
					case 0:
					tempArray = (UnityScript.Lang.Array)AI_Attack_Action[action_index];
					temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
					// Step 0 of the first round is not replayed because do_FORWARD already
					// started the action animation.
					if (action_index != 0 || attackCount != 0) aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
					last_action = (int)temp_attack_action[0];
					action_status++;
					break;
					
					case 1:
					// The light fires once per step when action_time reaches the step's second
					// value; if the animation stops first, the step ends without firing.
					if (!attackHandler && action_time >= temp_attack_action[1]) {
						attackHandler = true;
						aiAnimation.fireLight();
					}
					else if (!aiAnimation.isPlaying()) {
						action_index++;
						action_status = 0;
						action_time = 0;
						attackHandler = false;
					}
					break;
				}
			}
			else {
				attackCount++;
				action_index = 0;
			}
		}
		else if (!aiAnimation.isPlaying()) {
			curWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
			setWaypoint(false);
			ai_status = STATUS_WITHDRAW;
		}
	}
	
	public override void do_WITHDRAW () {
		currentSpeedIdx = (isDynamic ? (ITEM_ID_FORWARD_SPEED_LEFT + aiAnimation.getDirection()) : ITEM_ID_FORWARD_SPEED);
		if (doMove(temp_data[currentSpeedIdx])) ai_status = STATUS_RUNAWAY;
	}
}
