/*
 * Names two value kinds, Bool at 0 and Float at 1.
 */
using UnityEngine;
[System.Serializable]
public enum PKind
{
    Bool = 0,
    Float ,
};
