using System;
using UnityEngine;

/// <summary>
/// Action slots of hostages, the VIP and kidnapped hostages (AnimatorData.Hostage). Each id is the
/// left slot of a pair; the right one follows it.
/// </summary>
[Serializable]
public class AIAnimation_Hostage : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_WALK = 0;
	[NonSerialized]
	public static int ANIMATION_IDLE = 2;
	[NonSerialized]
	public static int ANIMATION_WAVE = 4;
	/// <summary>
	/// A bool action: the VIP turns it on when hit and off when the fright ends.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_SCARE = 6;
	[NonSerialized]
	public static int ANIMATION_DEAD = 8;
	[NonSerialized]
	public static int ANIMATION_HURT = 10;
	[NonSerialized]
	public static int ANIMATION_FLASHED = 12;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME = 14;
	[NonSerialized]
	public static int ANIMATION_LIFT_MOVE_KIDNAPPED = 16;
	[NonSerialized]
	public static int ANIMATION_IDLE_KIDNAPPED = 18;
	[NonSerialized]
	public static int ANIMATION_WAVE_KIDNAPPED = 20;
	[NonSerialized]
	public static int ANIMATION_DEAD_KIDNAPPED = 22;
	[NonSerialized]
	public static int ANIMATION_FLASHED_KIDNAPPED = 24;
	[NonSerialized]
	public static int ANIMATION_FLASH_RESUME_KIDNAPPED = 26;

	[NonSerialized]
	public static string[] playAni = new string[] { "Walk", "Walk", "Idle", "Idle", "Thank", "Thank", "Hide", "Hide",
		"Die1", "Die2", "Hurt1", "Hurt2", "Giddy", "Giddy", "Giddy", "Giddy",
		"Lift", "Lift", "Idle2", "Idle2", "Thank", "Thank", "Die1", "Die2", "Giddy", "Giddy", "Giddy", "Giddy" };

	/// <summary>
	/// A kidnapped hostage replaces the move, idle, dead and flash actions with its own in its AI.
	/// </summary>
	public override void  Start ()
	{
		SetStateName(playAni);
		
		setMoveAction(ANIMATION_WALK);
		setIdleAction(ANIMATION_IDLE);
		setDeadAction(ANIMATION_DEAD);
		setHurtAction(ANIMATION_HURT);
		setFlashedAction(ANIMATION_FLASHED);
		setFlashResumeAction(ANIMATION_FLASH_RESUME);
	}
}
