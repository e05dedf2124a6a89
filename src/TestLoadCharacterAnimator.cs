/*
 * Configures a character object for testing models and animation. Awake passes the inspector's
 * model, texture and animator indices and weapon names into the saved object's ModelBodyAnimator.
 * Start then aims that object's ModelAnimator at a target. Both read saveCharacterObj. Two
 * LoadModelPrefab overloads instantiate a prefab from Resources and apply the same setup, one from
 * explicit arguments, one from an ATESTMODELLIST row.
 */
using UnityEngine;
[System.Serializable]
public class TestLoadCharacterAnimator : MonoBehaviour {
    public GameObject saveCharacterObj;

    public int modexIdx;
    public int textureIdx;
    public int animatorIdx;
     
    /// <summary>
    /// -1 means no weapon for that hand; Awake then passes string.Empty instead of indexing
    /// WeaponNameIdxList.
    /// </summary>
    public int weaponNameIdxRight=-1;
    public int weaponNameIdxLeft=-1;
    
    public Transform target;
    
    /// <summary>
    /// Indexed by weaponNameIdxRight and weaponNameIdxLeft, so valid values are -1 to 6.
    /// </summary>
    public string[] WeaponNameIdxList = new string[]
    {
        "weapon_m4a1",
        "weapon_remington700",
        "weapon_ak47",
        "weapon_m67",
        "weapon_shield",
        "weapon_Walther_p38",
        "weapon_m4a1",
    };

    /// <summary>
    /// Position 2 holds Snipe; the snipe row of ATESTMODELLIST passes 2 as its animator index.
    /// </summary>
    public string[] AnimatorIdxLIST = new string[]
    {
        "Assault",
        "Hostage",
        "Snipe",
        "Animal",
        "Pistol",
        "Machine",
        "Shotgun",
        "Grenade",
        "Mgl",
        "Kidnapper",
        "HostageKidnapped",
        "Shield",
        "M134",
    };

    /// <summary>
    /// Each row is a prefab name under Prefab/npc/, then model, texture and animator indices, read
    /// as obj[0] to obj[3] by the second LoadModelPrefab.
    /// </summary>
    [System.NonSerialized]
    public static object [][] ATESTMODELLIST = 
    {
        new object[]{"character_01_assault",    (int)MODEL.character_01_01_01, 0, 0},
        new object[]{"character_01_snipe",      (int)MODEL.character_01_01_01, 0, 2},
        new object[]{"character_01_assault",    (int)MODEL.character_01_02_01, 0, 0},
        new object[]{"character_01_pistol",     (int)MODEL.character_01_02_01, 0, 0},
        new object[]{"character_01_assault",    (int)MODEL.character_01_03_01, 0, 0},
        new object[]{"character_01_assault",    (int)MODEL.character_01_03_01, 1, 0},
        new object[]{"character_01_assault",    (int)MODEL.character_01_04_01, 0, 0},
        new object[]{"character_01_grenade",    (int)MODEL.character_01_04_01, 0, 0},
    };

    public void Awake()
    {   
        // Without a saved object Awake does nothing.
        if(saveCharacterObj!=null)
        {
            ModelBodyAnimator _ctrl = saveCharacterObj.GetComponent<ModelBodyAnimator>();
            _ctrl.SetModelIndex(modexIdx, textureIdx, animatorIdx);
            _ctrl.isPlayer = true;
            ModelAnimator animatorCtrl = saveCharacterObj.GetComponent<ModelAnimator>();
            animatorCtrl.onGUIDebug = true;
            // For example weaponNameIdxRight = 2 selects weapon_ak47 for the right hand.
            _ctrl.SetWeaponName("prefab/weapons/", 
                weaponNameIdxRight == -1 ? string.Empty : WeaponNameIdxList[weaponNameIdxRight],
                weaponNameIdxLeft == -1 ? string.Empty : WeaponNameIdxList[weaponNameIdxLeft]);
        }
    }
    
       
    public void Start () 
    {
        if(target)
        {
            ModelAnimator animatorCtrl = saveCharacterObj.GetComponent<ModelAnimator>();
            // Takes the Animator from the same object when none is assigned, before the look-at is
            // set.
            if(!animatorCtrl.animator)
                animatorCtrl.animator = animatorCtrl.GetComponent<Animator>();
            animatorCtrl.SetLookAtTarget(target);
            animatorCtrl.SetLookAtTarget(true);
        }
    }
       
    public void Update () 
    {
    }

    /// <summary>
    /// Instantiates the Resources asset at file_name and configures its ModelBodyAnimator with one
    /// weapon name and animator index fixed at 2.
    /// </summary>
    public GameObject LoadModelPrefab(string file_name, int model_idx, int texture_idx,  string equip_path, string equip_name, string dynamic_animation)
    {
        GameObject _object = Instantiate(Resources.Load(file_name)) as GameObject;
        // _object is null when the instance is not a GameObject; an error is logged in debug
        // builds and null returned.
        if(_object != null)
        {
			ModelBodyAnimator _ctrl = _object.GetComponent<ModelBodyAnimator>();
            _ctrl.SetModelIndex(model_idx, texture_idx, 2);
            _ctrl.SetWeaponName(equip_path, equip_name);
        }
        else if(Debug.isDebugBuild) Debug.LogError("LoadModelPrefab : " + file_name + "  is Empty!");
        
        
        
        return _object;
    }
    
    
    /// <summary>
    /// For ATESTMODELLIST[1] this loads Prefab/npc/character_01_snipe with model 0, texture 0 and
    /// animator 2.
    /// </summary>
    public GameObject LoadModelPrefab(object [] obj,  string equip_name)
    {
        GameObject _object = Instantiate(Resources.Load("Prefab/npc/" + obj[0])) as GameObject;
        if(_object != null)
        {
			ModelBodyAnimator _ctrl = _object.GetComponent<ModelBodyAnimator>();
			// Unboxing with (int) needs each entry to be a boxed int, as ATESTMODELLIST rows are;
			// anything else throws InvalidCastException.
			_ctrl.SetModelIndex((int)obj[1], (int)obj[2], (int)obj[3]);
            _ctrl.SetWeaponName("Prefab/weapons/", equip_name);
            
            ModelAnimator animatorCtrl = _object.GetComponent<ModelAnimator>();
            animatorCtrl.onGUIDebug = true;
        }
        else if(Debug.isDebugBuild) Debug.LogError("LoadModelPrefab : " + "Prefab/npc/" + obj[0] + "  is Empty!");
        
        
        
        return _object;
    }
}
