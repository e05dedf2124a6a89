/*
 * Drives an enemy on a CharacterController toward waypoints and the player, leaving decisions to
 * subclasses through empty virtual hooks such as Update, PickNextWaypoint and AttackPlayer. Start
 * resolves the player transform into a static field shared by every instance, fetches the
 * Old_AIAnimation_Base component, faces the player and loads this enemy's AI tables from
 * Old_LevelData into three Arrays. MoveTowards steers, moves the controller and reports speed to
 * the animation component; doMove and do3DMove wrap it with an inverted result. setFlashTime arms
 * a flash timer and updateFlashStatus counts it down.
 */
using System;using System.Collections;using System.Collections.Generic;using UnityEngine;using Boo.Lang.Runtime;using UnityScript.Lang;using Array = UnityScript.Lang.Array;
[Serializable]
[RequireComponent(typeof(CharacterController))]
public class Old_EnemyAI_Base : MonoBehaviour
{
	protected Array AI_Data;

	protected Array AI_Attack_Wait_Action;

	protected Array AI_Attack_Action;

	protected float[] temp_data;

	protected float[] temp_wait_action;

	protected float[] temp_attack_action;

	protected int last_action;

	protected Array tempArray = new Array();

	/// <summary>
	/// Static, so the first instance to start while a Player-tagged object exists fills it, and
	/// later instances reuse it.
	/// </summary>
	[NonSerialized]
	protected static Transform target;

	public int enemyWayPointID;

	protected int enemyWayPointStepID;

	protected Vector3 waypointPosition;

	/// <summary>
	/// Latched true in MoveTowards once the enemy faces within 10 degrees of its goal; after that,
	/// a larger angle is read as having passed the waypoint.
	/// </summary>
	protected bool isForwarding;

	public int enemyID;

	protected Old_AIAnimation_Base aiAnimation;

	protected float rotationSpeed = 10F;

	protected float attackRange = 30F;

	protected float minumumStopRange = 0.5F;

	protected bool isPaused;

	public bool isflashable = true;

	public bool isFlashed;

	protected bool isFlashedReset;

	protected float flashTime;

	public int flashedTimeMin = (int)2.0F;

	public int flashedTimeReduction;

	protected int preStatus;

	protected int preAction;

	public virtual void Start ()
	{
		if (target == null) {
			if (GameObject.FindWithTag("Player")) {
				target = GameObject.FindWithTag("Player").transform;
				if (Debug.isDebugBuild) {
					Debug.Log(this.name + "-> EnemyAI_Base Start () target = " + target);
				}
			}
		}
		aiAnimation = GetComponent(typeof(Old_AIAnimation_Base)) as Old_AIAnimation_Base;
		transform.LookAt(target.transform);
		setAIData();
	}

	public virtual void setAIData ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log(name + "->EnemyAI_Base setAIData()");
		}
		// Two entries of the enemy row pick the AI table: the AI type selects the group and the AI
		// data selects an object[] in it. Element 0 holds the general data; elements 1 and 2, when
		// present, are the attack-wait and attack actions.
		int[] enemyData = Old_LevelData.getEnemyData(enemyID);
		object[] array = Old_LevelData.ENEMY_AI_DATA[enemyData[Old_LevelData.ENEMY_DATA_AI_TYPE]][enemyData[Old_LevelData.ENEMY_DATA_AI_DATA]];
		int index = 0;
		AI_Data = new Array();
		foreach (var data in (IEnumerable)array[0]) {
			AI_Data[index++] = data;
		}
		// A shorter entry leaves AI_Attack_Wait_Action and AI_Attack_Action as they were, so they
		// stay null unless filled earlier.
		if (array.Length > 1) {
			AI_Attack_Wait_Action = new Array();
			index = 0;
			foreach (var data in (IEnumerable)array[1]) {
				AI_Attack_Wait_Action[index++] = data;
			}
		}
		if (array.Length > 2) {
			AI_Attack_Action = new Array();
			index = 0;
			foreach (var data in (IEnumerable)array[2]) {
				AI_Attack_Action[index++] = data;
			}
		}
	}
	
	public virtual void Update () {}

	public virtual void resetActionData () {}

	public virtual void PickNextWaypoint ( bool useRange )
	{
	}

	public virtual bool doMove ( float speed )
	{
		// Inverted, so true means the enemy stopped on this call, either inside minumumStopRange
		// or after overshooting.
		return !MoveTowards(waypointPosition, speed);
	}
	
	public virtual bool do3DMove ( float speed )
	{
		return !MoveTowards(waypointPosition, speed, false, false);
	}

	public virtual bool CanSeeTarget ()
	{
		if (Vector3.Distance(transform.position, target.position) > attackRange) {
			return false;
		}
		RaycastHit hit;
		// The first collider on the line must belong to the target itself; any obstacle in between
		// yields false.
		return Physics.Linecast(transform.position, target.position, out hit) && hit.transform == target;
	}

	public virtual void AttackPlayer ()
	{
	}

	public virtual void RotateTowards ( Vector3 position )
	{
		Vector3 towardsVector = position - transform.position;
		towardsVector.y = 0;
		if (towardsVector.magnitude < 0.1F) {
			return;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(towardsVector), rotationSpeed * Time.deltaTime);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

	public virtual bool MoveTowards ( Vector3 position, float speed )
	{
		return MoveTowards(position, speed, true, true);
	}

	public virtual bool MoveTowards ( Vector3 position, float speed, bool useGravity, bool is2DMove )
	{
		Vector3 towardsVector = position - transform.position;
		float blendValue = 0;
		if (is2DMove) {
			towardsVector.y = 0;
		}
		if (!isForwarding) {
			if (Vector3.Angle(transform.forward, towardsVector) < 10) {
				isForwarding = true;
			}
		}
		if (towardsVector.magnitude < minumumStopRange) {
			aiAnimation.SetSpeed(0);
			return false;
		} else {
			if (isForwarding) {
				// Snaps x and z (and y in 3D mode) onto the goal instead of turning back, then
				// reports speed 0 and returns false.
				if (Vector3.Angle(transform.forward, towardsVector) > 10) {
					if (Debug.isDebugBuild) {
						Debug.LogWarning(this.name + "-> MoveTowards : Run over WayPoint!!!");
					}
					aiAnimation.SetSpeed(0);
					Vector3 newPosition = transform.position;
					newPosition.x = position.x;
					transform.position = newPosition;
					newPosition = transform.position;
					newPosition.z = position.z;
					transform.position = newPosition;
					if (!is2DMove) {
						newPosition = transform.position;
						newPosition.y = position.y;
						transform.position = newPosition;
					}
					return false;
				}
			}
			// The slerp fraction is rotationSpeed times frame time, e.g. 10 × 0.02 = 0.2 of the
			// remaining turn per frame; the euler reset then keeps only yaw.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(towardsVector), rotationSpeed * Time.deltaTime);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			if (is2DMove) {
				Vector3 relativePoint = transform.TransformDirection(Vector3.forward);
				// Moves only along the current facing, scaled by how well it points at the goal:
				// 60 degrees off gives a dot of 0.5 and half speed, and 90 or more gives 0.
				blendValue = Vector3.Dot(relativePoint, towardsVector.normalized);
				blendValue = Mathf.Clamp01(blendValue);
				towardsVector = relativePoint * speed * blendValue;
			} else {
				towardsVector = towardsVector.normalized * speed;
			}
			var cc = GetComponent(typeof(CharacterController)) as CharacterController;
			// SimpleMove takes a velocity and applies gravity itself, while Move takes a
			// displacement, hence the multiply by Time.deltaTime.
			if (useGravity) {
				cc.SimpleMove(towardsVector);
			} else {
				cc.Move(towardsVector * Time.deltaTime);
			}
			// In the 3D branch blendValue stays 0, so the animation speed sent there is 0.
			aiAnimation.SetSpeed((speed * blendValue));
			return true;
		}
	}

	public virtual void Pause ()
	{
		isPaused = true;
	}

	public virtual void Resume ()
	{
		isPaused = false;
	}

	public virtual void setFlashTime ( float time )
	{
		if (isflashable) {
			if (!(isFlashed)) {
				// Reset to -1 only on the first flash; a repeat flash while still flashed keeps
				// them and only restarts the timer.
				preStatus = -1;
				preAction = -1;
			}
			isFlashed = true;
			isFlashedReset = true;
			// Example: time 5 with reduction 1 gives 4; time 2 with reduction 1 gives 1, which is
			// raised to the minimum of 2.
			flashTime = Mathf.Max(time - flashedTimeReduction, flashedTimeMin);
		}
	}

	public virtual void updateFlashStatus ()
	{
		if (isFlashed) {
			// Counts down by frame time, so it tracks seconds only if called once per frame.
			flashTime -= Time.deltaTime;
			if (flashTime <= 0) {
				flashTime = 0;
				isFlashed = false;
			}
		}
	}

	public virtual bool Stop ()
	{
		return false;
	}
}
