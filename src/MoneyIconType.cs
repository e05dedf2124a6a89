/*
 * Names the two currency icons, Cash at 0 and Coin at 1.
 */
using UnityEngine;

public enum MoneyIconType
{
    Cash,
    Coin,
};
