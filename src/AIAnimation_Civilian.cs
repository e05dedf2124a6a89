/*
 * Sets up the animation base for a civilian. Start loads twelve clip names in which each action
 * uses an even index plus the odd index after it, and facing direction picks between the two. Move
 * and idle share the "Run" pair, death picks between "Die1" and "Die2", and the flashed action
 * points at the "Giddy" pair. Hurt is set to -1, so playHurt never plays for civilians.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAnimation_Civilian : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_MOVE_LEFT = 0;
    [NonSerialized]
    public static int ANIMATION_MOVE_RIGHT = 1;
    [NonSerialized]
    public static int ANIMATION_ACTION_LEFT = 2;
    [NonSerialized]
    public static int ANIMATION_ACTION_RIGHT = 3;
	[NonSerialized]
    public static int ANIMATION_ACTION2_LEFT = 4;
    [NonSerialized]
    public static int ANIMATION_ACTION2_RIGHT = 5;
    [NonSerialized]
    public static int ANIMATION_ACTION3_LEFT = 6;
    [NonSerialized]
    public static int ANIMATION_ACTION3_RIGHT = 7;
    [NonSerialized]
    public static int ANIMATION_DEAD_1 = 8;
    [NonSerialized]
    public static int ANIMATION_DEAD_2 = 9;
    [NonSerialized]
    public static int ANIMATION_FLASHED_LEFT = 10;
    [NonSerialized]
    public static int ANIMATION_FLASHED_RIGHT = 11;
    
    [NonSerialized]
    private static int ANIMATION_TOTAL_COUNT = (ANIMATION_FLASHED_RIGHT + 1);

    /// <summary>
    /// These aliases serve as action bases, and getDirection adds 0 or 1 to reach the left or right
    /// entry. For example, ANIMATION_ACTION 2 becomes index 3 when the direction is 1.
    /// </summary>
    [NonSerialized]
    public static int ANIMATION_MOVE = ANIMATION_MOVE_LEFT;
    [NonSerialized]
    public static int ANIMATION_ACTION = ANIMATION_ACTION_LEFT;
    [NonSerialized]
    public static int ANIMATION_DEAD = ANIMATION_DEAD_1;
    [NonSerialized]
    public static int ANIMATION_FLASHED = ANIMATION_FLASHED_LEFT;

    [NonSerialized]
    public static string[] playAni = new string[] { "Run", "Run", "Action", "Action", "Action2", "Action2", "Action3", "Action3", "Die1", "Die2", "Giddy", "Giddy" };

	public override void  Start ()
	{
		SetStateName(playAni);
		
		setMoveAction(ANIMATION_MOVE);
		setIdleAction(ANIMATION_MOVE);
		setDeadAction(ANIMATION_DEAD);
		setHurtAction(-1);
		setFlashedAction(ANIMATION_FLASHED);
	}
}
