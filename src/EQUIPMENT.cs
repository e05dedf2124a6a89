/*
 * Numbers the weapons and gear from 0 up to TELESCOPE at 30.
 */
using UnityEngine;

public enum EQUIPMENT
{
    /// <summary>
    /// Values are implicit, so inserting an entry shifts every later number.
    /// </summary>
    COLT_ANACONDA = 0,
    DESERT_EAGLE,
    GLOCK_18C,
    M92F,
    M1911,
    P38,
    AK47,
    AWP,
    M4A1,
    M134,
    M1,
    AA12,
    AUG_A2,
    BENELLI_M4_SUPER90,
    FNP90,
    HK_G3SG,
    HK_MP7A1,
    M16A1,
    M32MGL,
    M60,
    M82A1,
    M249,
    MP5_NAVY,
    REMINGTON_870_EXPRESS,
    REMINGTON_700,
    SVD,
    THOMPSON,
    M67,
    SHIELD,
    CAMERA,
    TELESCOPE,
};
