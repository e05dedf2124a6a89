/*
 * Names explosion kinds; Max, equal to 3, follows the three real kinds.
 */
using UnityEngine;

public enum BOOMKIND
{
    Normal,
    Flash,
    BigBomb,

    Max
};
