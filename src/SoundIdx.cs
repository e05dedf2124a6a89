/*
 * Sound-effect indices; Max, placed last, equals six, the count of entries above it.
 */
using System;
using UnityScript.Lang;

[Serializable()]
public enum SoundIdx
{
    Button,
    Back,
    Error,
    Buy,
    BuyArmor,
    BuyBullet,
    Max,
}
