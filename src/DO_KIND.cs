/*
 * Names action kinds, Nothing plus five fire kinds; Max equals 6, their count.
 */
using UnityEngine;
[System.Serializable]
public enum DO_KIND
{ 
    Nothing,
    Fire,
    FireRocket,
    FireGrenade,
    FireLanuch,
    FireLoad, 
    Max
}
