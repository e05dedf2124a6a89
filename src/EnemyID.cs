/*
 * Gives every enemy setup an id in blocks of one hundred, one block per group prefix, except
 * blocks 400 and 500, which hold several prefixes each.
 */
using UnityEngine;

public enum EnemyID 
{
    /// <summary>
    /// Trailing numbers in names are not offsets: E01_RIFLE_STAND_FORWARD_2 is 1, and E01_BOMB_UP_1
    /// is 5, after all FORWARD entries.
    /// </summary>
    E01_BOMB_FORWARD_1 = 0,
    E01_RIFLE_STAND_FORWARD_2 = 1,
    E01_RIFLE_AIM_FORWARD_3 = 2,
    E01_RIFLE_KNEEL_FORWARD_4 = 3,
    E01_RIFLE_ROLL_FORWARD_5 = 4,
    E01_BOMB_UP_1 = 5,
    E01_RIFLE_STAND_UP_2 = 6,
    E01_RIFLE_AIM_UP_3 = 7,
    E01_RIFLE_KNEEL_UP_4 = 8,
    
    E02_M249_FORWARD_6 = 100,
    E02_M249_KNEEL_FORWARD_7 = 101, 
    E02_SNIPER_FORWARD_8 = 102,
    /// <summary>
    /// UP entries follow the FORWARD ones here too: E02_M249_UP_5 is 103.
    /// </summary>
    E02_M249_UP_5 = 103,
    E02_SNIPER_UP_6 = 104,
 
	E03_KNIFE_ZOMBIE_1 = 200,
    E03_KNIFE_ZOMBIE_2 = 201,
    E03_RPG7_FORWARD_9 = 202,
	E03_RPG7_UP_7 = 203,
    
	/// <summary>
	/// Block order does not follow prefix number: E70 takes 300, while E04 comes later at 600.
	/// </summary>
	E70_HELICOPTER_NORMAL_FLY_1 = 300,
	E70_HELICOPTER_NORMAL_FLY_2 = 301,

    /// <summary>
    /// This block mixes prefixes E80 to E84, including the M81 and M82 entries.
    /// </summary>
    E80_CAMERA = 400,
    M81_OFFICER = 401,
    M82_PAJAMAS = 402,
    E83_CAMERA = 403,
    E84_CAMERA = 404,
   
    /// <summary>
    /// E90 to E94 all share block 500, from 500 to 505.
    /// </summary>
    E90_ANIMAL_BIRD_FLY = 500,
    E90_ANIMAL_BIRD_RUN = 501,
    E91_ANIMAL_DOG = 502,
    E92_ANIMAL_DEER = 503,
    E93_ANIMAL_DOG2 = 504,
    E94_ANIMAL_Android = 505,
    /// <summary>
    /// E04 starts block 600 without a blank line; E12 at 1400 repeats its seven-entry layout at the
    /// same offsets.
    /// </summary>
    E04_AK47_STAND = 600,
    E04_AK47_AIM = 601,
    E04_AK47_KNEEL = 602,
    E04_EAGLE_STAND = 603,
    E04_EAGLE_KNEEL = 604, 
    E04_AK47_STAND_UP_2 = 605,
    E04_EAGLE_STAND_UP_2 = 606,

    E05_AWP = 700,
    E05_SHOTGUN = 701,
    E05_AWP_UP_5 = 702,
    E05_SHOTGUN_UP_5 = 703,
   
	/// <summary>
	/// E06 lays out one melee zombie, a grenade thrower, then RPG7 forward and up; E10 at 1200
	/// repeats that pattern.
	/// </summary>
	E06_BAT_ZOMBIE_1 = 800,
	E06_GRENADE_FORWARD_1 = 801,
    E06_RPG7_FORWARD_9 = 802,
	E06_RPG7_UP_7 = 803,
	
	E07_EAGLE_KNEEL = 900,
    E07_EAGLE_STAND = 901,
    E07_GRENADE = 902,
    E07_RIFLE_AIM = 903,
    E07_RIFLE_KNEEL = 904,
    E07_RIFLE_AIM_UP = 905,
    E07_EAGLE_STAND_UP = 906,

    E08_THOMPSON = 1000,
    E08_SHOTGUN = 1001,
    E08_THOMPSON_UP = 1002,
    E08_SHOTGUN_UP = 1003,

    E09_AXE = 1100,
    E09_RPG7 = 1101,
    E09_RPG7_UP = 1102,

	E10_SAW_ZOMBIE_1 = 1200,
	E10_GRENADE_FORWARD_1 = 1201,
	E10_RPG7_FORWARD_9 = 1202,
	E10_RPG7_UP_7 = 1203,
	
	/// <summary>
	/// E11 repeats E02's five-entry layout, moved from 100 to 1300.
	/// </summary>
	E11_M249_FORWARD_6 = 1300,
    E11_M249_KNEEL_FORWARD_7 = 1301, 
    E11_SNIPER_FORWARD_8 = 1302,
    E11_M249_UP_5 = 1303, 
    E11_SNIPER_UP_6 = 1304,

    E12_AK47_STAND = 1400,
    E12_AK47_AIM = 1401,
    E12_AK47_KNEEL = 1402,
    E12_EAGLE_STAND = 1403,
    E12_EAGLE_KNEEL = 1404,
    E12_AK47_STAND_UP_2 = 1405,
    E12_EAGLE_STAND_UP_2 = 1406,
	

    /// <summary>
    /// E13 repeats the E01 layout shifted by 1500, so E13_BOMB_UP_1 is 1505 against 5, and adds a
    /// boss at offset 9; E16 repeats it at 1800.
    /// </summary>
    E13_BOMB_FORWARD_1 = 1500,
    E13_RIFLE_STAND_FORWARD_2 = 1501,
    E13_RIFLE_AIM_FORWARD_3 = 1502,
    E13_RIFLE_KNEEL_FORWARD_4 = 1503,
    E13_RIFLE_ROLL_FORWARD_5 = 1504,
    E13_BOMB_UP_1 = 1505,
    E13_RIFLE_STAND_UP_2 = 1506,
    E13_RIFLE_AIM_UP_3 = 1507,
    E13_RIFLE_KNEEL_UP_4 = 1508,
    E13_BOMB_BOSS = 1509,
    
    /// <summary>
    /// E14 and E17 copy E02's layout and add a boss at offset 5, for example E14_M249_BOSS at 1605.
    /// </summary>
    E14_M249_FORWARD_6 = 1600,
    E14_M249_KNEEL_FORWARD_7 = 1601, 
    E14_SNIPER_FORWARD_8 = 1602,
    E14_M249_UP_5 = 1603,
    E14_SNIPER_UP_6 = 1604,
    E14_M249_BOSS = 1605,

    /// <summary>
    /// E15 and E18 copy E03's four entries and add an RPG7 boss at offset 4.
    /// </summary>
    E15_KNIFE_ZOMBIE_1 = 1700,
    E15_KNIFE_ZOMBIE_2 = 1701,
    E15_RPG7_FORWARD_9 = 1702,
    E15_RPG7_UP_7 = 1703,
    E15_RPG7_BOSS = 1704,
	
    E16_BOMB_FORWARD_1 = 1800,
    E16_RIFLE_STAND_FORWARD_2 = 1801,
    E16_RIFLE_AIM_FORWARD_3 = 1802,
    E16_RIFLE_KNEEL_FORWARD_4 = 1803,
    E16_RIFLE_ROLL_FORWARD_5 = 1804,
    E16_BOMB_UP_1 = 1805,
    E16_RIFLE_STAND_UP_2 = 1806,
    E16_RIFLE_AIM_UP_3 = 1807,
    E16_RIFLE_KNEEL_UP_4 = 1808,
    E16_BOMB_BOSS = 1809,
    
    E17_M249_FORWARD_6 = 1900,
    E17_M249_KNEEL_FORWARD_7 = 1901, 
    E17_SNIPER_FORWARD_8 = 1902,
    E17_M249_UP_5 = 1903, 
    E17_SNIPER_UP_6 = 1904,
    E17_M249_BOSS = 1905,

    E18_KNIFE_ZOMBIE_1 = 2000,
    E18_KNIFE_ZOMBIE_2 = 2001,
    E18_RPG7_FORWARD_9 = 2002,
    E18_RPG7_UP_7 = 2003,
    E18_RPG7_BOSS = 2004,
}
