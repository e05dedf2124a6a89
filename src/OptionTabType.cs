/*
 * Names three option tabs, CONTROL, EFFECT and PROFILE, from 0.
 */
using UnityEngine;

public enum OptionTabType
{
    CONTROL,
    EFFECT,
    PROFILE
};
