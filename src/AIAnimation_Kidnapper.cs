using System;
using UnityEngine;

/// <summary>
/// Action slots of the kidnapper who holds a hostage on a lift (AnimatorData table 9). Each id is
/// the left slot of a pair; the right one follows it.
/// </summary>
[Serializable]
public class AIAnimation_Kidnapper : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE = 0;
	[NonSerialized]
	public static int ANIMATION_IDLE = 2;
	[NonSerialized]
	public static int ANIMATION_ATTACK_POSTURE = 4;
	[NonSerialized]
	public static int ANIMATION_ATTACK = 6;
	[NonSerialized]
	public static int ANIMATION_RELOAD = 8;
	[NonSerialized]
	public static int ANIMATION_HOSTAGE_DIE = 10;
	[NonSerialized]
	public static int ANIMATION_DEAD = 12;
	[NonSerialized]
	public static int ANIMATION_HURT = 14;
	[NonSerialized]
	public static int ANIMATION_FLASHED = 16;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME = 18;

	[NonSerialized]
	public static string[] playAni = new string[] { "Lift", "Lift", "Idle", "Idle", "Aim", "Aim", "Shot", "Shot",
		"Reload", "Reload", "Hostage Die", "Hostage Die", "Die1", "Die2", "Hurt1", "Hurt2", "Giddy", "Giddy", "Giddy", "Giddy" };

	public override void  Start ()
	{
		SetStateName(playAni);
		
		setMoveAction(ANIMATION_LIFT_MOVE);
		setIdleAction(ANIMATION_IDLE);
		setDeadAction(ANIMATION_DEAD);
		setHurtAction(ANIMATION_HURT);
		setFlashedAction(ANIMATION_FLASHED);
		setFlashResumeAction(ANIMATION_FLASH_RESUME);
	}
}
