/*
 * Drives an animal NPC through a three-step state machine: setup, moving along enemy waypoints,
 * then removing itself. Update runs one step per frame unless paused. Per-animal settings come
 * from AI_Data as a float array (temp_data) indexed by the ITEM_ID constants, which select hunting
 * or non-hunting play, walking or flying, and the move and flee speeds. Being hit in non-hunting
 * play switches the animal to flee speeds instead of killing it.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_ANIMAL : AI_Base
{
	[NonSerialized]
	protected static int STATUS_INIT = 0;
	[NonSerialized]
	protected static int STATUS_FORWARD = 1;
	[NonSerialized]
	protected static int STATUS_RUNAWAY = 2;
	/// <summary>
	/// Holds one of the STATUS constants; it starts at STATUS_INIT and only moves forward to
	/// FORWARD and then RUNAWAY.
	/// </summary>
	protected int ai_status;

	/// <summary>
	/// Indices into temp_data. The LEFT and RIGHT speed slots sit next to each other, so adding the
	/// animation direction to the LEFT index picks one of them.
	/// </summary>
	[NonSerialized]
	public static int ITEM_ID_GAME_MODE = 0;
	[NonSerialized]
	public static int ITEM_ID_ACTION_MODE = 1;
	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_LEFT = 2;
	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED_RIGHT = 3;
	[NonSerialized]
	public static int ITEM_ID_FORWARD_SPEED = 4;
	[NonSerialized]
	public static int ITEM_ID_FLEE_SPEED_LEFT = 5;
	[NonSerialized]
	public static int ITEM_ID_FLEE_SPEED_RIGHT = 6;
	[NonSerialized]
	public static int ITEM_ID_FLEE_SPEED = 7;

	/// <summary>
	/// Set by do_DEAD in non-hunting play; it switches movement to the flee speeds and skips
	/// eraseNpc when the animal leaves.
	/// </summary>
	protected bool isHitting;
	protected bool isHunting;
	protected bool isFly;

	public AI_ANIMAL ()
	{
		this.ai_status = AI_ANIMAL.STATUS_INIT;
	}

	public override void Start ()
	{
		base.Start ();
		if ((this.AI_Data != null)) {
			// Later code indexes temp_data up to ITEM_ID_FLEE_SPEED, so AI_Data needs at least
			// eight entries.
			this.temp_data = ((float[])this.AI_Data.ToBuiltin (typeof(float)));
		}
		if (this.curWayPoint) {
			this.transform.position = this.curWayPoint.transform.position;
		}
		this.minumumStopRange = 0.5f;
	}

	public override void Update ()
	{
		base.Update ();
		if (this.isPaused) {
			return;
		}
		int status_ID = this.ai_status;
		if (status_ID == AI_ANIMAL.STATUS_INIT) {
			this.do_INIT ();
		} else {
			if (status_ID == AI_ANIMAL.STATUS_FORWARD) {
				this.do_FORWARD ();
			} else {
				if (status_ID == AI_ANIMAL.STATUS_RUNAWAY) {
					this.do_RUNAWAY ();
				}
			}
		}
	}

	public override void do_INIT ()
	{
		// A value of exactly 1 in slot 0 selects hunting play, and 1 in slot 1 selects flying. Any
		// other value means non-hunting play or walking.
		this.isHunting = (this.temp_data [AI_ANIMAL.ITEM_ID_GAME_MODE] == 1);
		this.curWayPoint = this.FindNext (this.enemyWayPointID, this.enemyWayPointStepID, this.isReverse);
		this.setWaypoint (false);
		this.aiAnimation.Play (this.aiAnimation.getState (AIAnimation_Animal.ANIMATION_MOVE), 0, false);
		if ((!this.isHunting && this.hpScript.deadObject)) {
			UnityEngine.Object.Destroy (this.hpScript.deadObject);
		}
		this.isFly = (this.temp_data [AI_ANIMAL.ITEM_ID_ACTION_MODE] == 1);
		// Flying animals lose their CharacterController and physics-driven animation, because
		// doFlyMove moves the transform directly.
		if (this.isFly) {
			this.setAnimatePhysics (false);
			CharacterController controller = ((CharacterController)this.gameObject.GetComponent (typeof(CharacterController)));
			if (controller) {
				UnityEngine.Object.Destroy (controller);
			}
		}
		this.ai_status = AI_ANIMAL.STATUS_FORWARD;
	}

	public override void do_FORWARD ()
	{
		// Example: if the animal has been hit and isDynamic is set, a direction of 1 gives index 5
		// + 1 = 6, the right flee speed.
		this.currentSpeedIdx = ((!this.isHitting) ? ((!this.isDynamic) ? AI_ANIMAL.ITEM_ID_FORWARD_SPEED : (AI_ANIMAL.ITEM_ID_FORWARD_SPEED_LEFT + this.aiAnimation.getDirection ())) : ((!this.isDynamic) ? AI_ANIMAL.ITEM_ID_FLEE_SPEED : (AI_ANIMAL.ITEM_ID_FLEE_SPEED_LEFT + this.aiAnimation.getDirection ())));
		// A true result means the waypoint was reached. A turn point then leads on to the next
		// waypoint, and any other point makes the animal leave.
		if ((!this.isFly) ? this.doMove (this.temp_data [this.currentSpeedIdx]) : this.doFlyMove (this.temp_data [this.currentSpeedIdx])) {
			if ((this.curWayPoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT)) {
				this.PickNextWaypoint (false);
			} else {
				this.ai_status = AI_ANIMAL.STATUS_RUNAWAY;
			}
		}
	}

	public override void do_RUNAWAY ()
	{
		if (!this.isHitting) {
			AI_Base.gameControl.eraseNpc (this.gameObject);
		}
		if (this.hpScript.deadObject) {
			UnityEngine.Object.Destroy (this.hpScript.deadObject);
		}
		UnityEngine.Object.Destroy (this.gameObject);
	}

	public override void do_DEAD ()
	{
		// In non-hunting play a hit does not kill the animal. It keeps moving at flee speed until
		// it leaves.
		if ((!this.isHunting)) {
			this.isHitting = true;
			this.aiAnimation.Play (this.aiAnimation.getState (AIAnimation_Animal.ANIMATION_MOVE), 1f, false);
			return;
		}
		AI_Base.gameControl.updateMeat (this.NpcID);
		base.do_DEAD ();
	}

	public override bool doFlyMove (float speed)
	{
		// When the waypoint follows the camera, the target is re-read from its live transform each
		// frame and offset by randomRange.
		return (!this.MoveTowards (this.start_waypointPosition, (!this.curWayPoint.Follow_Camera) ? this.target_waypointPosition : this.curWayPoint.transform.position + this.randomRange, speed));
	}

	public override bool MoveTowards (Vector3 startPosition, Vector3 targetPosition, float speed)
	{
		Vector3 delta_distance = targetPosition - this.transform.position;
		bool go_next_waypoint = false;
		// Within minumumStopRange (0.5, set in Start) the animal stops animating and counts as
		// arrived.
		if ((delta_distance.magnitude >= this.minumumStopRange)) {
			this.transform.rotation = Quaternion.Slerp (this.transform.rotation, Quaternion.LookRotation (delta_distance), this.rotationSpeed * Time.deltaTime);
			this.transform.eulerAngles = new Vector3 (0, this.transform.eulerAngles.y, 0);
			Vector3 v = delta_distance.normalized * speed;
			Vector3 dodge_step = delta_distance + ((!this.isDynamic) ? Vector3.zero : ((!this.curWayPoint.Follow_Camera) ? Vector3.zero : new Vector3 ((this.aiAnimation.getDirection () != 0) ? -this.dynamicSpeed : this.dynamicSpeed, 0, 0))) * Time.deltaTime;
			// When this frame's step would reach the goal, the animal stops there instead of
			// overshooting. Example without a dynamic offset: speed 40 and deltaTime 0.02 give a
			// step of 0.8, which covers a remaining 0.6.
			if ((v.magnitude * Time.deltaTime >= dodge_step.magnitude)) {
				go_next_waypoint = true;
			}
			this.transform.position = this.transform.position + v * Time.deltaTime;
			this.aiAnimation.SetSpeed (speed);
			if (go_next_waypoint) {
				this.stopMove (targetPosition, false, false);
				return false;
			}
			return true;
		}
		this.aiAnimation.SetSpeed (0);
		return false;
	}
}
