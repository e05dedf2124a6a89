/*
 * Numbers character, hostage, animal, machine and target models, plus a list of test character
 * variants; each enum ends with Max as its count.
 */
using UnityEngine;
[System.Serializable]
public enum ATESTMODEL
{
    /// <summary>
    /// Its eight entries line up in order with the eight ATESTMODELLIST rows, snipe at index 1 in
    /// both.
    /// </summary>
    character_01_00_00_assault = 0,
    character_01_00_00_snipe,
    character_01_01_00_assault,
    character_01_01_00_pistol ,
    character_01_02_00_assault ,
    character_01_02_01_assault ,
    character_01_03_00_assault ,
    character_01_03_00_grenade,
	
	Max
}

public enum MODEL 
{ 
	/// <summary>
	/// Values are implicit and cast to int in ATESTMODELLIST, so reordering changes those ids.
	/// </summary>
	character_01_01_01 ,
    character_01_02_01,
    character_01_03_01,
    character_01_04_01,
    character_01_05_01,
    character_02_01_01,
    character_02_02_01,
    character_02_03_01 ,
    character_02_04_01 ,
    character_03_01_01 ,
    character_03_02_01 ,
    character_03_03_01 ,
    character_04_01_01 ,
    character_04_02_01 , 
    character_04_03_01 ,
    hostage_01_01_01_vip ,
    hostage_01_01_01 ,
    animal_02_01_01_deer ,
    animal_03_01_01_duck ,
    character_09_01_01 ,
    character_09_01_02 ,
    character_09_01_03 ,
    character_10_01_01 ,
	
	
	machine_bmw_01_01_moto,
	machine_bmw_01_02_moto,
    reporter_01_01_01 ,
    explorer_01_01_01,
    target_01,
    target_02,

    /// <summary>
    /// Max is 29, one past target_02.
    /// </summary>
    Max
};
