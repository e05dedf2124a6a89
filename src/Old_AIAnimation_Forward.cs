/*
 * Maps each animation role of one enemy type to a string of names and hands that table to the base
 * class on Start. It also passes the indices to use for moving, idling, dying, being flashed and
 * recovering. The ANIMATION_* statics are consecutive indices into playAni, each built by adding
 * one to the field declared above it. The unsuffixed aliases pick the LEFT or first variant of
 * each pair.
 */
using System;using System.Collections;using System.Collections.Generic;using UnityEngine;using Boo.Lang.Runtime;using UnityScript.Lang;
[Serializable]
public class Old_AIAnimation_Forward : Old_AIAnimation_Base
{
	
	public override void Start ()
	{
		// The table is passed first, so the indices set next refer into it; for example
		// ANIMATION_MOVE is 6, which selects "hold_assault,run,run top".
		SetStateName(playAni);
		setMoveAction(ANIMATION_MOVE);
		setIdleAction(ANIMATION_IDLE);
		setDeadAction(ANIMATION_DEAD);
		setFlashedAction(ANIMATION_FLASHED);
		setFlashResumeAction(ANIMATION_FLASHRESUME);
	}

	/// <summary>
	/// Left at its default 0, which anchors the chain: every index below is this value plus its
	/// distance down the chain.
	/// </summary>
	[NonSerialized]
	public static int ANIMATION_ATTACK_LEFT;

	/// <summary>
	/// Sixteen entries, one for each index from 0 to 15; each is a comma-separated list of names,
	/// and here both members of each LEFT/RIGHT pair hold the same string.
	/// </summary>
	[NonSerialized]
	public static string[] playAni = new string[]{"stand,aim_assault,shot_assault", "stand,aim_assault,shot_assault", "stand,aim_assault,idle", "stand,aim_assault,idle", "stand,change_assault", "stand,change_assault", "hold_assault,run,run top", "hold_assault,run,run top", "stand,load_assault", "stand,load_assault", "stand,aim_assault,hurt2", "stand,aim_assault,hurt2", "stand,reload_assault", "stand,reload_assault", "kneel,aim_assault,hurt1", "kneel,aim_assault,hurt1"};

	/// <summary>
	/// C# runs static initializers in textual order, so each field must stay below the one it adds
	/// to; moved above its source, it would read 0 and shift every later index.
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
