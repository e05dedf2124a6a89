using System;
using UnityEngine;

/// <summary>
/// Action slots of the armed enemies (AnimatorData gun table). Each id is the left slot of a pair;
/// the right one follows it. The ids are also the animation numbers in the AI attack data.
/// </summary>
[Serializable]
public class AIAnimation_Enemy : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_MOVE = 0;
	[NonSerialized]
	public static int ANIMATION_IDLE = 2;
	[NonSerialized]
	public static int ANIMATION_ATTACK_POSTURE = 4;
	[NonSerialized]
	public static int ANIMATION_ATTACK = 6;
	[NonSerialized]
	public static int ANIMATION_LOAD = 8;
	[NonSerialized]
	public static int ANIMATION_RELOAD = 10;
	/// <summary>
	/// Awake enemies wait hidden and rise to attack.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_AWAKE_IDLE = 12;
	[NonSerialized]
	public static int ANIMATION_AWAKE = 14;
	[NonSerialized]
	public static int ANIMATION_HIDE_OVER = 16;
	[NonSerialized]
	public static int ANIMATION_SIDE_HIDE = 18;
	[NonSerialized]
	public static int ANIMATION_ROLL_MOVE = 20;
	[NonSerialized]
	public static int ANIMATION_SIDE_MOVE = 22;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE = 24;
	[NonSerialized]
	public static int ANIMATION_DEAD = 26;
	[NonSerialized]
	public static int ANIMATION_HURT = 28;
	[NonSerialized]
	public static int ANIMATION_FLASHED = 30;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME = 32;

	/// <summary>
	/// Flashed and resume share Giddy (ramped up, then down); their ids differ so the AI can tell
	/// which one is current.
	/// </summary>
	[NonSerialized]
	public static string[] playAni = new string[] { "Run Left", "Run Right", "Idle", "Idle", "Aim", "Aim", "Shot", "Shot",
		"Load", "Load", "Reload", "Reload", "Hide", "Hide", "Hide Over", "Hide Over", "Hide Over", "Hide Over",
		"Hide Left", "Hide Right", "Roll", "Roll", "Run Left", "Run Right", "Lift", "Lift",
		"Die1", "Die2", "Hurt1", "Hurt2", "Giddy", "Giddy", "Giddy", "Giddy" };

	public override void  Start ()
	{
		SetStateName(playAni);
		
		setMoveAction(ANIMATION_MOVE);
		setIdleAction(ANIMATION_IDLE);
		setDeadAction(ANIMATION_DEAD);
		setHurtAction(ANIMATION_HURT);
		setFlashedAction(ANIMATION_FLASHED);
		setFlashResumeAction(ANIMATION_FLASH_RESUME);
	}
}
