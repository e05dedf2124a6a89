/*
 * Categories ARMY through BOSS, numbered zero to six by declaration order.
 */
using System;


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
