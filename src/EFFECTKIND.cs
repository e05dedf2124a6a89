/*
 * Names hit and effect kinds, mostly surface materials, with Max as their count.
 */
using UnityEngine;

[System.Serializable]
public enum EFFECTKIND
{
    Wood=0,
    Metal,
    Concrete,
    Snow,
    Blood,
    Cloth, 
    Grass,
    Roof,
    Straw,
    Tree,
    
    Water,
    Water2,
    Water3,

    Leaf,
    Dust,
    Bamboo,
    Helmet,
    PowerUp,
    Medic,
    WeaponHit,
    ObjectHit,
    Carom_Smoke,

    /// <summary>
    /// Max is 22, one past Carom_Smoke.
    /// </summary>
    Max
};
