using System;
using UnityEngine;

/// <summary>
/// Columns of an EvaluateScore row: score coefficients, then the totals needed for one, two and
/// three stars.
/// </summary>
public enum EvaluateScoreRule
{
	LevelCoefficient,
	HitApCoefficient,
	BulletCoefficient,
	LifeCoefficient,
	Star1Score,
	Star2Score,
	Star3Score,
}

/// <summary>
/// Game data tables: stage rows, NPC profiles and AI data, shop items and weapon rows, drops,
/// power-up constants and texts (LevelData.Text.cs).
/// </summary>
public static partial class LevelData
{
	//================ stages
	// Header (LEVEL_DATA_COL): mode, dynamic, pass1, pass2, waves, model limit, weight limit,
	// generate time, wave limit time, fix point %, overlap, attack hostage %, NPC entry count.
	// Each NPC entry: MODEL, animator idx, equipment1, equipment2, PROFILE, point kind (NPC_TYPE
	// bits), wave start, attack, hp, count, count limit (0 = none), weight, score, money.
	// Equipment is an EQUIPMENT weapon (-1 none); for a motorcycle both are the entry indexes of
	// its rider and gunner, for a kidnapper equipment2 is the entry index of its hostage.
	// Special entries (motorcycle, kidnapper, hostage) come first.
	// Animator idx (AnimatorData): 0 Pistol, 1 Rifle, 2 Shotgun, 3 Snipe, 4 M60, 5 Grenade,
	// 6 Mgl, 8 Shield, 9 Kidnapper, 10 Motorcycle, 11 Hostage, 12 Animal, 13 Civilian.
	static readonly int[] CAMP1 = {0,0, 2,0, 2,2,4,3,5,0,0,0, 2,
		0,1,8,-1,5,7,0,5,100,3,0,1,100,10,		// rifle
		1,0,4,-1,1,7,0,4,80,2,0,1,80,8};		// pistol (drops supplies)
	static readonly int[] CAMP2 = {0,0, 3,0, 3,3,4,3,5,0,0,0, 3,
		0,1,8,-1,5,7,0,5,100,3,0,1,100,10,
		1,0,4,-1,1,7,0,4,80,2,0,1,80,8,
		5,3,7,-1,10,7,1,10,100,1,1,1,150,15};	// sniper
	static readonly int[] CAMP3 = {0,0, 3,0, 3,3,5,3,5,0,0,0, 5,
		12,1,6,-1,6,7,0,6,120,2,0,1,120,12,		// AK47
		1,0,4,-1,1,7,0,4,80,2,0,1,80,8,
		5,3,7,-1,10,7,1,10,100,1,1,1,150,15,
		9,5,27,-1,15,7,1,8,100,1,1,1,150,15,	// grenadier
		14,8,1,28,26,32,1,6,200,1,1,2,200,20};	// shield
	static readonly int[] CAMP4 = {0,0, 3,0, 3,3,5,3,5,0,0,0, 5,
		0,1,8,-1,5,7,0,5,100,2,0,1,100,10,
		12,1,6,-1,6,7,0,6,120,2,0,1,120,12,
		9,5,27,-1,15,7,1,8,100,1,1,1,150,15,
		14,8,1,28,26,32,1,6,200,1,1,2,200,20,
		25,13,-1,-1,34,512,0,0,50,1,1,1,-100,-50};	// civilian
	static readonly int[] SURV = {1,0, 30,0, 3,2,4,3,5,0,0,0, 2,
		0,1,8,-1,5,7,0,5,100,4,0,1,100,10,
		1,0,4,-1,1,7,0,4,80,3,0,1,80,8};
	static readonly int[] BOSS = {4,0, 60,0, 2,2,5,3,5,0,0,0, 2,
		0,1,8,-1,5,7,0,5,100,3,0,1,100,10,
		13,4,21,-1,9,7,1,8,800,1,1,3,1000,100};	// boss
	static readonly int[] HOST1 = {2,0, 2,2, 2,2,4,3,5,0,0,50, 3,
		16,11,-1,-1,25,256,0,0,50,2,1,1,-100,-50,	// hostage
		0,1,8,-1,5,7,0,5,100,2,0,1,100,10,
		1,0,4,-1,1,7,0,4,80,1,0,1,80,8};
	static readonly int[] HOST2 = {2,0, 2,2, 3,3,5,3,5,0,0,50, 5,
		16,11,-1,-1,25,256,0,0,50,2,1,1,-100,-50,
		11,9,6,4,23,16,0,5,100,1,1,1,200,20,	// kidnapper of entry 4
		0,1,8,-1,5,7,0,5,100,2,0,1,100,10,
		1,0,4,-1,1,7,0,4,80,2,0,1,80,8,
		16,11,-1,-1,24,0,0,0,50,1,1,1,-100,-50};	// kidnapped hostage
	static readonly int[] VIP1 = {3,1, 100,0, 3,2,4,3,5,50,0,30, 2,
		0,1,8,-1,5,7,0,5,100,3,0,1,100,10,
		1,0,4,-1,1,7,0,4,80,2,0,1,80,8};
	static readonly int[] VIP2 = {3,1, 100,0, 3,3,6,3,5,50,0,30, 4,
		23,10,2,3,20,8,1,0,300,1,1,3,300,30,	// motorcycle, rider 2, gunner 3
		0,1,8,-1,5,7,0,5,100,3,0,1,100,10,
		3,10,-1,-1,21,0,0,0,100,1,1,1,100,10,	// rider
		4,10,21,-1,22,0,0,5,100,1,1,1,100,10};	// gunner
	static readonly int[] HUNT1 = {5,0, 40,30, 3,2,4,3,5,0,0,0, 3,
		17,12,-1,-1,28,64,0,0,60,4,0,1,10,15,	// deer: score is meat
		18,12,-1,-1,29,128,0,0,30,4,0,1,5,10,	// duck
		26,13,-1,-1,35,512,1,0,50,1,1,1,-100,-50};
	static readonly int[] ASLT1 = {6,1, 40,0, 4,2,4,3,5,30,1,0, 2,
		0,1,8,-1,5,7,0,5,100,4,0,1,100,10,
		1,0,4,-1,1,7,0,4,80,3,0,1,80,8};
	// Range (TARGET_DATA_COL): mode, target kind, waves, wave time limit, target kinds, then per
	// target MODEL, hp, score, money, speed, then per wave max reveal delay and count.
	static readonly int[] TRAIN = {7,0,3,20,2, 27,100,10,0,0, 28,150,20,0,0, 3,4, 3,5, 3,6};

	static readonly int[][][] LEVELS = {
		new int[][]{TRAIN},
		new int[][]{CAMP1, CAMP2, CAMP2, HOST1, BOSS, ASLT1},
		new int[][]{CAMP2, CAMP3, SURV, HUNT1, HOST2, VIP1},
		new int[][]{CAMP3, CAMP4, CAMP3, HUNT1, HOST1, VIP1, HOST1, VIP2},
		new int[][]{CAMP3, CAMP4, CAMP4, HUNT1, HOST2, VIP2, HOST2, VIP1},
		new int[][]{CAMP4, CAMP3, SURV, HUNT1, HOST2, VIP2, HOST1, VIP2},
		new int[][]{CAMP4, CAMP4, CAMP3, HUNT1, HOST2, VIP2, HOST2, VIP2, HUNT1, HOST2},
		new int[][]{CAMP4, CAMP4, CAMP3, HUNT1, HOST2, VIP2, HOST2, VIP2, HUNT1, HOST2},
	};

	// Coefficients, then star totals; indexed by EvaluateScoreRule.
	static readonly int[] E_KILL = {0,10,-1,-2, 300,700,1100};
	static readonly int[] E_HOST = {300,10,-1,-2, 300,700,1100};
	static readonly int[] E_VIP = {5,10,-1,-2, 300,700,1100};
	static readonly int[] E_HUNT = {20,10,-1,-2, 300,700,1100};

	public static int[][][] EvaluateScore = {
		new int[][]{E_KILL},
		new int[][]{E_KILL, E_KILL, E_KILL, E_HOST, E_KILL, E_KILL},
		new int[][]{E_KILL, E_KILL, E_KILL, E_HUNT, E_HOST, E_VIP},
		new int[][]{E_KILL, E_KILL, E_KILL, E_HUNT, E_HOST, E_VIP, E_HOST, E_VIP},
		new int[][]{E_KILL, E_KILL, E_KILL, E_HUNT, E_HOST, E_VIP, E_HOST, E_VIP},
		new int[][]{E_KILL, E_KILL, E_KILL, E_HUNT, E_HOST, E_VIP, E_HOST, E_VIP},
		new int[][]{E_KILL, E_KILL, E_KILL, E_HUNT, E_HOST, E_VIP, E_HOST, E_VIP, E_HUNT, E_HOST},
		new int[][]{E_KILL, E_KILL, E_KILL, E_HUNT, E_HOST, E_VIP, E_HOST, E_VIP, E_HUNT, E_HOST},
	};

	public static int TARGET_NPC_DATA_START = (int)TARGET_DATA_COL.NPC_MODEL;
	public static int TARGET_NPC_DATA_COL_COUNT = 5;
	public static int TARGET_WAVE_DATA_COL_COUNT = 2;

	public static int getTargetWaveDataStart(int[] current_level_data)
	{
		return TARGET_NPC_DATA_START + current_level_data[(int)TARGET_DATA_COL.NPC_TYPE_COUNT] * TARGET_NPC_DATA_COL_COUNT;
	}

	/// <summary>
	/// A copy of the stage row, so decreaseNpcCount never changes the table.
	/// </summary>
	public static int[] getLevelData(int mainLevelSelectIndex, int subLevelSelectIndex)
	{
		return (int[])LEVELS[mainLevelSelectIndex][subLevelSelectIndex].Clone();
	}

	public static int[] getLevelData()
	{
		return getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
	}

	const int NPC_COLS = LEVEL_DATA_COL.NPC_MONEY - LEVEL_DATA_COL.NPC_MODEL + 1;

	static int npcCol(int npc, LEVEL_DATA_COL col)
	{
		return (int)LEVEL_DATA_COL.NPC_MODEL + npc * NPC_COLS + (col - LEVEL_DATA_COL.NPC_MODEL);
	}

	public static int getNpcModel(int[] current_level_data, int npcIdx) { return current_level_data[npcCol(npcIdx, LEVEL_DATA_COL.NPC_MODEL)]; }
	public static int getNpcAnimatorIdx(int[] current_level_data, int npcIdx) { return current_level_data[npcCol(npcIdx, LEVEL_DATA_COL.NPC_ANIMATOR_IDX)]; }
	public static int getNpcEquipment1(int[] current_level_data, int npcIdx) { return current_level_data[npcCol(npcIdx, LEVEL_DATA_COL.NPC_EQUIPMENT1)]; }
	public static int getNpcEquipment2(int[] current_level_data, int npcIdx) { return current_level_data[npcCol(npcIdx, LEVEL_DATA_COL.NPC_EQUIPMENT2)]; }
	public static int getNpcProfile(int[] current_level_data, int npcIdx) { return current_level_data[npcCol(npcIdx, LEVEL_DATA_COL.NPC_PROFILE)]; }
	public static int getNpcPointKind(int[] current_level_data, int npcIdx) { return current_level_data[npcCol(npcIdx, LEVEL_DATA_COL.NPC_POINT_KIND)]; }
	public static int getNpcWaveStart(int[] current_level_data, int npcIdx) { return current_level_data[npcCol(npcIdx, LEVEL_DATA_COL.NPC_WAVE_START)]; }
	public static float getNpcAttack(int[] current_level_data, int npcID) { return current_level_data[npcCol(npcID, LEVEL_DATA_COL.NPC_ATTACK)]; }
	public static float getNpcHP(int[] current_level_data, int npcID) { return current_level_data[npcCol(npcID, LEVEL_DATA_COL.NPC_HP)]; }
	public static int getNpcCount(int[] current_level_data, int npcIdx) { return current_level_data[npcCol(npcIdx, LEVEL_DATA_COL.NPC_COUNT)]; }
	public static int getNpcCountLimit(int[] current_level_data, int newNpcIdx) { return current_level_data[npcCol(newNpcIdx, LEVEL_DATA_COL.NPC_COUNT_LIMIT)]; }
	public static int getNpcWeight(int[] current_level_data, int npcID) { return current_level_data[npcCol(npcID, LEVEL_DATA_COL.NPC_WEIGHT)]; }
	public static int getNpcScore(int[] current_level_data, int npcID) { return current_level_data[npcCol(npcID, LEVEL_DATA_COL.NPC_SCORE)]; }
	public static int getNpcMoney(int[] current_level_data, int npcID) { return current_level_data[npcCol(npcID, LEVEL_DATA_COL.NPC_MONEY)]; }

	public static void decreaseNpcCount(int[] current_level_data, int extraNpcIdx)
	{
		current_level_data[npcCol(extraNpcIdx, LEVEL_DATA_COL.NPC_COUNT)]--;
	}

	//================ NPC profiles (PROFILE_COL), indexed by PROFILE
	// AI type: 0 enemy (variant from waypoint flags), 1 motorcycle, 2 motor rider, 3 motor gunner,
	// 4 kidnapper, 5 kidnapped hostage, 6 shield (variant from shield flags), 7 hostage, 8 VIP,
	// 9 animal, 10 civilian. SPECIAL_NPC_AI: MOTORCYCLE 1, KIDNAPPED 4, HOSTAGE 7.
	// Unit type: 3 drops a supply item, 0/4/5/6 may drop cash, others drop nothing.
	static readonly int[][] PROFILES = {
		new int[]{0,0,0,1,2,0}, new int[]{3,0,1,1,2,0}, new int[]{0,0,2,1,2,0}, new int[]{0,0,3,1,2,0}, new int[]{0,0,4,1,2,0},
		new int[]{0,0,5,1,2,0}, new int[]{3,0,6,1,2,0}, new int[]{0,0,7,1,2,0}, new int[]{0,0,8,1,2,0}, new int[]{0,0,9,1,2,0},
		new int[]{4,0,10,1,2,0}, new int[]{4,0,11,1,2,0}, new int[]{4,0,12,1,2,0}, new int[]{4,0,13,1,2,0}, new int[]{4,0,14,1,2,0},
		new int[]{5,0,15,1,2,0}, new int[]{5,0,16,1,2,0}, new int[]{5,0,17,1,2,0}, new int[]{5,0,18,1,2,0}, new int[]{5,0,19,1,2,0},
		new int[]{1,1,100,0,0,0},	// MOTORCYCLE_01
		new int[]{6,2,200,1,2,0},	// MOTOR_RIDER_01
		new int[]{6,3,300,1,2,0},	// MOTOR_GUNNER_01
		new int[]{4,4,400,1,2,0},	// KIDNAPPER_01
		new int[]{2,5,701,1,2,0},	// HOSTAGE_KIDNAPPED_01
		new int[]{2,7,700,0,0,0},	// HOSTAGE_01
		new int[]{5,6,500,1,2,0},	// SHIELD_01
		new int[]{2,8,800,0,0,0},	// VIP_01
		new int[]{7,9,600,0,0,0}, new int[]{7,9,601,0,0,0}, new int[]{7,9,602,0,0,0},	// ANIMAL_01..
		new int[]{7,9,603,0,0,0}, new int[]{7,9,604,0,0,0}, new int[]{7,9,605,0,0,0},
		new int[]{8,10,900,1,2,0}, new int[]{8,10,901,1,2,0},	// CIVILIAN_01, 02
	};

	public static int[] getNpcProfileData(int profile)
	{
		return PROFILES[profile];
	}

	// Component pairs per AI type: AI script, then its animation companion, per variant.
	public static string[][] NPC_AI_NAME = {
		new string[]{"AI_ENEMY_LIFT","AIAnimation_Enemy", "AI_ENEMY_MOVING","AIAnimation_Enemy", "AI_ENEMY_RUN_ATTACK","AIAnimation_Enemy", "AI_ENEMY_AWAKE","AIAnimation_Enemy"},
		new string[]{"AI_MOTORCYCLE","AIAnimation_Motorcycle"},
		new string[]{"AI_MOTOR_RIDER","AIAnimation_Motorcycle"},
		new string[]{"AI_MOTOR_GUNNER","AIAnimation_Motorcycle"},
		new string[]{"AI_KIDNAPPER_LIFT","AIAnimation_Kidnapper"},
		new string[]{"AI_HOSTAGE_KIDNAPPED","AIAnimation_Hostage"},
		new string[]{"AI_SHIELD_LIFT","AIAnimation_Shield", "AI_SHIELD_MOVING","AIAnimation_Shield", "AI_SHIELD_AWAKE","AIAnimation_Shield"},
		new string[]{"AI_HOSTAGE","AIAnimation_Hostage"},
		new string[]{"AI_VIP","AIAnimation_Hostage"},
		new string[]{"AI_ANIMAL","AIAnimation_Animal"},
		new string[]{"AI_CIVILIAN_MOVING","AIAnimation_Civilian"},
	};

	//================ AI data (AI_DATA): per variant {tuning values, wait action rows, attack action rows}
	// Wait row: animation (-1 skips). Attack row: animation, fire time, stage hit mode, chance to
	// hit the target, step end time (0 = when the animation ends).
	static float[][][] aiSet(float[] data, float[] attack)
	{
		return new float[][][]{ new float[][]{data}, new float[][]{ new float[]{-1} }, new float[][]{attack} };
	}

	static readonly float[][][][] AI_ENEMY = {
		aiSet(new float[]{2,1,2,2,10,30}, new float[]{AIAnimation_Enemy.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}),			// LIFT
		aiSet(new float[]{30,2,2,2,1,2,2,2,1,30}, new float[]{AIAnimation_Enemy.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}),	// MOVING
		aiSet(new float[]{2,2,2,1,2,2,2,30}, new float[]{AIAnimation_Enemy.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}),		// RUNNING_ATTACK
		aiSet(new float[]{1,2,2,2,30}, new float[]{AIAnimation_Enemy.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}),				// AWAKE
	};
	static readonly float[][][][] AI_SHIELD = {
		aiSet(new float[]{2,1,1,2,2,2}, new float[]{AIAnimation_Shield.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}),
		aiSet(new float[]{1.5f,1.5f,1.5f,1,1,2,2,2}, new float[]{AIAnimation_Shield.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}),
		aiSet(new float[]{1,1,2,2,2}, new float[]{AIAnimation_Shield.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}),
	};
	// Indexed by AI_DATA / 100 (7 is the hostage, 701 the kidnapped hostage).
	static readonly float[][][][][] AI_OTHER = {
		AI_ENEMY,
		new float[][][][]{ aiSet(new float[]{3,3,3}, new float[]{0,0,0,0,0}) },
		new float[][][][]{ aiSet(new float[]{0}, new float[]{0,0,0,0,0}) },
		new float[][][][]{ aiSet(new float[]{1,2,2,3}, new float[]{AIAnimation_Motorcycle.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}) },
		new float[][][][]{ aiSet(new float[]{2,1,1,2,2,2}, new float[]{AIAnimation_Kidnapper.ANIMATION_ATTACK,0.1f,1,0.3f,0.5f}) },
		AI_SHIELD,
		new float[][][][]{ aiSet(new float[]{1,0,2,2,2,5,5,5}, new float[]{0,0}), aiSet(new float[]{1,1,3,3,3,6,6,6}, new float[]{0,0}) },
		new float[][][][]{ aiSet(new float[]{1.5f}, new float[]{0,0}), aiSet(new float[]{2}, new float[]{0,0}) },
		new float[][][][]{ aiSet(new float[]{1,2.5f,2,1.5f,3}, new float[]{0,0}) },
		new float[][][][]{ aiSet(new float[]{1.5f,1.5f,1.5f,1}, new float[]{AIAnimation_Civilian.ANIMATION_ACTION,0.5f}) },
	};

	/// <summary>
	/// Element 0 is the tuning values, 1 the wait actions and 2 the attack actions, each action an
	/// Array of floats.
	/// </summary>
	public static UnityScript.Lang.Array getAIData(int aiData, int aiIdx)
	{
		float[][][][] group = AI_OTHER[aiData / 100];
		// Animals alternate land (even) and flying (odd) rows; the hostage group holds 700 and 701.
		int row = aiData < 100 || aiData / 100 == 5 ? aiIdx : aiData % (aiData / 100 == 6 ? 2 : 100);
		float[][][] set = group[row < group.Length ? row : 0];
		UnityScript.Lang.Array result = new UnityScript.Lang.Array();
		UnityScript.Lang.Array values = new UnityScript.Lang.Array();
		foreach (float f in set[0][0]) values.Add(f);
		result.Add(values);
		for (int part = 1; part < 3; part++)
		{
			UnityScript.Lang.Array rows = new UnityScript.Lang.Array();
			foreach (float[] action in set[part])
			{
				UnityScript.Lang.Array actionArray = new UnityScript.Lang.Array();
				foreach (float f in action) actionArray.Add(f);
				rows.Add(actionArray);
			}
			result.Add(rows);
		}
		return result;
	}

	//================ models
	// Per MODEL: MODEL id, model index and texture index inside its prefab.
	public static int[][] MODELLIST = {
		new int[]{0,0,0}, new int[]{1,1,0}, new int[]{2,2,0}, new int[]{3,3,0}, new int[]{4,4,0},
		new int[]{5,0,0}, new int[]{6,1,0}, new int[]{7,2,0}, new int[]{8,3,0},
		new int[]{9,0,0}, new int[]{10,1,0}, new int[]{11,2,0},
		new int[]{12,0,0}, new int[]{13,1,0}, new int[]{14,2,0},
		new int[]{15,0,0}, new int[]{16,0,0}, new int[]{17,0,0}, new int[]{18,0,0},
		new int[]{19,0,0}, new int[]{20,0,1}, new int[]{21,0,2}, new int[]{22,0,0},
		new int[]{23,0,0}, new int[]{24,1,0}, new int[]{25,0,0}, new int[]{26,0,0},
		new int[]{27,0,0}, new int[]{28,0,0},
	};

	const string MODEL_PATH = "Prefab/npc/";
	const string WEAPON_PATH = "prefab/weapons/";

	/// <summary>
	/// A new instance of the prefab "Prefab/npc/" + MODEL name.
	/// </summary>
	public static GameObject LoadModelPrefab(int model)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(MODEL_PATH + ((MODEL)model).ToString()));
	}

	/// <summary>
	/// A new NPC instance with its model, texture and animator data set and the EQUIPMENT weapons
	/// (-1 none) given to its right and left hand.
	/// </summary>
	public static GameObject LoadModelPrefab(int model, int equipment1, int equipment2, int animator_idx)
	{
		GameObject go = LoadModelPrefab(model);
		ModelBodyAnimator body = go.GetComponent<ModelBodyAnimator>();
		if (body != null)
		{
			body.SetModelIndex(MODELLIST[model][1], MODELLIST[model][2], animator_idx);
			if (equipment1 != -1 || equipment2 != -1)
				body.SetWeaponName(WEAPON_PATH, equipment1 != -1 ? weaponPrefab(equipment1) : string.Empty, equipment2 != -1 ? weaponPrefab(equipment2) : string.Empty);
		}
		return go;
	}

	static string weaponPrefab(int equipment)
	{
		return "weapon_" + ((EQUIPMENT)equipment).ToString().ToLower();
	}

	//================ shop items: ItemFullData[tab][item][column], tabs 0 primary, 1 secondary,
	// 2 grenade, 3 character. Item 0 of each tab is the starting equipment (price 0).
	public static int ITEM_ITEM_NAME = 0;
	public static int ITEM_LARGE_TEXTURE = 1;
	public static int ITEM_LOCKED = 2;		// "0" locked in this build
	public static int ITEM_USE_COIN = 3;	// 0 cash, 1 coin
	public static int ITEM_COST = 4;
	public static int ITEM_SUBITEM_TEXTURE = 5;
	public static int ITEM_SUBITEM_COST = 6;	// per round, 0 = no ammo to buy
	public static int ITEM_SUBITEM_LIMIT = 7;
	public static int ITEM_SUBITEM_SUPPLY = 8;
	public static int ITEM_SUBITEM_BONUS = 9;	// ammo given with the purchase
	const int ITEM_PREFAB = 10;
	const int ITEM_LAYOUT = 11;			// GunShopLayout
	public static int ATTRIBUTE_DAMAGE1 = 12;	// 4 columns by damage level
	public static int ATTRIBUTE_ACCURACY = 16;
	public static int ATTRIBUTE_FIRERATE1 = 17;	// 4 columns
	public static int ATTRIBUTE_CLIP1 = 21;		// 2 columns
	public static int ATTRIBUTE_RELOAD1 = 23;	// 4 columns
	public static int ATTRIBUTE_STABLE1 = 27;	// 2 columns
	public static int CHARACTER_HP = 12;
	public static int CHARACTER_SKILL_TYPE = 13;	// -1 none
	public static int CHARACTER_SKILL_LEVEL = 14;
	const int CHARACTER_MODEL_IDX = 15;		// then texture idx, skill values 1 and 2, cooldown

	public static string[][][] ItemFullData = {
		new string[][]{
			new string[]{"M4A1","m4a1","1","0","0","ammo_rifle","2","300","60","150","weapon_m4a1","1", "40","44","48","52", "60", "120","120","120","120", "30","40", "50","55","60","65", "60","70"},
			new string[]{"AK47","ak47","1","0","800","ammo_rifle","2","300","60","150","weapon_ak47","1", "50","55","60","65", "50", "100","100","100","100", "30","40", "45","50","55","60", "45","55"},
			new string[]{"MP5","mp5_navy","1","0","500","ammo_smg","1","360","90","180","weapon_mp5_navy","1", "30","33","36","40", "65", "150","150","150","150", "30","40", "60","65","70","75", "70","80"},
			new string[]{"M870","remington_870_express","1","0","1200","ammo_shotgun","3","60","12","30","weapon_remington_870_express","1", "25","28","31","34", "30", "30","30","30","30", "6","8", "30","35","40","45", "40","50"},
			new string[]{"AWP","awp","1","0","3000","ammo_sniper","5","40","10","20","weapon_awp","1", "150","165","180","200", "90", "20","20","20","20", "5","7", "25","30","35","40", "30","40"},
			new string[]{"M249","m249","0","1","30","ammo_mg","1","400","100","200","weapon_m249","1", "38","42","46","50", "40", "130","130","130","130", "100","150", "20","25","30","35", "35","45"},
			new string[]{"M32","m32mgl","1","1","50","ammo_mgl","20","24","6","12","weapon_m32mgl","2", "300","330","360","400", "50", "15","15","15","15", "6","6", "20","25","30","35", "50","60"},
		},
		new string[][]{
			new string[]{"M1911","m1911","1","0","0","ammo_pistol","0","99","0","99","weapon_m1911","1", "30","33","36","40", "70", "60","60","60","60", "7","9", "70","75","80","85", "70","80"},
			new string[]{"M92F","m92f","1","0","300","ammo_pistol","0","99","0","99","weapon_m92f","1", "28","31","34","37", "75", "70","70","70","70", "15","18", "70","75","80","85", "75","85"},
			new string[]{"GLOCK 18C","glock_18c","1","0","600","ammo_pistol","0","99","0","99","weapon_glock_18c","1", "22","24","26","28", "55", "160","160","160","160", "17","33", "75","80","85","90", "50","60"},
			new string[]{"DESERT EAGLE","desert_eagle","0","1","20","ammo_pistol","0","99","0","99","weapon_desert_eagle","1", "60","66","72","80", "60", "40","40","40","40", "7","9", "60","65","70","75", "40","50"},
		},
		new string[][]{
			new string[]{"M67","m67","1","0","0","ammo_grenade","50","5","1","3","weapon_m67","3", "200","200","200","200", "0", "20","20","20","20", "1","1", "0","0","0","0", "0","0"},
			new string[]{"FLASHBANG","flashbang","1","1","20","ammo_flashbang","40","5","1","3","weapon_flashbang","4", "5","5","5","5", "0", "20","20","20","20", "1","1", "0","0","0","0", "0","0"},
		},
		new string[][]{
			new string[]{"ALEX","character_09_01_01","1","0","0","","0","0","0","0","character_09_01_01","0", "100","-1","0", "0","0", "0","0","0"},
			new string[]{"BELLA","character_09_01_02","1","0","1000","","0","0","0","0","character_09_01_02","0", "100","0","0", "0","1", "30","0","20"},
			new string[]{"CHEN","character_09_01_03","0","1","30","","0","0","0","0","character_09_01_03","0", "100","2","1", "0","2", "5","0","30"},
			new string[]{"DUKE","character_10_01_01","0","1","50","","0","0","0","0","character_10_01_01","0", "100","5","2", "0","0", "8","50","30"},
		},
	};

	public static int getGunShopLayout(int tabIndex, int equipmentID)
	{
		return int.Parse(ItemFullData[tabIndex][equipmentID][ITEM_LAYOUT]);
	}

	public static string getItemDataPrefabName(int equip_kind, int equip_idx)
	{
		return equip_idx < 0 ? string.Empty : ItemFullData[equip_kind][equip_idx][ITEM_PREFAB];
	}

	/// <summary>
	/// Character prefab name (under Prefab/npc/), model index and texture index.
	/// </summary>
	public static string[] getCharacterData(int id)
	{
		string[] row = ItemFullData[3][id];
		return new string[]{row[ITEM_PREFAB], row[CHARACTER_MODEL_IDX], row[CHARACTER_MODEL_IDX + 1]};
	}

	public static int[] getItemDataSkillTypeLv(int id)
	{
		string[] row = ItemFullData[3][id];
		return new int[]{int.Parse(row[CHARACTER_SKILL_TYPE]), int.Parse(row[CHARACTER_SKILL_LEVEL])};
	}

	/// <summary>
	/// Skill values 1 and 2 (amount or seconds, and percent) and the cooldown in seconds.
	/// </summary>
	public static int[] getItemDataSkillDataValue(int id)
	{
		string[] row = ItemFullData[3][id];
		return new int[]{int.Parse(row[CHARACTER_MODEL_IDX + 2]), int.Parse(row[CHARACTER_MODEL_IDX + 3]), int.Parse(row[CHARACTER_MODEL_IDX + 4])};
	}

	// Skill type: 0 heal, 1 big head, 2 slow motion, 3 invincible, 4 air strike, 5 power up.
	public static int[] SkillTypeToDropItemIdx = {(int)DropItem.Medic, (int)DropItem.Scope, (int)DropItem.SlowMotion, (int)DropItem.Helmet, (int)DropItem.WalkieTalkie, (int)DropItem.Beverages};

	public static string getSkillTexture(int[] saveSkillValue)
	{
		return "btn_skill_" + (saveSkillValue[0] + 1) + "_" + (saveSkillValue[1] + 1);
	}

	//================ weapon rows: Weapons_Data_List[tab][item][column], tabs 0..2 as ItemFullData
	// 0 shot mode (0 single, 2 automatic), 1 shell mode (2 loads after each shot), 2 shot kind
	// (0 bullet, 4 rocket, 5 thrown), 3 shot interval, 4 power, 5 power loss per target,
	// 6-9 damage by level, 10-11 magazine, 12 accuracy deviation, 13 deviation unit, 14 shake
	// resume, 15-16 recoil, 17 recoil resume, 18 crosshair expand, 19 its resume, 20 pellet
	// spread, 21 pellets (-1 one), 22-23 reload time (-1 none), 24-25 load time, 26 sniper scope
	// (-1 never, 1 on), 27 launcher grenade damage, 28 launcher grenades (-1 none), 29 hit fly
	// power, 30 animator data index.
	public static object[][][] Weapons_Data_List = {
		new object[][]{
			new object[]{2,0,0,0.1f,100,60, 40,44,48,52, 30,40, 8,1.5f,20f, 6,4,30, 8,30, 0,-1, 2.0f,1.6f, 0.5f,0.45f, -1, 200,3, 0, 1},
			new object[]{2,0,0,0.12f,120,60, 50,55,60,65, 30,40, 10,1.5f,20f, 9,6,30, 10,30, 0,-1, 2.2f,1.8f, 0.5f,0.45f, -1, 0,-1, 0, 1},
			new object[]{2,0,0,0.08f,80,60, 30,33,36,40, 30,40, 7,1.2f,25f, 4,3,35, 6,35, 0,-1, 1.8f,1.5f, 0.5f,0.45f, -1, 0,-1, 0, 1},
			new object[]{0,2,0,0.4f,60,60, 25,28,31,34, 6,8, 12,2f,15f, 12,9,25, 14,25, 6,8, 0.5f,0.4f, 0.5f,0.45f, -1, 0,-1, 50, 2},
			new object[]{0,2,0,1.0f,200,50, 150,165,180,200, 5,7, 4,1f,20f, 15,12,20, 4,20, 0,-1, 3.0f,2.5f, 1.0f,0.8f, 1, 0,-1, 100, 3},
			new object[]{2,0,0,0.09f,120,60, 38,42,46,50, 100,150, 12,2f,15f, 8,6,25, 12,25, 0,-1, 4.0f,3.5f, 0.6f,0.5f, -1, 0,-1, 0, 4},
			new object[]{0,0,4,0.8f,0,0, 300,330,360,400, 6,6, 6,1.5f,20f, 10,8,20, 8,20, 0,-1, 4.5f,4.0f, 0.5f,0.45f, -1, 0,-1, 0, 6},
		},
		new object[][]{
			new object[]{0,0,0,0.25f,60,60, 30,33,36,40, 7,9, 6,1.2f,25f, 5,4,35, 6,35, 0,-1, 1.5f,1.2f, 0.4f,0.35f, -1, 0,-1, 0, 0},
			new object[]{0,0,0,0.2f,60,60, 28,31,34,37, 15,18, 6,1.2f,25f, 4,3,35, 6,35, 0,-1, 1.5f,1.2f, 0.4f,0.35f, -1, 0,-1, 0, 0},
			new object[]{2,0,0,0.07f,50,60, 22,24,26,28, 17,33, 9,1.5f,20f, 5,4,30, 8,30, 0,-1, 1.5f,1.2f, 0.4f,0.35f, -1, 0,-1, 0, 0},
			new object[]{0,0,0,0.4f,100,50, 60,66,72,80, 7,9, 8,1.5f,20f, 10,8,25, 10,25, 0,-1, 1.8f,1.5f, 0.4f,0.35f, -1, 0,-1, 20, 0},
		},
		new object[][]{
			new object[]{0,0,5,1.0f,0,0, 200,200,200,200, 99,99, 0,0f,0f, 0,0,0, 0,0, 0,-1, -1f,-1f, 0.5f,0.5f, -1, 0,-1, 0, 5},
			new object[]{0,0,5,1.0f,0,0, 5,5,5,5, 99,99, 0,0f,0f, 0,0,0, 0,0, 0,-1, -1f,-1f, 0.5f,0.5f, -1, 0,-1, 0, 5},
		},
	};

	const int W_SHOT_MODE = 0, W_SHELL_MODE = 1, W_MAGAZINE = 10, W_PELLETS = 21, W_RELOAD = 22, W_LOAD = 24, W_ANIMATOR = 30;
	const int ANIMATOR_PISTOL = 0, ANIMATOR_SHOTGUN = 2;

	static int weaponInt(int kind, int idx, int col)
	{
		return Convert.ToInt32(Weapons_Data_List[kind][idx][col]);
	}

	static int upgrade(int level)
	{
		return level > 0 ? 1 : 0;
	}

	/// <summary>
	/// -1 for an empty slot.
	/// </summary>
	public static int getWeaponAnimatorDataIndex(int equip_kind, int equip_idx)
	{
		return equip_idx < 0 ? -1 : weaponInt(equip_kind, equip_idx, W_ANIMATOR);
	}

	public static string getWeaponAnimatorDataControllerName(string characterName, int equip_kind, int equip_idx)
	{
		int animator = getWeaponAnimatorDataIndex(equip_kind, equip_idx);
		return animator < 0 ? string.Empty : "Animator/" + characterName + "/" + AnimatorData.getAnimatorController(animator);
	}

	public static bool getWeaponIsShotgun(int weaponMode, int equip_idx)
	{
		return equip_idx >= 0 && weaponInt(weaponMode, equip_idx, W_ANIMATOR) == ANIMATOR_SHOTGUN;
	}

	public static bool getWeaponIsFireLoad(int weaponMode, int equip_idx)
	{
		return equip_idx >= 0 && weaponInt(weaponMode, equip_idx, W_SHELL_MODE) == 2;
	}

	public static float getWeaponReloadTime(int weaponMode, int equip_idx, int reloadLevel)
	{
		return equip_idx < 0 ? -1 : Convert.ToSingle(Weapons_Data_List[weaponMode][equip_idx][W_RELOAD + upgrade(reloadLevel)]);
	}

	public static float getWeaponLoadTime(int weaponMode, int equip_idx, int loadLevel)
	{
		return equip_idx < 0 ? 0 : Convert.ToSingle(Weapons_Data_List[weaponMode][equip_idx][W_LOAD + upgrade(loadLevel)]);
	}

	public static int getWeaponShotMode(int weaponMode, int equip_idx)
	{
		return equip_idx < 0 ? -1 : weaponInt(weaponMode, equip_idx, W_SHOT_MODE);
	}

	public static int getWeaponDataMagazineCount(int weaponMode, int equip_idx, int magazineLevel)
	{
		return weaponInt(weaponMode, equip_idx, W_MAGAZINE + upgrade(magazineLevel));
	}

	/// <summary>
	/// Pistols never spend their reserve (as InputControl does for the "Pistol" controller).
	/// </summary>
	public static bool isPistolWeapon(int weaponMode, int equip_idx)
	{
		return equip_idx >= 0 && weaponMode < Weapons_Data_List.Length && weaponInt(weaponMode, equip_idx, W_ANIMATOR) == ANIMATOR_PISTOL;
	}

	//================ drops and power-ups
	public static string Drop_Item_Path = "Prefab/items/";
	// Indexed by DropItem (Medic .. Cash).
	public static string[] Drop_Item_Prefab = {"item_medic","item_ammo","item_grenade","item_scope","item_slowmotion","item_helmet","item_walkietalkie","item_beverages","item_cash"};
	// Indexed by the grenade item (tab 2).
	public static string[] Drop_Item_Grenade_Prefab = {"item_grenade_m67","item_grenade_flashbang"};
	public static string BigBomb_Prefab = "Prefab/items/item_bigbomb";
	// Per GameMode (Campaign .. Assault): weights of DropItem 0..7, then the cash weight.
	public static int[][] DropItemWeight = {
		new int[]{30,30,20,5,5,5,3,5,10},
		new int[]{30,30,20,5,5,5,3,5,10},
		new int[]{30,30,20,5,5,5,3,5,10},
		new int[]{30,30,20,5,5,5,3,5,10},
		new int[]{30,30,20,5,5,5,3,5,10},
		new int[]{0,0,0,5,5,0,0,5,10},
		new int[]{30,30,20,5,5,5,3,5,10},
	};
	public static int DropItemCashKindNum = 1;

	// Seconds, real time.
	public static float BIG_HEAD_TIME = 10;
	public static float SLOW_MOTION_TIME = 5;
	public static float SLOW_MOTION_NUMBER = 0.5f;	// time scale
	public static float I_AM_GOD_TIME = 10;
	public static float ENERGY_TIME = 10;
	public static float POWER_UP_NUMBER = 0.5f;		// extra damage ratio
	public static float AMMO_UNLIMITED_TIME = 10;
	// A hand grenade with damage at or below this is a flash grenade.
	public static float Grenade_Damage_Min = 10;
}
