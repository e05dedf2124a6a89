/*
 * Runs an enemy that idles until start_Attack wakes it, then cycles through target selection, a
 * timed waiting sequence and timed attack rounds before either reloading and repeating or
 * returning to idle. Tuning comes from temp_data by the ITEM_ID indices and from the step arrays
 * AI_Attack_Wait_Action and AI_Attack_Action, walked with the action_ counters of AI_ENEMY_BASE.
 * stop_Attack drops back to idle from any state.
 */
using UnityEngine;

public class AI_ENEMY_AWAKE : AI_ENEMY_BASE {
	public static int ITEM_ID_ATTACK_PERIOD = 1;
	public static int ITEM_ID_ATTACK_WAIT_TIME;
	public static int ITEM_ID_ATTACK_COUNT = 2;
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 3;
	public static int ITEM_ID_ATTACK_HOSTAGE = 4;
	
	public override void Start () {
		base.Start ();
		// This runs after base.Start has placed the enemy on its waypoint, so a waypoint below
		// ground is lifted to a height of 1.
		if (transform.position.y < 0) {
			Vector3 position = transform.position;
			position.y = 1;
			transform.position = position;
		}
		aiAnimation.setIdleAction(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE);
	}
	
	public override void Update () {base.Update ();}
	
	public override void start_Attack () {
		base.start_Attack ();
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE));
		isLookTarget = true;
		isContinuedLook = true;
		ai_status = STATUS_AWAKE;
	}
	
	public override void stop_Attack () {
		isLookTarget = false;
		isContinuedLook = false;
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
		ai_status = STATUS_IDLE;
		aiAnimation.addBullet();
	}
	
	public override void do_INIT () {
		isLookTarget = false;
		isContinuedLook = false;
		aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
		ai_status = STATUS_IDLE;
	}
	public override void do_ENTER () {}
	
	public override void do_IDLE () {
	}
	
	public override void do_AWAKE () {
		if (!aiAnimation.isPlaying()) ai_status = STATUS_SELECT_TARGET;
	}
	
	public override void do_SELECT_TARGET () {
		// Random.Range with ints gives 0 to 99, so a product of 30 (say 20 times 1.5) is a 30
		// percent chance to prefer a hostage; the cap at 100 makes it certain.
		attackHostage = Random.Range(0, 100) < Mathf.Min (100f, temp_data[ITEM_ID_ATTACK_HOSTAGE] * waveAttackHostageWeight);
		base.do_SELECT_TARGET ();
	}
	
	public override void do_WAIT_ATTACK () {
		checkTarget();
		RotateTowards (target.position);
		// ITEM_ID_ATTACK_WAIT_TIME defaults to 0, so temp_data[0] is the waiting time; the wait
		// steps run only until it elapses, even if some remain.
		if (action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME]) {
			resetActionData();
			ai_status = STATUS_ATTACK;
		}
		else {
			action_time += Time.deltaTime;
			action_totaltime += Time.deltaTime;
			
			if (action_index < AI_Attack_Wait_Action.length) {
				switch (action_status) {
					case 0:
					tempArray = (UnityScript.Lang.Array)AI_Attack_Wait_Action[action_index];
					temp_wait_action = (float[])tempArray.ToBuiltin(typeof(float));
					// A step whose animation value is -1 plays nothing and is skipped in the same
					// frame.
					if (temp_wait_action[0] != -1) {
						aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
						action_status++;
					}
					else {
						action_index ++;
						action_status = 0;
						action_time = 0;
					}
					break;
					
					case 1:
					if (!aiAnimation.isPlaying()) {
						action_index ++;
						action_status = 0;
						action_time = 0;
					}
					break;
				}
			}
		}
	}

	public override void do_ATTACK () {
		checkTarget();
		RotateTowards (target.position);
		if ( attackCount < temp_data[ITEM_ID_ATTACK_COUNT]) {
			// temp_data[1] is the length of one round: when it elapses the step sequence restarts
			// and the round counts, whether or not every step finished.
			if (action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD]) {
				attackHandler = false;
				resetActionData();
				attackCount ++;
			}
			else {
				action_time += Time.deltaTime;
				action_totaltime += Time.deltaTime;
				if (action_index < AI_Attack_Action.length) {
					switch (action_status) {
						case 0:
						tempArray = (UnityScript.Lang.Array)AI_Attack_Action[action_index];
						temp_attack_action = (float[])tempArray.ToBuiltin(typeof(float));
						aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
						last_action = (int)temp_attack_action[0];
						action_status++;
						checkTarget();
						aiAnimation.setTarget(target);
						aiAnimation.readyFire();
						break;
						
						case 1:
						// An attack step hits once at its second value: with the fourth value as
						// probability, for example 0.25 for one in four, weapon damage is applied,
						// otherwise the third value goes to applyStageHitPoint.
						if (temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[1]) {
							attackHandler = true;
							aiAnimation.fireLight();
							if ( temp_attack_action[3] > 0 && Random.Range(0f, 1f) < temp_attack_action[3] ){
								applyDamage((float)hpScript.getWeaponDamage());
							}
							else applyStageHitPoint((int)temp_attack_action[2]);
						}
						else if (temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_LOAD && !attackHandler && action_time >= temp_attack_action[1]) {
							attackHandler = true;
							if (temp_attack_action[2] == 5) {
								aiAnimation.outShell();
							}
						}
						else if (temp_attack_action[4] <= 0 ? !aiAnimation.isPlaying() : action_time >= temp_attack_action[4]) {
							action_index++;
							action_status = 0;
							action_time = 0;
							attackHandler = false;
						}
						break;
					}
				}
			}
		}
		else {
			// resetALL leaves attack_loop_count untouched, so it keeps counting over reload cycles
			// until temp_data[3] is reached.
			if ( (attack_loop_count += 1) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT]){
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE));
				ai_status = STATUS_IDLE;
				aiAnimation.addBullet();
			}
			else {
				aiAnimation.Play(aiAnimation.getState(AIAnimation_Enemy.ANIMATION_RELOAD));
				ai_status = STATUS_RELOAD;
				resetALL();
				aiAnimation.addBullet();
			}
		}
	}
	
	public override void do_RELOAD () {
		if (!aiAnimation.isPlaying ()) ai_status = STATUS_SELECT_TARGET;
	}
}
