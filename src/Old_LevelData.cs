/*
 * Declares a component whose only members are static integer fields. None is given a value here,
 * so each reads zero until something assigns it. Being static, each field holds one value shared
 * by the whole program, not one per attached component.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Old_LevelData : MonoBehaviour
{
    /// <summary>
    /// Like every field below, this is marked NonSerialized, so it is kept out of serialized data
    /// and is not restored on load.
    /// </summary>
    [NonSerialized]
    public static int ENEMY_UNIT_ARMY;

    [NonSerialized]
    public static int ENEMY_AI_FORWARD;

    [NonSerialized]
    public static int ENEMY_AI_FORWARD_DATA_1;

    [NonSerialized]
    public static int ENEMY_AI_UP_DATA_1;

    [NonSerialized]
    public static int ENEMY_AI_ZOMBIE_DATA_1;

    [NonSerialized]
    public static int ENEMY_AI_FLY_DATA_1;

    [NonSerialized]
    public static int ENEMY_AI_PATHING_CAMERA_1;

    [NonSerialized]
    public static int ENEMY_AI_BOSS_DATA_M67;

    [NonSerialized]
    public static int ENEMY_DATA_WEIGHT;

    [NonSerialized]
    public static int ITEM_LARGE_TEXTURE;

    [NonSerialized]
    public static int Archievement_ID_Killer_100;

    [NonSerialized]
    public static int LeaderBoard_ID_Total_Play_Time;
}
