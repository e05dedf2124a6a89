/*
 * Moves an enemy with a CharacterController toward a waypoint or the player and reports its speed
 * to an Old_AIAnimation_Base1 component. The behaviour itself lives in subclasses that override
 * the empty Update, PickNextWaypoint, resetActionData and AttackPlayer. On Start it caches the
 * Player-tagged transform in a static field of this class, turns toward it and copies the enemy's
 * rows from Old_LevelData.ENEMY_AI_DATA. MoveTowards does the steering and moving and returns
 * whether it moved; setFlashTime and updateFlashStatus run a countdown that sets and clears
 * isFlashed.
 */
using System;using System.Collections;using System.Collections.Generic;using UnityEngine;using Boo.Lang.Runtime;using UnityScript.Lang;using Array = UnityScript.Lang.Array;
[Serializable]
[RequireComponent(typeof(CharacterController))]
public class Old_EnemyAI_Base1 : MonoBehaviour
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
	/// One value for every instance of this class and its subclasses; it is searched for only while
	/// still null.
	/// </summary>
	[NonSerialized]
	protected static Transform target;

	public int enemyWayPointID;

	protected int enemyWayPointStepID;

	protected Vector3 waypointPosition;

	/// <summary>
	/// Starts false; MoveTowards turns it on once the facing is within 10 degrees of the goal and
	/// relies on it to spot an overshoot.
	/// </summary>
	protected bool isForwarding;

	public int enemyID;

	protected Old_AIAnimation_Base1 aiAnimation;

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
		aiAnimation = GetComponent(typeof(Old_AIAnimation_Base1)) as Old_AIAnimation_Base1;
		transform.LookAt(target.transform);
		setAIData();
	}

	public virtual void setAIData ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log(name + "->EnemyAI_Base setAIData()");
		}
		int[] enemyData = Old_LevelData.getEnemyData(enemyID);
		// enemyData holds indices: the AI type entry picks the group in ENEMY_AI_DATA, and the AI
		// data entry picks an object[] inside it. Its first element is always read; the second and
		// third are read only if present.
		object[] array = Old_LevelData.ENEMY_AI_DATA[enemyData[Old_LevelData.ENEMY_DATA_AI_TYPE]][enemyData[Old_LevelData.ENEMY_DATA_AI_DATA]];
		int index = 0;
		AI_Data = new Array();
		// Each source is enumerated and written into a new Array, element by element, starting at
		// index 0.
		foreach (var data in (IEnumerable)array[0]) {
			AI_Data[index++] = data;
		}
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
		// Returns true on the call where the goal is reached or passed, and false while still
		// moving.
		return !MoveTowards(waypointPosition, speed);
	}
	
	public virtual bool do3DMove ( float speed )
	{
		// Uses no gravity and keeps the vertical difference, so the enemy heads straight at the
		// goal in all three axes.
		return !MoveTowards(waypointPosition, speed, false, false);
	}

	public virtual bool CanSeeTarget ()
	{
		// Beyond attackRange (30) it returns false without casting a line.
		if (Vector3.Distance(transform.position, target.position) > attackRange) {
			return false;
		}
		RaycastHit hit;
		return Physics.Linecast(transform.position, target.position, out hit) && hit.transform == target;
	}

	public virtual void AttackPlayer ()
	{
	}

	public virtual void RotateTowards ( Vector3 position )
	{
		Vector3 towardsVector = position - transform.position;
		towardsVector.y = 0;
		// Goals within 0.1 horizontally are ignored, so LookRotation never receives a near-zero
		// vector.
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
		// Within minumumStopRange (0.5) it counts as arrived: animation speed 0, no movement, and
		// false.
		if (towardsVector.magnitude < minumumStopRange) {
			aiAnimation.SetSpeed(0);
			return false;
		} else {
			if (isForwarding) {
				// Once latched, facing more than 10 degrees away means it has run past; the
				// position is set onto the goal instead of turning around.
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
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(towardsVector), rotationSpeed * Time.deltaTime);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			if (is2DMove) {
				// Forward-only motion: the blend is the clamped dot of facing and goal direction,
				// e.g. 30 degrees off gives about 0.87 of full speed.
				Vector3 relativePoint = transform.TransformDirection(Vector3.forward);
				blendValue = Vector3.Dot(relativePoint, towardsVector.normalized);
				blendValue = Mathf.Clamp01(blendValue);
				towardsVector = relativePoint * speed * blendValue;
			} else {
				towardsVector = towardsVector.normalized * speed;
			}
			var cc = GetComponent(typeof(CharacterController)) as CharacterController;
			// SimpleMove is velocity-based with gravity; Move needs a per-frame displacement, so
			// the velocity is scaled by Time.deltaTime.
			if (useGravity) {
				cc.SimpleMove(towardsVector);
			} else {
				cc.Move(towardsVector * Time.deltaTime);
			}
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
				// Cleared to -1 only when not already flashed, so repeated flashes keep these
				// values and only refresh the timer.
				preStatus = -1;
				preAction = -1;
			}
			isFlashed = true;
			isFlashedReset = true;
			// flashTime never drops below flashedTimeMin: time 3 with reduction 2 gives 1, so 2 is
			// used.
			flashTime = Mathf.Max(time - flashedTimeReduction, flashedTimeMin);
		}
	}

	public virtual void updateFlashStatus ()
	{
		if (isFlashed) {
			// When the countdown reaches zero it is clamped to 0 and isFlashed is cleared.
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
