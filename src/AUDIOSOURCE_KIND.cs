/*
 * Names audio source slots; Max equals 2, the number of kinds before it.
 */
using UnityEngine;

public enum AUDIOSOURCE_KIND
{
    Fire,
    Reload,

    Max
}
