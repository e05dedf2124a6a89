/*
 * Names the four gun shop tabs, CHARACTER at 0 through EQUIPMENT at 3.
 */
using UnityEngine;

public enum GunShopTabType
{
    CHARACTER = 0,
    PRIMARYGUN,
    SECONDARYGUN,
    EQUIPMENT,
};
