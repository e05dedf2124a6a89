using System;
using UnityScript.Lang;
using Boo.Lang;


[Serializable()]
public enum TPYE
{
    ARMY,
    HOSTAGE,
    CIVILIAN,
    ITEMDROP,
    MACHINE,
    FLY,
    BOSS,
}
