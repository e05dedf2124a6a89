using System;
using UnityEngine;

/// <summary>
/// Action slots of the motorcycle, its rider and its gunner (AnimatorData table 10). Each id is
/// the left slot of a pair; the right one follows it.
/// </summary>
[Serializable]
public class AIAnimation_Motorcycle : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_RIDE = 0;
	[NonSerialized]
	public static int ANIMATION_IDLE = 2;
	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK = 4;
	[NonSerialized]
	public static int ANIMATION_ATTACK = 6;
	[NonSerialized]
	public static int ANIMATION_DEAD = 8;
	[NonSerialized]
	public static int ANIMATION_HURT = 10;
	[NonSerialized]
	public static int ANIMATION_FLASHED = 12;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME = 14;

	[NonSerialized]
	public static string[] playAni = new string[] { "Ride", "Ride", "Idle", "Idle", "Aim", "Aim", "Shot", "Shot",
		"Die1", "Die2", "Hurt1", "Hurt2", "Giddy", "Giddy", "Giddy", "Giddy" };

	public override void  Start ()
	{
		SetStateName(playAni);
		
		setMoveAction(ANIMATION_RIDE);
		setIdleAction(ANIMATION_RIDE);
		setDeadAction(ANIMATION_DEAD);
		setHurtAction(ANIMATION_HURT);
		setFlashedAction(ANIMATION_FLASHED);
		setFlashResumeAction(ANIMATION_FLASH_RESUME);
	}
}
