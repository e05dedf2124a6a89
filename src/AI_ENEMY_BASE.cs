/*
 * Provides the shared enemy state machine: Update calls one do_ method per frame according to
 * ai_status, and subclasses override those methods and set ai_status to move between the STATUS_
 * values. The action_ fields and attackCount track progress through step arrays and are cleared by
 * resetActionData and resetALL. Choosing between the player and a hostage as target, removal on
 * running away, and pausing an attack while flashed are handled here for every subclass.
 */
using UnityEngine;

public class AI_ENEMY_BASE : AI_Base {
	/// <summary>
	/// Index of the current step in a step array, and whether that step is still to be started (0)
	/// or running (1).
	/// </summary>
	protected int action_index;
	protected int action_status;
	/// <summary>
	/// Seconds spent in the current step and since the last resetActionData; subclasses compare the
	/// latter with round and wait lengths.
	/// </summary>
	protected float action_time;
	protected float action_totaltime;
	protected int attack_loop_count;
	protected int exit_id;
	
	protected static int STATUS_INIT;
	protected static int STATUS_ENTER = 1;
	protected static int STATUS_FORWARD = 2;
	protected static int STATUS_IDLE = 3;
	protected static int STATUS_AWAKE = 4;
	
	protected static int STATUS_WAIT_ATTACK = 5;
	protected static int STATUS_SELECT_TARGET = 6;
	protected static int STATUS_SELECT_POSTURE = 7;
	protected static int STATUS_ATTACK = 8;
	
	protected static int STATUS_DODGE = 9;
	protected static int STATUS_SHIFT_DEFENCE = 10;
	protected static int STATUS_SUPPLY = 11;
	protected static int STATUS_RELOAD = 12;
	protected static int STATUS_WITHDRAW = 13;
	protected static int STATUS_RUNAWAY = 14;
	protected static int STATUS_FLASH = 15;
	protected static int STATUS_INTERRUPT = 16;
	
	protected int ai_status;
	protected int attackCount;
	protected bool attackHandler;
	protected float attackTime;
	
	protected bool isInitDirection;
	protected bool isCanInterrupt;
	protected bool isTwoWayMode;
	protected bool isReversePath;
	protected bool canRemoved;
	protected bool attackHostage;
	protected bool isTargeting;
	
	public bool testFlashOn;
	public float testFlashTime;
	
	public AI_ENEMY_BASE () {
		ai_status = STATUS_INIT;
		attackTime = 0.5f;
		testFlashTime = 3;
	}
	
	public override void Start () {
		base.Start ();
		// temp_data is filled here before any state handler reads tuning values, and curWayPoint
		// must already be set because the enemy is placed on it.
		temp_data = (float[])AI_Data.ToBuiltin(typeof(float));
		this.transform.position = curWayPoint.transform.position;
	}
	
	public override void resetActionData () {
		action_index = 0;
		action_status = 0;
		action_time = 0;
		action_totaltime = 0;
	}
	
	public override void resetALL (){
		resetActionData();
		isInitDirection = false;
		attackHandler = false;
		isCanInterrupt = false;
		attackCount = 0;
	}
	
	public override void start_Attack () {
		canRemoved = true;
	}
	
	public override void stop_Attack () {}
	
	public override void Update () {
		base.Update ();
		// Flash handling runs before the dispatch so a switch to STATUS_FLASH takes effect in the
		// same frame.
		if (isFlashed) updateFlashStatus();
		// Setting testFlashOn triggers one flash of testFlashTime seconds and then clears itself.
		if (testFlashOn){
			setFlashTime(testFlashTime);
			testFlashOn = false;
		}
		if (ai_status == STATUS_INIT) do_INIT ();
		else if (ai_status == STATUS_ENTER) do_ENTER ();
		else if (ai_status == STATUS_FORWARD) do_FORWARD ();
		else if (ai_status == STATUS_IDLE) do_IDLE();
		else if (ai_status == STATUS_AWAKE) do_AWAKE();
		else if (ai_status == STATUS_WAIT_ATTACK) do_WAIT_ATTACK();
		else if (ai_status == STATUS_SELECT_TARGET) do_SELECT_TARGET();
		else if (ai_status == STATUS_SELECT_POSTURE) do_SELECT_POSTURE();
		else if (ai_status == STATUS_ATTACK) {
			// If checkAttackable fails the status stays ATTACK and do_IDLE runs instead, so the
			// attack resumes from the same step once it passes again.
			if (checkAttackable())do_ATTACK();
			else do_IDLE();
		}
		else if (ai_status == STATUS_DODGE) do_DODGE();
		else if (ai_status == STATUS_SHIFT_DEFENCE) do_SHIFT_DEFENCE();
		else if (ai_status == STATUS_SUPPLY) do_SUPPLY();
		else if (ai_status == STATUS_RELOAD) do_RELOAD();
		else if (ai_status == STATUS_WITHDRAW) do_WITHDRAW();
		else if (ai_status == STATUS_RUNAWAY) do_RUNAWAY();
		else if (ai_status == STATUS_FLASH) do_FLASH();
		else if (ai_status == STATUS_INTERRUPT) do_INTERRUPT();
	}
	
	public override void do_INIT () {}
	public override void do_ENTER () {}
	public override void do_FORWARD () {}
	public override void do_IDLE () {}
	public override void do_AWAKE () {}
	
	public override void do_SELECT_POSTURE () {}
	
	public override void do_SELECT_TARGET (){
		// An attackable hostage target is kept; otherwise a hostage is chosen only when one exists
		// and attackHostage is set, with the player as the fallback.
		if (target && isTargeting && gameControl.isHostageAttackable(target.gameObject)){}	// Do nothing,  keep old target
		else {
			var h = gameControl.hasAttackableHostage();
			if (h != -1 && attackHostage) {
				var hostageScript = gameControl.getHostage(h);
				if (hostageScript) {
					target = hostageScript.gameObject.transform;
					isTargeting = true;
				}
				else {
					target = target_Player;
					isTargeting = false;
				}
			}
			else {
				target = target_Player;
				isTargeting = false;
			}
		}
		if (Debug.isDebugBuild) Debug.LogWarning(this.name + "-> do_SELECT_TARGET target = " + target);
		ai_status = STATUS_WAIT_ATTACK;
	}
	
	public override void do_WAIT_ATTACK () {}
	public override void do_ATTACK () {}
	public override void do_DODGE () {}
	public override void do_SHIFT_DEFENCE () {}
	public override void do_SUPPLY () {}
	public override void do_RELOAD () {}
	public override void do_WITHDRAW () {}
	public override void do_RUNAWAY () {
		// canRemoved is set by start_Attack, so until then this state does nothing each frame.
		if (!canRemoved) return;
		gameControl.eraseNpc(gameObject);
		if (hpScript.deadObject) Destroy(hpScript.deadObject);
		Destroy(gameObject);
	}
	public override void do_INTERRUPT () {}
	public override void do_FLASH () {}
	public override void goNext () {}
	public virtual bool GetUpMove(float speed) { return false; }
	public virtual bool GetDownMove(float speed) { return false; }
	public virtual void setPosture() {}
	public virtual void setRunaway() {}
	public virtual void checkStatus() {}
	public virtual void setMotorcycle(AI_MOTORCYCLE _motorcycleAI) {}
	public virtual void setGunner(AI_MOTOR_GUNNER _gunnerAI) {}
	public virtual void setGunnerDead() {}
	public virtual void setRider(AI_MOTOR_RIDER _riderAI) {}
	public virtual void setRiderDead() {}
	public virtual void setHostage(AI_HOSTAGE_KIDNAPPED _hostageAI) {}
	public virtual void setHostageDead() {}
	
	public override void setFlashTime (float time) {
		base.setFlashTime(time);
	}
	
	public override void updateFlashStatus () {
		base.updateFlashStatus ();
		if (isFlashed) {
			// An attack is paused only when no state is saved yet and the resume animation is not
			// playing; a round whose hit already landed counts as done so it is not repeated.
			if (preStatus == -1 && ai_status == STATUS_ATTACK && aiAnimation.getCurrentAction () != aiAnimation.getFlashResumeAction()) {
				if (preStatus == -1) preStatus = ai_status;
				if (preAction == -1) preAction = aiAnimation.getCurrentAction ();
				if (ai_status == STATUS_ATTACK) {
					if (attackHandler){
						attackCount ++;
						attackHandler = false;
					}
					resetActionData();
				}
				ai_status = STATUS_FLASH;
			}
			// isFlashedReset restarts the flashed animation once per request.
			if (isFlashedReset) {
				isFlashedReset = false;
				aiAnimation.Play(aiAnimation.getState(aiAnimation.getFlashedAction()), 1f, false);
			}
			if (isFlashResume && aiAnimation.getCurrentAction () != aiAnimation.getFlashResumeAction()) aiAnimation.Play(aiAnimation.getState(aiAnimation.getFlashResumeAction()), 0, false);
		}
		else {
			// After the flash the saved status and animation come back; an interrupted attack
			// restarts from step 0 because its step data was reset.
			if (preStatus != -1) ai_status = preStatus;
			if (preAction != -1) aiAnimation.Play(aiAnimation.getState(preAction));
		}
	}
}
