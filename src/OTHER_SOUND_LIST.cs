/*
 * Names interface sound effects; Max, at 6, counts the entries before it.
 */
using UnityEngine;
[System.Serializable]
public enum OTHER_SOUND_LIST
{
	Button = 0,
    Back,
    BuyBullet,
    Error ,
    Buy ,
    Armor,
    
    Max
};
