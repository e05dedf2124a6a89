/*
 * Expresses delays as counts in steps of 4410, and ranks audio priorities with gaps.
 */
using UnityEngine;
[System.Serializable]
public enum AudioDelay
{
    Zero,
    One = 4410,
    Two = 4410 * 2,
    Three = 4410 * 3,
    Four = 4410 * 4,
    Five = 4410 * 5,
    Six = 4410 * 6,
    Seven = 4410 * 7,
    Eigth = 4410 * 8,
    Nine = 4410 * 9,
    Ten = 4410 * 10,
    
    /// <summary>
    /// Each step adds 4410, so Ten is 44100 and MAX 441000.
    /// </summary>
    MAX = 4410 * 100,
};
[System.Serializable]
public enum AudioPriorityKind
{
    NORMAL = 0,
    BOOM = 3,
    FIRE = 4,

    MAX
};
