/*
 * Area values are distinct powers of two, so they can be OR-ed together without overlapping.
 */
using System;
using UnityScript.Lang;

[Serializable()]
public enum StarterArea
{
    Outside_Right = 1,
    Outside_Left = 2,
    Inside_Right = 4,
    Inside_Left = 8,
    Center = 16,
}
