/*
 * Supplies the name table for an Old_AIAnimation_Base1 enemy, with a single name per entry instead
 * of a list. Start registers the table with the base, then the move, idle, dead, flashed and
 * flash-resume indices. The ANIMATION_* statics number the sixteen entries 0 to 15 by adding one
 * to the field above, and the unsuffixed aliases pick the first of each pair.
 */
using System;using System.Collections;using System.Collections.Generic;using UnityEngine;using Boo.Lang.Runtime;using UnityScript.Lang;
[Serializable]
public class Old_AIAnimation_Forward1 : Old_AIAnimation_Base1
{
	
	public override void Start ()
	{
		// The table goes in before the indices; with these values move is 6 ("Run"), idle 2
		// ("Aim"), dead 10 ("Die1"), flashed 12 ("Giddy") and flash-resume 14 ("Wake").
		SetStateName(playAni);
		setMoveAction(ANIMATION_MOVE);
		setIdleAction(ANIMATION_IDLE);
		setDeadAction(ANIMATION_DEAD);
		setFlashedAction(ANIMATION_FLASHED);
		setFlashResumeAction(ANIMATION_FLASHRESUME);
	}

	[NonSerialized]
	public static int ANIMATION_ATTACK_LEFT;

	/// <summary>
	/// Each pair shares a name except the dead pair, where index 10 is "Die1" and 11 is "Die2";
	/// ANIMATION_DEAD picks the first.
	/// </summary>
	[NonSerialized]
	public static string[] playAni = new string[]{"Shot", "Shot", "Aim", "Aim", "Reload", "Reload", "Run", "Run", "Load", "Load", "Die1", "Die2", "Giddy", "Giddy", "Wake", "Wake"};

	/// <summary>
	/// Static initializers run top to bottom, so this reads ANIMATION_ATTACK_LEFT's default 0 and
	/// yields 1; reordering the chain would shift every later index.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_ATTACK_RIGHT = ANIMATION_ATTACK_LEFT + 1;

	[NonSerialized]
	public static int ANIMATION_IDLE_LEFT = ANIMATION_ATTACK_RIGHT + 1;

	[NonSerialized]
	public static int ANIMATION_IDLE_RIGHT = ANIMATION_IDLE_LEFT + 1;

	[NonSerialized]
	public static int ANIMATION_RELOAD_LEFT = ANIMATION_IDLE_RIGHT + 1;

	[NonSerialized]
	public static int ANIMATION_RELOAD_RIGHT = ANIMATION_RELOAD_LEFT + 1;

	[NonSerialized]
	public static int ANIMATION_MOVE_LEFT = ANIMATION_RELOAD_RIGHT + 1;

	[NonSerialized]
	public static int ANIMATION_MOVE_RIGHT = ANIMATION_MOVE_LEFT + 1;

	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_LEFT = ANIMATION_MOVE_RIGHT + 1;

	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK_RIGHT = ANIMATION_WAIT_ATTACK_LEFT + 1;

	[NonSerialized]
	public static int ANIMATION_DEAD_1 = ANIMATION_WAIT_ATTACK_RIGHT + 1;

	[NonSerialized]
	public static int ANIMATION_DEAD_2 = ANIMATION_DEAD_1 + 1;

	[NonSerialized]
	public static int ANIMATION_FLASHED_LEFT = ANIMATION_DEAD_2 + 1;

	[NonSerialized]
	public static int ANIMATION_FLASHED_RIGHT = ANIMATION_FLASHED_LEFT + 1;

	[NonSerialized]
	public static int ANIMATION_FLASHRESUME_LEFT = ANIMATION_FLASHED_RIGHT + 1;

	[NonSerialized]
	public static int ANIMATION_FLASHRESUME_RIGHT = ANIMATION_FLASHRESUME_LEFT + 1;

	[NonSerialized]
	public static int ANIMATION_ATTACK = ANIMATION_ATTACK_LEFT;

	[NonSerialized]
	public static int ANIMATION_IDLE = ANIMATION_IDLE_LEFT;

	[NonSerialized]
	public static int ANIMATION_RELOAD = ANIMATION_RELOAD_LEFT;

	[NonSerialized]
	public static int ANIMATION_MOVE = ANIMATION_MOVE_LEFT;

	[NonSerialized]
	public static int ANIMATION_WAIT_ATTACK = ANIMATION_WAIT_ATTACK_LEFT;

	[NonSerialized]
	public static int ANIMATION_DEAD = ANIMATION_DEAD_1;

	[NonSerialized]
	public static int ANIMATION_FLASHED = ANIMATION_FLASHED_LEFT;

	[NonSerialized]
	public static int ANIMATION_FLASHRESUME = ANIMATION_FLASHRESUME_LEFT;

	[NonSerialized]
	static int ANIMATION_TOTAL_COUNT = ANIMATION_DEAD_2 + 1;
}
