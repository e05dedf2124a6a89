/*
 * Builds the scene for the level chosen in ConstInstance. In Awake it first applies any inspector
 * test overrides, then reads that level's data row to get its game mode. Each path template for
 * that mode has its "##0" and "##1" placeholders filled from the level_name table, and the result
 * is loaded from Resources under "Prefab/" and instantiated. After these, the common prefabs are
 * loaded for every level. Static helpers use the same level_name table to turn a main/sub index
 * pair into a stage name or a localized map name.
 */
using System;

using UnityEngine;

using Paladin;

using Boo.Lang;


[Serializable]
public class LevelResourceLoader : MonoBehaviour {
    /// <summary>
    /// A value of -1 means no override; any other value is written into ConstInstance before the
    /// level data lookup, so a scene can run on its own with a fixed level.
    /// </summary>
    public int test_mainLevelIndex = -1;
    public int test_subLevelIndex = -1;
    /// <summary>
    /// Holds the row returned by LevelData.getLevelData; Awake reads only its game mode column.
    /// </summary>
    protected int[] current_level_data;
    /// <summary>
    /// Used as the row index into prefab_resource, so it must lie in 0..6 to match that table's
    /// seven rows.
    /// </summary>
    private int gameMode;
    
    /// <summary>
    /// Every Resources.Load path is this prefix concatenated directly with a name, so the trailing
    /// slash is required.
    /// </summary>
    [NonSerialized]public static string prefab_path=@"Prefab/";
    
    [NonSerialized]public static string level_name_prefix="Stage_";
    
    /// <summary>
    /// Indexed as [main][sub], giving {map part, mode suffix}. For example, [2][3] gives
    /// {"Jungle_Static_011","_Hunting"}. getLevelMapName takes the map part's text before its first
    /// underscore, so every map part needs an underscore. The debug entry's suffix is empty, so
    /// "##1" is erased for it.
    /// </summary>
    [NonSerialized]public static string[][][] level_name = new string[][][]{    
        // Debug 0-0
        new string[][]{
            new string[]{"Range_Static_001",string.Empty}
        },
        // Menu 1-0
        new string[][]{
            // 1-0
            new string[]{"Dust_Static_001","_Campaign"},
            new string[]{"Jungle_Static_001","_Campaign"},
            new string[]{"Dust_Static_001","_Campaign"},
            new string[]{"Jungle_Static_001","_Rescue"},
            new string[]{"Dust_Static_002","_Campaign"},
            new string[]{"Dust_Move_001","_Assault"}
        }, 
        // jungle 2-0 / lv1 
        new string[][]{
            new string[]{"Dust_Static_001","_Campaign"},
            new string[]{"Jungle_Static_002","_Campaign"},
            new string[]{"Dust_Static_002","_Campaign"},
            new string[]{"Jungle_Static_011","_Hunting"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"}
        }, 
        // jungle 2-0 / lv2  
        new string[][]{    
            new string[]{"Dust_Static_001","_Campaign"},
            new string[]{"Jungle_Static_002","_Campaign"},
            new string[]{"Dust_Static_002","_Campaign"},
            new string[]{"Jungle_Static_011","_Hunting"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"}
        },    
        // jungle 2-0 / lv3  
        new string[][]{
            new string[]{"Dust_Static_001","_Campaign"},
            new string[]{"Jungle_Static_002","_Campaign"},
            new string[]{"Dust_Static_002","_Campaign"},
            new string[]{"Jungle_Static_011","_Hunting"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"}
        },    
        // jungle 2-0 / lv4  
        new string[][]{
            new string[]{"Dust_Static_001","_Campaign"},
            new string[]{"Jungle_Static_002","_Campaign"},
            new string[]{"Dust_Static_002","_Campaign"},
            new string[]{"Jungle_Static_011","_Hunting"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"}
        },    
        // jungle 2-0 / lv5 
        new string[][]{ 
            new string[]{"Dust_Static_001","_Campaign"},
            new string[]{"Jungle_Static_002","_Campaign"},
            new string[]{"Dust_Static_002","_Campaign"},
            new string[]{"Jungle_Static_011","_Hunting"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"},
            new string[]{"Jungle_Static_011","_Hunting"},
            new string[]{"Dust_Static_002","_Rescue"}
        },    
        // jungle 2-0 / lv6  
        new string[][]{
            new string[]{"Dust_Static_001","_Campaign"},
            new string[]{"Jungle_Static_002","_Campaign"},
            new string[]{"Dust_Static_002","_Campaign"},
            new string[]{"Jungle_Static_011","_Hunting"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"},
            new string[]{"Dust_Static_002","_Rescue"},
            new string[]{"Jungle_Move_001","_Escort"},
            new string[]{"Jungle_Static_011","_Hunting"},
            new string[]{"Dust_Static_002","_Rescue"}
        },        
    };

    /// <summary>
    /// The position of a matching prefix here selects the column in each Level_Map_Name row, so
    /// both tables must keep the same order.
    /// </summary>
    [NonSerialized]public static string[] Level_Map_Prefix = new string[]{
        "Dust",
        "Jungle",
        "Italy",
        "West",
        "Port",
        "Snow",
        "Storehouse"
    };
    
    /// <summary>
    /// Rows are indexed by (int)ConstInstance.buildLocal, and each row lists the display names in
    /// Level_Map_Prefix order.
    /// </summary>
    [NonSerialized]public static string[][] Level_Map_Name = new string[][]{
        new string[]{
            "Dust",
            "Jungle",
            "Italy",
            "West",
            "Port",
            "Snow",
            "Storehouse"
        },
        new string[]{
            "Dust",
            "Jungle",
            "Italy",
            "West",
            "Port",
            "Snow",
            "Storehouse"
        },
        new string[]{
            "沙漠",
            "叢林",
            "義大利",
            "西部",
            "港口",
            "雪地",
            "倉庫"
        },
        new string[]{
            "沙漠",
            "叢林",
            "義大利",
            "西部",
            "港口",
            "雪地",
            "倉庫"
        },
        new string[]{
            "Dust",
            "Jungle",
            "Italy",
            "West",
            "Port",
            "Snow",
            "Storehouse"
        }        
    };

    /// <summary>
    /// Rows are indexed by game mode value. The VIP row loads three prefabs, and its
    /// "npc/hostage_01_vip" entry has no placeholders, so it loads unchanged.
    /// </summary>
    string[][] prefab_resource = new string[][]{
        new string[]{"Scenes/GameLevel/EnemyPoints_##0##1"},    //DEBUG
        new string[]{"Scenes/GameLevel/EnemyPoints_##0##1"},    //GameMode.Campaign     
        new string[]{"Scenes/GameLevel/EnemyPoints_##0##1"},    //GameMode.Survival
        new string[]{"Scenes/GameLevel/EnemyPoints_##0##1","Scenes/GameLevel/VIPPoints_##0","npc/hostage_01_vip"}, //GameMode.VIP
        new string[]{"Scenes/GameLevel/EnemyPoints_##0##1"},    //GameMode.Boss
        new string[]{"Scenes/GameLevel/EnemyPoints_##0##1"},     //GameMode.Hostage
        new string[]{"Scenes/GameLevel/EnemyPoints_##0##1"}    //GameMode.Assault
    };    
    /// <summary>
    /// Loaded for every level, after the mode-specific prefabs.
    /// </summary>
    string[] prefab_common = new string[]{
        "Scenes/GameLevel/CameraPrefabs"
    };    
    
    
	/// <summary>
	/// Trace for main 1, sub 5: the entry is {"Dust_Move_001","_Assault"}, so
	/// "Scenes/GameLevel/EnemyPoints_##0##1" becomes
	/// "Prefab/Scenes/GameLevel/EnemyPoints_Dust_Move_001_Assault".
	/// </summary>
	public virtual void Awake () {
        
        //override
        if(test_mainLevelIndex != -1) ConstInstance.mainLevelSelectIndex = test_mainLevelIndex;
        if(test_subLevelIndex  != -1) ConstInstance.subLevelSelectIndex = test_subLevelIndex;
        if(test_mainLevelIndex != -1 || test_subLevelIndex != -1) 
            if(Debug.isDebugBuild) Debug.LogWarning("[Warring] GameControl 目前在單獨測試模式!!!");
        
        // The overrides above must come first, because the indices are read here and again in the
        // loop below.
        current_level_data=LevelData.getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
        gameMode = current_level_data[(int)LEVEL_DATA_COL.LEVEL_GAME_MODE];
        
        
        for(int i=0;i<prefab_resource[gameMode].Length;i++ ){
            //--Replace 001
            string prefab_name = prefab_resource[gameMode][i].Replace("##0",level_name[ConstInstance.mainLevelSelectIndex][ConstInstance.subLevelSelectIndex][0]);
            //--Replace CampRescure
            prefab_name = prefab_name.Replace("##1",level_name[ConstInstance.mainLevelSelectIndex][ConstInstance.subLevelSelectIndex][1]);
            
            if(Debug.isDebugBuild) Debug.Log("prefab_resource="+prefab_name);
            // If a path has no matching resource, Resources.Load returns null, and Instantiate
            // rejects null with an exception.
            Instantiate(Resources.Load(prefab_path+prefab_name));
        }
        
        for(int i=0;i<prefab_common.Length;i++ ){
            if(Debug.isDebugBuild) Debug.Log("prefab_common="+prefab_common[i]);
            Instantiate(Resources.Load(prefab_path+prefab_common[i]));
        }
	}
	public virtual void Start () {	    
	}	
    public virtual void Update () {	       	
	}
    //--------------utility
    public static string getLevelName(){
        // Uses the current selection from ConstInstance.
        return getLevelName(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
    }
    public static string getLevelName(int mainIndex, int subIndex){
        // For example, main 2, sub 1 gives "Stage_Jungle_Static_002"; the mode suffix is left out.
        return level_name_prefix+level_name[mainIndex][subIndex][0];// don't include gameMode
    }    
    
    public static string getLevelMapName(){
        return getLevelMapName(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
    }    
    
    /// <summary>
    /// Trace: "Jungle_Static_002" gives prefix "Jungle", which matches index 1, so the result is
    /// Level_Map_Name[buildLocal][1].
    /// </summary>
    public static string getLevelMapName(int mainIndex, int subIndex){
        string mapName = level_name[mainIndex][subIndex][0];
        // If the name has no underscore, IndexOf returns -1 and Substring throws
        // ArgumentOutOfRangeException.
        string mapPrefix = mapName.Substring(0,mapName.IndexOf("_"));        
        if(Debug.isDebugBuild) Debug.LogWarning("LevelResourceLoader levelPrefix = "+mapPrefix);
        
        int index=0;
        for(index=0;index<Level_Map_Prefix.Length;index++){
            if(mapPrefix==Level_Map_Prefix[index]) break;
        }
        // The loop ran to the end without a match, so after logging the first column is used.
        if(index==Level_Map_Prefix.Length){
            if(Debug.isDebugBuild) Debug.LogError("LevelResourceLoader getLevelMapName() Error");
            index=0;    
        }
        
        return Level_Map_Name[(int)ConstInstance.buildLocal][index];
    }
}
