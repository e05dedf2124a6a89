/*
 * Sets up the shared animation base for an animal. Start loads four state names, all "Run", and
 * points both move and idle at index 0, so the animal plays the same clip in every state.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAnimation_Animal : AIAnimation_Base
{
	[NonSerialized]
	public static int ANIMATION_MOVE_LEFT = 0;
    [NonSerialized]
    public static int ANIMATION_MOVE_RIGHT = 1;
    [NonSerialized]
    public static int ANIMATION_DEAD_1 = 2;
    [NonSerialized]
    public static int ANIMATION_DEAD_2 = 3;
    
    [NonSerialized]
    private static int ANIMATION_TOTAL_COUNT = (ANIMATION_DEAD_2 + 1);

    [NonSerialized]
    public static int ANIMATION_MOVE = ANIMATION_MOVE_LEFT;
    [NonSerialized]
    public static int ANIMATION_DEAD = ANIMATION_DEAD_1;

    [NonSerialized]
    public static string[] playAni = new string[] { "Run", "Run", "Run", "Run" };

	public override void  Start ()
	{
		SetStateName(playAni);
		
		setMoveAction(ANIMATION_MOVE);
		setIdleAction(ANIMATION_MOVE);
		// Passing -1 makes playDeath skip playback for this animal.
		setDeadAction(-1);
	}

	/// <summary>
	/// This override is empty, so speed changes never switch clips here.
	/// </summary>
	public override void  SetSpeed (float speed)
	{
	}
}
