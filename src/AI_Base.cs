/*
 * Base component for NPC AI: it shares one player target and GameControl across every instance,
 * walks the NPC along a group of EnemyWayPoints ordered by stepID, and moves it toward waypoints
 * each frame. It also tracks left and right attack permission, counts down flash stun time and
 * sends damage to the player or another model. Subclasses override the empty do_ hooks and the
 * attack callbacks and drive them from Update. setWayPoint must fill waypointGroup before Start,
 * because every Find method searches only that group. setProfile must run before setAIData.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AI_Base : MonoBehaviour
{
	protected UnityScript.Lang.Array AI_Data;
	protected UnityScript.Lang.Array AI_Attack_Wait_Action;
	protected UnityScript.Lang.Array AI_Attack_Action;
	protected float[] temp_data;
	protected float[] temp_wait_action;
	protected float[] temp_attack_action;
	protected int last_action;
	protected UnityScript.Lang.Array tempArray;
	[NonSerialized]
	protected static Transform target_Player;
	protected Transform target;
	[NonSerialized]
	protected static GameControl gameControl;
	public int enemyWayPointID;
	public int enemyWayPointStepID;
	protected EnemyWayPoint curWayPoint;
	protected Vector3 target_waypointPosition;
	protected Vector3 start_waypointPosition;
	protected bool target_x_Flag;
	protected bool target_z_Flag;
	protected Vector3 randomRange;
	protected bool isReverse;
	/// <summary>
	/// All FindNext, FindEnd, Find and isEndPoint lookups search only this list. The setWayPoint
	/// call replaces it.
	/// </summary>
	protected UnityScript.Lang.Array waypointGroup = new UnityScript.Lang.Array();
	public int NpcID;
	protected int[] Npc_Profile_Data;
	protected AIAnimation_Base aiAnimation;
	protected float rotationSpeed = 10;
	protected float attackRange = 30;
	protected float minumumStopRange = 0.02f;
	protected bool isPaused;
	public bool isflashable = true;
	public bool isFlashed;
	public bool isFlashResume;
	protected bool isFlashedReset;
	protected float flashTime;
	public int flashedTimeMin = 2;
	public int flashedTimeReduction;
	protected int preStatus;
	protected int preAction;
	protected bool isLookTarget;
	protected bool isContinuedLook;
	protected bool isDynamic;
	protected float dynamicSpeed = 1;
	protected bool isAttackableRight;
	protected bool isAttackableLeft;
	protected int currentSpeedIdx;
	protected float waveAttackHostageWeight;
	protected ModelHP hpScript;
	
	public virtual void Start()
	{
		// Done once per scene by the first instance. Later instances reuse the static fields.
		if(target_Player == null && ConstInstance.gameControl)
		{
			target_Player = ConstInstance.gameControl.transform;
			if(Debug.isDebugBuild) Debug.Log(name+"-> AI_Base Start () target = "+target);
			if(target_Player != null) 
			{
				gameControl = target_Player.GetComponentInChildren(typeof(GameControl)) as GameControl;
				
				if(Debug.isDebugBuild) Debug.Log(name+"-> AI_Base Start () gameControl = "+gameControl);
			}
		}
		
		target = target_Player;
		
		//Animation
		aiAnimation = GetComponent(typeof(AIAnimation_Base)) as AIAnimation_Base;
		if(Debug.isDebugBuild) Debug.Log(name+"-> AI_Base Start () aiAnimation = "+aiAnimation);
		
		//WayPoint	
		curWayPoint = Find(enemyWayPointID, enemyWayPointStepID);
		if(curWayPoint)
		{
			Vector3 position = transform.position;
			position.x = curWayPoint.transform.position.x;
			transform.position = position;
		
			position = transform.position;
			position.z = curWayPoint.transform.position.z;
			transform.position = position;
		
			position = transform.position;
			position.y = transform.position.y + curWayPoint.shiftHeight;
			transform.position = position;	
		}
		
		//Look (AI & Model)
		if(target)
		{
			if(isLookTarget)
				transform.LookAt(target);
			if(aiAnimation.hasModelAnimation)
				aiAnimation.SetLookAtTarget(target);
			if(aiAnimation.hasModelAnimation)
				aiAnimation.SetLookAtTarget(false);
			if(aiAnimation.modelBody)
				aiAnimation.setTarget(target);
		}
		
		//HP
		hpScript = GetComponent("ModelHP") as ModelHP;
		
		if(isDynamic)
		{
			// Dynamic AIs pick up the camera mover's moveDistance, which MoveTowards adds as a
			// sideways drift.
			GameObjectMove gom = Camera.main.GetComponent(typeof(GameObjectMove)) as GameObjectMove;
			dynamicSpeed = gom.moveDistance;
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void do_INIT() {}
	public virtual void do_ENTER() {}
	public virtual void do_FORWARD() {}
	public virtual void do_IDLE() {}
	public virtual void do_AWAKE() {}
	public virtual void do_WAIT_ATTACK() {}
	public virtual void do_SELECT_TARGET() {}
	public virtual void do_SELECT_POSTURE() {}
	public virtual void do_ATTACK() {}
	public virtual void do_DODGE() {}
	public virtual void do_SHIFT_DEFENCE() {}
	public virtual void do_SUPPLY() {}
	public virtual void do_RELOAD() {}
	public virtual void do_WITHDRAW() {}
	public virtual void do_RUNAWAY() {}
	public virtual void do_INTERRUPT() {}
	public virtual void do_FLASH() {}
	public virtual void do_HELP() {}
	public virtual void do_HIT() {}
	public virtual void do_AFRAID() {}
	public virtual void do_THANKS() {}
	public virtual void goNext() {}
	public virtual void resetActionData() {}
	public virtual void resetALL() {}
	public virtual bool doFlyMove(float speed) { return false; }
	public virtual int getTargetStatus() { return 0; }
	public virtual void setTargetStatus(int _targetedStatus) {}
	
	public virtual void checkTarget()
	{
		if(!target)
			target = target_Player;
	}
	
	public virtual void setAttack(bool _isAttackable, bool isLeft)
	{
		// The state before the change is captured so that start_Attack runs only when neither side
		// was attackable and one becomes so. stop_Attack runs only when the last attackable side
		// turns off. For example, with left true and right false, setting right true calls
		// nothing.
		bool isOriginalAttackable = checkAttackable();
		if(isLeft)
			isAttackableLeft = _isAttackable;
		else
			isAttackableRight = _isAttackable;
		
		if(!isOriginalAttackable && _isAttackable != false)
		{
			start_Attack();
			if(Debug.isDebugBuild) Debug.Log(name+"-> start Attack");
		}
		else if(isOriginalAttackable && checkAttackable() == false)
		{
			stop_Attack();
			if(Debug.isDebugBuild) Debug.Log(name+"-> stop Attack");
		}
	}
	
	public virtual bool checkAttackable()
	{
		bool att = isAttackableRight;
		if(!att)
		{
			att = isAttackableLeft;
		}

		return att;
	}
	
	public virtual void start_Attack()
	{
	
	}
	
	public virtual void stop_Attack()
	{
	
	}
	
	public virtual void setDynamic(bool _isDynamic) { isDynamic = _isDynamic; }
	
	public virtual void setLook(bool _isLookTarget, bool _isContinuedLook)
	{
		isLookTarget = _isLookTarget;
		isContinuedLook = _isContinuedLook;
	}
	
	public virtual void setProfile(int[] npc_profile_data) { Npc_Profile_Data = npc_profile_data; }
	
	public virtual void setAIData(int AI_Idx)
	{
		// Element 2 of the profile is the key passed to LevelData. Entry 0 is required, while
		// entries 1 and 2 (wait and attack actions) are copied only when present.
		UnityScript.Lang.Array tmpData = LevelData.getAIData(Npc_Profile_Data[2], AI_Idx);
		AI_Data = new UnityScript.Lang.Array(new object[]{tmpData[0]});
		if(tmpData.length>1) AI_Attack_Wait_Action = new UnityScript.Lang.Array(new object[]{tmpData[1]});
		if(tmpData.length>2) AI_Attack_Action = new UnityScript.Lang.Array(new object[]{tmpData[2]});
	}
	
	/// <summary>
	/// The percentage becomes a fraction, so 75 gives 0.75.
	/// </summary>
	public virtual void setWaveAttackHostageWeight(int weight) { waveAttackHostageWeight = weight/100.0f; }
		
	public virtual void setWayPoint(int pointIdx)
	{
		// A packed point index is split into a path ID and a step. Any non-zero starting step
		// makes the NPC walk toward lower steps.
		enemyWayPointID = EnemyWayPoint.getPointID(pointIdx);
		enemyWayPointStepID = EnemyWayPoint.getStepID(pointIdx);
		
		isReverse = (enemyWayPointStepID != 0);
		
		waypointGroup = new UnityScript.Lang.Array();
		foreach(EnemyWayPoint w in (IEnumerable)EnemyWayPoint.waypointHashtable[enemyWayPointID])
		{
			waypointGroup.Add(w);
		}
		if(Debug.isDebugBuild) Debug.Log("setWayPoint waypointGroup = "+waypointGroup);
	}
	
	public virtual int getWayPointIdx()
	{
		int pointIdx = EnemyWayPoint.getPointIdx(enemyWayPointID, enemyWayPointStepID);
		if(Debug.isDebugBuild) Debug.Log("getWayPoint pointIdx = "+pointIdx);
		return pointIdx;
	}

	public virtual void PickNextWaypoint(bool useRange)
	{
		curWayPoint = FindNext(enemyWayPointID, enemyWayPointStepID, isReverse);
		setWaypoint(useRange);
	}
	
	public virtual void setWaypoint(bool useRange)	{	setWaypoint(useRange, true);	}
	
	public virtual void setWaypoint(bool useRange, bool lookAtTarget)
	{
		// The current position becomes the segment start used by doMove, and the step ID is kept
		// in step with the new waypoint.
		start_waypointPosition = transform.position;
		enemyWayPointStepID = curWayPoint.stepID;
		
		
		if(Debug.isDebugBuild) Debug.Log(name+"->PickNextWaypoint curWayPoint = "+curWayPoint);
		
		target_waypointPosition = curWayPoint.transform.position;
		if(useRange)
		{
			// The target is shifted along the line between NPC and waypoint by a random amount
			// within ±randomRange, so it can land short of or past the point.
			randomRange = (transform.position - target_waypointPosition).normalized * UnityEngine.Random.Range(-curWayPoint.randomRange, curWayPoint.randomRange);
			target_waypointPosition = target_waypointPosition + randomRange;
		}
		else
			randomRange = Vector3.zero;
		
		Vector3 dif = start_waypointPosition - target_waypointPosition;
		
		// Records which side of the target the start lies on, per axis, so subclasses can detect
		// when they have crossed it.
		target_x_Flag = dif.x >= 0 ? true : false;
		target_z_Flag = dif.z >= 0 ? true : false;
		
		if(lookAtTarget)
			transform.LookAt(new Vector3(target_waypointPosition.x, transform.position.y, target_waypointPosition.z));
	}
	
	public virtual int FindNextID(int pointID, int stepID) { return FindNextID(pointID, stepID, false); }
	
	public virtual int FindNextID(int pointID, int stepID, bool reverse) { return FindNext(pointID, stepID, reverse).stepID; }

	public virtual EnemyWayPoint FindNext(int pointID, int stepID) { return FindNext(pointID, stepID, false, false); }
	
	public virtual EnemyWayPoint FindNext(int pointID, int stepID, bool reverse) { return FindNext(pointID, stepID, reverse, false); }
	
	public virtual EnemyWayPoint FindNext(int pointID, int stepID, bool reverse, bool continueFind)
	{
		EnemyWayPoint closestRootObject = null;
		// 99 and -1 mark "nothing found". A forward search only considers steps below 99, and a
		// reverse search only steps above -1.
		int closestStepID = (reverse ? -1 : 99);
		foreach(EnemyWayPoint waypoint in waypointGroup)
		{
			if(reverse)
			{
				if(waypoint.stepID < stepID && waypoint.stepID > closestStepID)
				{
					closestStepID = waypoint.stepID;
					closestRootObject = waypoint;
				}
			}
			else
			{
				if(waypoint.stepID > stepID && waypoint.stepID < closestStepID)
				{
					closestStepID = waypoint.stepID;
					closestRootObject = waypoint;
				}	
			}
		}
		
		// If no step lies in the search direction, the search wraps. Forward goes back to step 0
		// and reverse goes to the highest step. With continueFind set, it instead searches once in
		// the opposite direction. For steps {0,2,5}, forward from 2 gives 5, and forward from 5
		// gives step 0.
		return ((closestStepID != (!reverse ? 99 : -1)) ? closestRootObject :
		(!continueFind ? (!reverse ? Find(pointID, 0) : FindEnd(pointID)) : FindNext(pointID, stepID, !reverse, false)));
	}
	
	/// <summary>
	/// Same search, but only waypoints whose flag_Dodge_Setting equals movingStatus count. If none
	/// matches, it falls back to the waypoint at the current step rather than wrapping.
	/// </summary>
	public virtual EnemyWayPoint FindNext(int pointID, int stepID, bool reverse, bool continueFind, int movingStatus)
	{
		EnemyWayPoint closestRootObject = null;
		int closestStepID = !reverse ? 99 : -1;
		foreach(EnemyWayPoint waypoint in waypointGroup)
		{
			if(waypoint.flag_Dodge_Setting == movingStatus)
			{
				if(reverse)
				{
					if(waypoint.stepID < stepID && waypoint.stepID > closestStepID)
					{
						closestStepID = waypoint.stepID;
						closestRootObject = waypoint;
					}
				}
				else
				{
					if(waypoint.stepID > stepID && waypoint.stepID < closestStepID)
					{
						closestStepID = waypoint.stepID;
						closestRootObject = waypoint;
					}	
				}
			}
		}
		
		if(Debug.isDebugBuild) Debug.Log("FindNext closestID = "+closestStepID);
		
		return ((closestStepID != (!reverse ? 99 : -1)) ? closestRootObject :
		(!continueFind ? Find(pointID, stepID) : FindNext(pointID, stepID, !reverse, false, movingStatus)));
	}
	
	public virtual EnemyWayPoint FindEnd(int pointID) { return FindEnd(pointID, false); }
	/// <summary>
	/// Reverse travel ends at step 0, while forward travel ends at the highest step in the group.
	/// If the group has only step 0, the forward branch returns null.
	/// </summary>
	public virtual EnemyWayPoint FindEnd(int pointID, bool reverse)
	{
		if(reverse)
		{
			return Find(pointID, 0);
		}
		else
		{
			EnemyWayPoint closestRootObject = null;
			int closestStepID = 0;
			foreach(EnemyWayPoint waypoint in waypointGroup)
			{
				if(waypoint.stepID > closestStepID)
				{
					closestStepID = waypoint.stepID;
					closestRootObject = waypoint;
				}
			}
			
			return closestRootObject;
		}
	}
	
	public virtual int FindReturnPointID(int returnPointID, bool reverse)
	{
		// Find the closest one
		int closestStepID = !reverse ? 99 : -1;
		
		if(Debug.isDebugBuild) Debug.Log("FindReturnPointID returnPointID = "+returnPointID);
		if(Debug.isDebugBuild) Debug.Log("FindReturnPointID reverse = "+reverse);
		
		foreach(EnemyWayPoint waypoint in waypointGroup)
		{
			// Only turn points, exit points and step 0 can be return targets. If none lies in the
			// direction of travel, the given step is returned and the travel direction is flipped.
			if(waypoint.flag_Dodge_Setting == EnemyWayPoint.DODGE_SETTING_TURN_POINT || waypoint.Exit_Point || waypoint.stepID == 0)
			{
				if(reverse)
				{
					if(waypoint.stepID < returnPointID && waypoint.stepID > closestStepID)
					{
						closestStepID = waypoint.stepID;
					}
				}
				else
				{
					if(waypoint.stepID > returnPointID && waypoint.stepID < closestStepID)
					{
						closestStepID = waypoint.stepID;
					}	
				}
			}
		}
		
		if(Debug.isDebugBuild) Debug.Log("FindReturnPointID closestID = "+closestStepID);
		
		if(closestStepID == (!reverse ? 99 : -1))
		{
			closestStepID = returnPointID;
			isReverse = !isReverse;
		}
		
		return closestStepID;
	}
	
	public virtual EnemyWayPoint Find(int pointIdx) { return Find(EnemyWayPoint.getPointID(pointIdx), EnemyWayPoint.getStepID(pointIdx)); }
	
	/// <summary>
	/// Matches on stepID alone within waypointGroup. pointID is not consulted, and null comes back
	/// when no step matches.
	/// </summary>
	public virtual EnemyWayPoint Find(int pointID, int stepID)
	{
		foreach(EnemyWayPoint waypoint in waypointGroup)
		{
			if(waypoint.stepID == stepID)
				return waypoint;
		}
		
		return null;
	}
	
	public virtual bool isEndPoint(int pointID, int stepID) { return isEndPoint(pointID, stepID, false); }

	/// <summary>
	/// In reverse the end is step 0. Forward, a step is the end when no waypoint in the group has a
	/// higher step.
	/// </summary>
	public virtual bool isEndPoint(int pointID, int stepID, bool reverse)
	{
		if(reverse)
		{
			return (stepID == 0);
		}
		else
		{
			foreach(EnemyWayPoint waypoint in waypointGroup)
			{
				if(waypoint.stepID > stepID)
				{
					return false;
				}
			}
			
			return true;
		}
	}
	
	public virtual bool doMove(float speed)	// Move around position
	{
		// Negates MoveTowards, so true means the waypoint has been reached or overrun.
		// Follow_Camera waypoints are chased at their live position plus the stored random offset
		// instead of the fixed target.
		return !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ? target_waypointPosition : curWayPoint.transform.position + randomRange, speed, true, true, true, true);
	}
	
	/// <summary>
	/// Same as doMove, but the animation speed is not zeroed on arrival. The changeAction parameter
	/// is not passed on.
	/// </summary>
	public virtual bool doHideMove(float speed, bool changeAction)	// Move around position
	{
		return !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ? target_waypointPosition : curWayPoint.transform.position + randomRange, speed, true, true, true, false);
	}
	
	public virtual bool doMove(float speed, bool checkAngle)	// Move around position
	{
		return !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ? target_waypointPosition : curWayPoint.transform.position + randomRange, speed, true, true, checkAngle, true);
	}
	
	public virtual bool do3DMove(float speed)	// Move around position
	{
		// Moves freely in 3D without gravity, along the straight direction to the target.
		return !MoveTowards(start_waypointPosition, !curWayPoint.Follow_Camera ? target_waypointPosition : curWayPoint.transform.position + randomRange, speed, false, false);
	}
	
	public virtual bool CanSeeTarget()
	{
		checkTarget();
		
		// The target is seen only when it is within attackRange and the first collider hit by a
		// line cast from the NPC is the target itself.
		if(Vector3.Distance(transform.position, target.position) <= attackRange)
		{
			RaycastHit hit;
			return Physics.Linecast(transform.position, target.position, out hit) && hit.transform==target;
		}
		
		return false;
	}
	
	public virtual void AttackPlayer()
	{
	
	}
	
	public virtual void RotateTowards(Vector3 position)
	{
		Vector3 vec = position-transform.position;
		// Flattened so that the NPC only yaws. Targets closer than 0.1 horizontally are ignored to
		// avoid spinning in place.
		vec.y = 0;
		
		if(vec.magnitude >= 0.1f)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vec), rotationSpeed*Time.deltaTime);
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		}
	}

	public virtual bool MoveTowards(Vector3 startPosition, Vector3 targetPosition, float speed)
	{
		return MoveTowards(startPosition, targetPosition, speed, true, true, true, true);
	}
	public virtual bool MoveTowards(Vector3 startPosition, Vector3 targetPosition, float speed, bool useGravity, bool is2DMove)
	{
		return MoveTowards(startPosition, targetPosition, speed, useGravity, is2DMove, true, true);
	}
	
	/// <summary>
	/// Returns true while still travelling. It returns false when already within minumumStopRange
	/// or when this frame's step would overrun the target, in which case stopMove snaps the NPC
	/// onto it.
	/// </summary>
	public virtual bool MoveTowards(Vector3 startPosition, Vector3 targetPosition, float speed, bool useGravity, bool is2DMove, bool checkAngle, bool changeAction)	// Move around position
	{
		Vector3 moveDirection = targetPosition - transform.position;
		if(is2DMove)
			moveDirection.y = 0;
		bool touchPoint = false;
		float dirWeight = 0;
		
		if(moveDirection.magnitude < minumumStopRange)
		{
			if(changeAction) aiAnimation.SetSpeed(0);
			
			return false;
		}
		else
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(moveDirection), rotationSpeed*Time.deltaTime);
			// Pitch and roll are cleared so that only the heading turns.
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
			
			Vector3 motion;
			
			if(is2DMove)
			{
				Vector3 forward = transform.TransformDirection(Vector3.forward);
				dirWeight = Vector3.Dot(forward, moveDirection.normalized);
				// Forward speed is scaled by how well the NPC faces the target. A target at 90
				// degrees gives a dot of 0, so the NPC only turns. With checkAngle off, it moves
				// at full speed regardless of facing.
				dirWeight = checkAngle ? Mathf.Clamp01(dirWeight) : 1;
			
				motion = forward * speed * dirWeight;
			}
			else
				motion = moveDirection.normalized * speed;
			
			// For dynamic AIs on Follow_Camera waypoints, a per-frame sideways drift of
			// ±dynamicSpeed is added, with the sign chosen by the animation direction.
			Vector3 move = moveDirection + (!isDynamic ? Vector3.zero : !curWayPoint.Follow_Camera ? Vector3.zero : new Vector3(aiAnimation.getDirection()!=0 ? -dynamicSpeed : dynamicSpeed, 0, 0))*Time.deltaTime;
			
			// Check move overrun WayPoint			
			if(motion.magnitude * Time.deltaTime >= move.magnitude)
			{
				touchPoint = true;
			}
			
			CharacterController controller = GetComponent(typeof(CharacterController)) as CharacterController;
			if(controller)
				if(useGravity)
					controller.SimpleMove(motion);
				else
				{
					controller.Move(motion * Time.deltaTime);
					transform.position = transform.position - motion.y * Physics.gravity * Time.deltaTime;
				}
			else
			{
				transform.position = transform.position + motion * Time.deltaTime;
					
				if(useGravity)
					transform.position = transform.position + Physics.gravity * Time.deltaTime;
			}
			
			aiAnimation.SetSpeed(speed*dirWeight);
			
			if(touchPoint)
			{
				// stopMove sets the final position directly, and false is returned so that callers
				// treat the point as reached.
				stopMove(targetPosition, is2DMove, changeAction);
				return false;
			}
			
			return true;
		}
	}
	
	public virtual void stopMove(Vector3 targetPosition, bool is2DMove, bool changeAction)
	{
		if(Debug.isDebugBuild) Debug.LogWarning(name+"-> MoveTowards : Run over WayPoint!!!");
		if(changeAction) aiAnimation.SetSpeed(0);
		
		Vector3 position = transform.position;
		// x and z are always snapped, while y is snapped only for 3D moves so that ground height
		// is kept in 2D moves.
		position.x = targetPosition.x;
		transform.position = position;
		
		position = transform.position;
		position.z = targetPosition.z;
		transform.position = position;
		
		if(!is2DMove)
		{
			position = transform.position;
			position.y = targetPosition.y;
			transform.position = position;
		}
	}
	
	public virtual void Pause()
	{
		isPaused = true;
	}
	
	public virtual void Resume()
	{
		isPaused = false;
	}
		
	public virtual void do_DEAD()
	{
		Destroy(this);
	}
	
	public virtual int getHP() { return (int)hpScript.getHP(); }
	
	public virtual void setFlashTime(float time)
	{
		if(isflashable)
		{
			// The remembered status and action are cleared only when a new flash starts, not when
			// an ongoing one is extended.
			if(!isFlashed)
			{
				preStatus = -1;
				preAction = -1;
			}
			
			isFlashed = true;
			isFlashedReset = true;
			isFlashResume = false;
			// Duration is shortened by flashedTimeReduction but never below flashedTimeMin. For
			// example, 5 with reduction 1 gives 4, while 2 gives max(1,2) = 2.
			flashTime = Mathf.Max(time-flashedTimeReduction, flashedTimeMin);
		}
	}
	
	public virtual void updateFlashStatus()
	{
		if(isFlashed)
		{
			flashTime -= Time.deltaTime;
			if(flashTime <= 0)
			{
				flashTime = 0;
				isFlashed = false;
			}
			else if(!isFlashResume && flashTime <= 1)
			{
				isFlashResume = true;
				aiAnimation.Play(aiAnimation.getState(aiAnimation.getFlashedAction()), 1f, false);
			}
		}
	}
	
	public virtual bool Stop() { return false; }
	
	public virtual void setAnimatePhysics(bool OnOff) { aiAnimation.setAnimatePhysics(OnOff); }
	
	public virtual void applyDamage(float _damage)
	{
		checkTarget();
		// Damage to the tagged player goes through GameControl. Any other target must carry a
		// ModelHP.
		if(target.gameObject.tag == "Player")
		{
			gameControl.applyDamage(_damage);
		}
		else
		{
			ModelHP _hpScript = target.GetComponent("ModelHP") as ModelHP;
			_hpScript.applyDamage(_damage);
		}
	}
	
	public virtual void applyStageHitPoint(int _mode)
	{
		switch(_mode)
		{
			// Modes 0 and 4 add no stage hit point, and every other mode does.
			case 0 :
			case 4 :
				break;
				
			default :
				gameControl.applyStageHitPoint();
				break;
		}
	}
}
