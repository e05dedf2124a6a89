/*
 * Numbers score and tally entries, CashBonus at 0 through TotalScore at 7.
 */
using UnityEngine;

public enum ParamsterID
{
    CashBonus = 0,
    Kills,
    Accuracy,
    Bullets,
    Hurt, 
    Manslaughter,
    BestScore,
    TotalScore,
};
