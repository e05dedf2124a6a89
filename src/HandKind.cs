/*
 * Names which hand holds something: right, left or both hands together.
 */
using UnityEngine;

public enum HandKind
{
    Right,
    Left,
    TwoHand,
};
