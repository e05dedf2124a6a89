/*
 * Campaign through Assault take 0 to 6, and training modes start at 7.
 */
using UnityEngine;

/// <summary>
/// 游戏模式
/// </summary>
public enum GameMode
{
    Campaign = 0,
    Survival,
    Hostage,

    VIP,
    Boss,
    Hunting,
    Assault,

    Training = 7,
    FixTarget,
    MovingTarget,
    Barrel,
    Bottle,
};
