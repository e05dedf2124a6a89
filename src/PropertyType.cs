/*
 * Numbers six attribute slots, then SKILL at 6 and TEXT at 7.
 */
using UnityEngine;

public enum PropertyType
{
    ATTRIBUTE1 = 0,
    ATTRIBUTE2,
    ATTRIBUTE3,
    ATTRIBUTE4,
    ATTRIBUTE5,
    ATTRIBUTE6,
    SKILL,
	TEXT,
};
