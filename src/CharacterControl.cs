/*
 * Shows a preview character model holding its equipped weapon and plays a random idle animation on
 * a timer. Start reads the character data and calls createCharacterModel. That method instantiates
 * the prefab, strips its gameplay components, parents it here and then calls
 * setAnimatorControllerAndWeapon. Animator controllers and weapon instances are cached in two
 * Hashtables keyed by resource or prefab name. loadObjCnt counts fresh instantiations, and once it
 * reaches five, every cached weapon but the current one is destroyed and unused assets are
 * unloaded.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterControl : MonoBehaviour
{
	/// <summary>
	/// The index of each name matches a CC_ constant, and setAnimatorAct plays the state by this
	/// name.
	/// </summary>
	static public string[] actName = new string[] {"Aim", "Idle", "Victory"};
	static public int CC_AIM = 0,CC_IDLE = 1,CC_VICTORY = 2;
	
	public Hashtable controllerHT = new Hashtable();
	public Hashtable weaponHT = new Hashtable();
	
	/// <summary>
	/// Counts models and weapons instantiated since the last purge; once it is 5 or more,
	/// setAnimatorControllerAndWeapon purges the weapon cache.
	/// </summary>
	int loadObjCnt = 0;
	
	public string characterName;
	public ModelBodyAnimator bodyScript;
	public ModelAnimator animatorScript;
	public GameObject weaponObject;
	public GameObject characterObject;
	
	/// <summary>
	/// The last equipment applied, kept so the three-argument createCharacterModel can rebuild a
	/// model with the same weapon.
	/// </summary>
	public int saveLastKind;
	public int saveLastEquipIdx;
	public int saveLastStoreItemIdx;
	
	public bool isShow = true;
	public float timeToChangeAct = 3;
	/// <summary>
	/// Accumulates deltaTime; a negative value delays the next random act by that many extra
	/// seconds.
	/// </summary>
	public float timeToChangeActCnt;
	
	public int actState;
	
	public void Start()
	{
		// Element 0 is the model name, 1 the model index and 2 the texture index, as passed to
		// createCharacterModel.
		string[] characterData = LevelData.getCharacterData(ConstInstance.getLevelDataEquipmentID(3));
		saveLastKind = 0;
		saveLastEquipIdx = ConstInstance.getLevelDataEquipmentID(0);
		saveLastStoreItemIdx = ConstInstance.getEquipmentIndex(0);
		createCharacterModel(characterData[0], int.Parse(characterData[1]), int.Parse(characterData[2]), 0, saveLastEquipIdx, saveLastStoreItemIdx);
		
		// Reset after the first build so the initial model and weapon do not count toward the
		// purge threshold.
		loadObjCnt = 0;
	}
	
	public void Update()
	{
		if(isShow)
		{
			timeToChangeActCnt += Time.deltaTime;
			if(timeToChangeActCnt > timeToChangeAct)
			{
				timeToChangeActCnt = 0;
				// The integer Random.Range excludes its upper bound, so only Aim (0) or Idle (1)
				// is picked here; Victory is played only by setAnimatoriVictory.
				actState = Random.Range(0,CC_VICTORY);
				if(actState == CC_IDLE)
					timeToChangeActCnt -= Random.Range(0f,3f); 								//如果有隨機到Idle的時候會等更久
				
				setAnimatorAct(actState);
			}
		}
	}
	//===
	public virtual void setAnimatorAct(int _idx)
	{
		// Silently does nothing when no ModelAnimator was found on the model.
		if(animatorScript)	animatorScript.Play(actName[_idx]);
	}
	//===
	public virtual IEnumerator setAnimatoriVictory()
	{
		// Run as a coroutine. The timer is set to between -10 and -5, so Update waits 8 to 13
		// seconds (until it passes 3) before picking another act. Idle plays first, then Victory
		// after 0.3 seconds.
		actState = CC_IDLE;
		timeToChangeActCnt = Random.Range(-10f,-5f);
		setAnimatorAct(CC_IDLE);
		yield return new WaitForSeconds(0.3f);
		setAnimatorAct(CC_VICTORY);
	}
	//===
	public virtual void setAnimatorControllerAndWeapon(int equip_kind, int equip_idx, int store_item_idx)
	{
		// The controller is set before the weapon is attached to the body.
		setAnimatorController(equip_kind, equip_idx, store_item_idx);
		setWeapon(equip_kind, equip_idx, store_item_idx);
		
		// -------- load weapon obj lmit --------
		if(loadObjCnt >= 5)
		{
			// Every cached weapon whose name differs from the current one is destroyed, and the
			// current weapon is re-added as the only entry. The comparison works because each
			// weapon is named after its prefab, which is also its key.
			loadObjCnt = 0;
			string objName;
			GameObject tmpGO;
			foreach (object key  in  weaponHT.Keys)
			{
				objName = key as string;
				if(weaponObject.name != objName)
				{
					tmpGO = weaponHT[objName] as GameObject;
					Destroy(tmpGO);
				}
			}
			weaponHT.Clear();
			weaponHT.Add(weaponObject.name, weaponObject);
			Resources.UnloadUnusedAssets();
		}
	}
	
	public virtual void setAnimatorController(int equip_kind, int equip_idx, int store_item_idx)
	{
		RuntimeAnimatorController controller=null;
		
		// The controller resource name depends on the character name as well as the equipment. The
		// cache means that switching back to a weapon reuses the controller already loaded.
		string _controllerName = LevelData.getWeaponAnimatorDataControllerName(characterName, equip_kind, equip_idx);
		if(controllerHT.ContainsKey(_controllerName))
			controller = controllerHT[_controllerName] as RuntimeAnimatorController;
		else
		{
			controller = (RuntimeAnimatorController)Resources.Load(_controllerName);
			controllerHT[_controllerName] = controller;
		}
		bodyScript.setAnimatorController(controller);
		
				int animaData_idx = LevelData.getWeaponAnimatorDataIndex(equip_kind, equip_idx);
				animatorScript.initAnimatorData(AnimatorData.getAnimatorData(animaData_idx), animaData_idx);
		
	}
	//-------
	public virtual void setWeapon(int equip_kind, int equip_idx, int store_item_idx)
	{
		// Hides the previous weapon and reparents it under this object, so it stays in weaponHT
		// and can be reactivated later instead of loaded again.
		checkWeapon();
		string weaponPrefabsName = LevelData.getItemDataPrefabName(equip_kind, equip_idx);
		GameObject weapon = null;
		if(weaponHT.ContainsKey(weaponPrefabsName))
			weapon = weaponHT[weaponPrefabsName] as GameObject;
		else
		{
			// The prefab is loaded from the body's gun resource path. The clone is renamed to the
			// prefab name so it matches its cache key.
			GameObject obj = (GameObject)Resources.Load(bodyScript.gunResPath + weaponPrefabsName, typeof(GameObject));
			weapon = (GameObject)Instantiate(obj);
			weapon.name = weaponPrefabsName;
			
			weaponHT[weaponPrefabsName] = weapon;
			
			// Any Rigidbody on the clone is removed. Only fresh instances increment loadObjCnt;
			// cache hits do not.
			if(weapon.rigidbody)
				Destroy(weapon.rigidbody);
			loadObjCnt++;
		}
		
		weaponObject = weapon;
		weaponObject.SetActive(true);
		if(bodyScript)
			bodyScript.setRighrWeaponGO(weapon);

		ModelWeaponBase modelWeaponBase = weapon.GetComponent<ModelWeaponBase>();
		modelWeaponBase.setModelBodyScript(bodyScript);
		ModelWeapon modelWeapon = weapon.GetComponent<ModelWeapon>();
		if(modelWeapon)
		{
			// Each module is On only when its store state equals Buy and Off for any other state.
			// For example, states {Buy, x, Buy, y} become {On, Off, On, Off}.
			int[] moduleLv_ = new int[4]; // Sniper, Recoil, Grenade, Magazine
			moduleLv_[0] = ConstInstance.getStoreItemDataSinperState(equip_kind, store_item_idx);
			moduleLv_[1] = ConstInstance.getStoreItemDataRecoilState(equip_kind, store_item_idx);
			moduleLv_[2] = ConstInstance.getStoreItemDataGrenadeState(equip_kind, store_item_idx);
			moduleLv_[3] = ConstInstance.getStoreItemDataMagazineCountState(equip_kind, store_item_idx);
			for(int i=0;i<4;i++)
				if(moduleLv_[i] == (int)ModuleSellType.ModuleLvType.Buy)
					moduleLv_[i] = (int)ModuleSellType.ModuleLvType.On;
				else
					moduleLv_[i] = (int)ModuleSellType.ModuleLvType.Off;
			modelWeapon.moduleLv = moduleLv_;
			modelWeapon.init();
			// Colliders are removed only after init has run.
			modelWeaponBase.delAllCollider();
		}
		
		// Recorded so a later model rebuild can reapply this weapon.
		saveLastKind = equip_kind;
		saveLastEquipIdx = equip_idx;
		saveLastStoreItemIdx = store_item_idx;
	}
	//=======
	public virtual void checkWeapon()
	{
		if(weaponObject != null)
		{
			weaponObject.transform.parent = this.transform;
			weaponObject.SetActive(false);
		}
	}
	//=======
	public virtual void checkHasModel()
	{
		if(characterObject)
			Destroy(characterObject);
	}
	//=======
	public virtual GameObject createCharacterModel(string model_name, int model_idx, int texture_idx)
	{
		return createCharacterModel(model_name, model_idx, texture_idx,  saveLastKind, saveLastEquipIdx, saveLastStoreItemIdx);
	}
	//=======
	public virtual GameObject createCharacterModel(string model_name, int model_idx, int texture_idx, int equip_kind, int equip_idx, int store_item_idx)
	{
		// Returns null without rebuilding when the same name, model index and texture are already
		// shown. Callers therefore get null both for this no-op and for a failed load.
		if(characterObject && bodyScript.index == model_idx && bodyScript.textutrIndex == texture_idx && characterName == model_name)
			return null;
				
		checkHasModel();
		
		// Counts toward the purge threshold like a weapon load.
		GameObject characterModel = (GameObject)Instantiate(Resources.Load("Prefab/npc/" + model_name)); loadObjCnt++;
		characterName = model_name;
		if(characterModel != null)
		{
			characterObject = characterModel;
			animatorScript = characterModel.GetComponent<ModelAnimator>();
			bodyScript = characterModel.GetComponent<ModelBodyAnimator>();
			// The body receives the animator data index derived from the equipment kind and index.
			bodyScript.SetModelIndex(model_idx, texture_idx, LevelData.getWeaponAnimatorDataIndex(equip_kind, equip_idx));
			bodyScript.isPlayer = true;
			
			setAnimatorControllerAndWeapon(equip_kind, equip_idx, store_item_idx);
			// #### Enemty management
			if(bodyScript.npcCollider)
			{
				// Removes the NPC collider object, CharacterController, ModelHP and enemy audio
				// component, so the model is display-only.
				Destroy(bodyScript.npcCollider.gameObject);
				bodyScript.npcCollider = null;
			}
			CharacterController tmpCC = characterModel.GetComponent<CharacterController>();
			if(tmpCC) Destroy(tmpCC);
			ModelHP tmpMHP = characterModel.GetComponent<ModelHP>();
			if(tmpMHP) Destroy(tmpMHP);
			AudioDynamicObjectOnEnemy tmpAoE = characterModel.GetComponent<AudioDynamicObjectOnEnemy>();
			if(tmpAoE) Destroy(tmpAoE);
			
			// #### Set Model position
			characterModel.transform.parent = this.transform;
			// Places the model at this object's origin with no rotation.
			characterModel.transform.localPosition = Vector3.zero;
			characterModel.transform.localRotation = Quaternion.identity;
			
			return characterModel;
		}
		else
		{
			if(Debug.isDebugBuild) Debug.LogError(" createPlayerModel : Prefab/npc/  " + model_name + "  is Empty!");
			return null;
		}
	}
	
}
