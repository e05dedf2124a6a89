/*
 * Base scene controller that holds the pause and game-over flags, the UI handler references and
 * the player model. It declares many virtual hooks for waves, NPC spawning, kills, hostages, items
 * and damage; here they do nothing or return 0, false or null, so a subclass overrides only what
 * its mode needs. The work done in this class is building the player in createPlayerModel, routing
 * pause through showPauseMenu to GamePauseHandler, and opening the pause menu when the application
 * is suspended. createPlayerModel fills playerModel and playerScript, which setPlayerLookAtDummy
 * and the getters read afterwards. inputControl is never assigned in this class, so a subclass has
 * to set it before createPlayerModel runs or the pause menu is hidden.
 */
using System;
using UnityEngine;

public class GameControlBase : MonoBehaviour {
	
	/// <summary>
	/// Only Pause and Resume change this flag. The base setPause is empty, so the base
	/// showPauseMenu leaves it unchanged.
	/// </summary>
	protected bool isPause = false;
	[HideInInspector]
	public int teachingStep = 19;
	
	public UIPanel gamePanel;
	public GamePauseHandler gamePauseHandler;
	public GameResultHandler gameResultHandler;
	public MissionTipsHandler missionTipsHandler;
	
	protected bool isDelayPause = false;
	/// <summary>
	/// Not set in this class. When true, showPauseMenu toggles the menu but skips the pause change
	/// and the restore of effects and controls.
	/// </summary>
	protected bool isGameOver = false;
	
	protected GameObject playerModel;
	protected ModelPlayer playerScript;
	public LookAtControl lookAtDummyScript;
	protected InputControl inputControl;
	
	
	
	public virtual void Awake()
	{
		// Set again here so the value is 19 at scene start, even if a serialized value differs
		// from the field initializer.
		teachingStep = 19;
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update() {}
	
	public virtual void updateShot()
	{
	}
	
	public virtual void updateHit(bool isHit)
	{
	}
	
	public virtual void hitItem(DropItem _itemType, GameObject gameObject, int money, bool is_use, int _value1, int _value2)
	{
		
	}
	
	public virtual void hitItem(DropItem _itemType, GameObject gameObject, int money)
	{
	}
	
	public virtual bool getPowerUpMode()
	{
		return false;
	}
	
	public virtual float getPowerUpModeNumber()
	{
		return 0;
	}
	
	public virtual bool getAmmoUnlimitedMode()
	{
		return false;
	}
	
	public virtual void setGameOver(bool isDead)
	{
	}
	
	public virtual void setGameOver(bool isDead, bool isSlowMotion)
	{
	}
	
	
	
	/// <summary>
	/// Hiding the menu during play also calls resetEffect and restores the input control mode.
	/// After game over, only the panels change.
	/// </summary>
	public virtual void showPauseMenu(bool isShowMenu)
	{
		if(!isGameOver)
			setPause(isShowMenu);
		
		// The second argument is true, so the game panel stays active whether the pause panel
		// opens or closes.
		gamePauseHandler.showPauseMenu(isShowMenu, true);
		
		if(!isShowMenu && !isGameOver){
			resetEffect();
			inputControl.setControlMode();
		}
	}
	
	public virtual void Pause()
	{
		isPause = true;
	}
	
	public virtual void Resume()
	{
		isPause = false;
	}
	
	public virtual void reset()
	{
		// Puts game time back to normal speed, undoing any time scaling a subclass applied.
		Time.timeScale = 1;
	}
	
	public virtual void resetEffect()
	{
	}
	
	public virtual bool isPaused()
	{
		return isPause;
	}
	
	public virtual void setPause(bool pause)
	{
	}
	
	/// <summary>
	/// Only records the request. The base class never pauses immediately, so it reports false.
	/// </summary>
	public virtual bool setDelayPause()
	{
		isDelayPause = true;
		return false;
	}
	
	public virtual void preAllocation()
	{
		// Allocates 1024 arrays of 1024 bytes each, about 1 MiB in total. Nothing in this class
		// calls this method.
		System.Object[] blocks = new System.Object[1024];
		for(int i=0; i<1024; i++)
		{
		  blocks[i] = new byte[1024];
		}
		// Discard the references so the memory gets
		// garbage collected at some point
		blocks = null;
	}
	
	/// <summary>
	/// The killNpc overloads add one flag at a time: gun shot, head shot, flashed, then MGL. All of
	/// them are empty here.
	/// </summary>
	public virtual void killNpc(GameObject gameObject, bool updateKill, bool isGunShot) {}
	public virtual void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot) {}
	public virtual void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed) {}
	public virtual void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL)
	{
	}
	
	public virtual void applyDamage(float damage)
	{
	}
	
	public virtual void openSelectWeaponPage()
	{
	}
	
	public virtual void setSelectWeapon(bool primaryChange, bool secondaryChange)
	{
	}
	
	/// <summary>
	/// The wave and NPC hooks from here down are no-ops. Through the base class, callers get 0,
	/// false or null.
	/// </summary>
	public virtual void InitWaves() {}
	public virtual void initData() {}
	public virtual int setNpcPoint(int npcIdx) { return 0; }
	public virtual int checkPoint(int[] candidatePoints) { return 0; }
	public virtual void setNpctoWave(int NpcIdx, int NpcCount) {}
	public virtual void setNpctoWave(int NpcIdx) {}
	public virtual bool chectWaveLimit(int waveID, int newNpcIdx) { return false; }
	public virtual void checkNpcWeight() {}
	public virtual bool checkModelLimit(int waveID, int newNpcIdx) { return false; }
	public virtual int getModelCount(int waveID) { return 0; }
	public virtual void checkSpecialModelLimit() {}
	public virtual bool checkSpecialNpc(int AIType) { return false; }
	public virtual void setMotorcycletoWave(int NpcIdx, int NpcCount) {}
	public virtual void setMotorcycletoWave(int NpcIdx) {}
	public virtual void setKidnappertoWave(int NpcIdx, int NpcCount) {}
	public virtual void setKidnappertoWave(int NpcIdx) {}
	public virtual void setHostagetoWave(int NpcIdx, int NpcCount) {}
	public virtual void setHostagetoWave(int NpcIdx) {}
	public virtual int[] resetNpctoWave(int[] NpcArray, int swapIdx, int start) { return null; }
	public virtual bool checkWaveInterval(bool setHostage) { return false; }
	public virtual void setNextWave() {}
	public virtual void setNextWave(bool setHostage) {}
	public virtual void addUpWaveGameObject(GameObject _go) {}
	public virtual int getHostageCount(UnityScript.Lang.Array waveNpcIDs, bool setHostage) { return 0; }
	public virtual int getHostageIndex(UnityScript.Lang.Array waveNpcIDs, int index, bool setHostage) { return 0; }
	public virtual void prepareGenerateAllNpc() {}
	public virtual GameObject preGenerateNpc(int index, bool setHostage) { return null; }
	public virtual void generateNpcCheck(bool setHostage) {}
	public virtual int generateNpc(bool setHostage, int _pointIdx, UnityScript.Lang.Array npcData) { return 0; }
	public virtual int setNpcAI(GameObject model_go, UnityScript.Lang.Array npcData, int _pointIdx) { return 0; }
	public virtual void eraseNpc(GameObject gameObject) {}
	public virtual void updateKill(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL) {}
	public virtual void generateItem(GameObject gameObject) {}
	public virtual void generateMoneyItem(GameObject gameObject, int money) {}
	public virtual void updateHostageSave() {}
	public virtual void updateHostageKill() {}
	public virtual void updateCivilianKill() {}
	public virtual void updateLeft() {}
	public virtual void updateLeft(bool setHostage) {}
	public virtual void updateGUI() {}
	public virtual void updateheadShot() {}
	public virtual void applyStageHitPoint() {}
	public virtual void doGameOver() {}
	public virtual void OnDestroy() {}
	public virtual float GetNpcToPlayerOffset() { return 0; }
	public virtual void updateHostage(bool add, AI_HOSTAGE_BASE Hostage) {}
	public virtual AI_HOSTAGE_BASE getHostage(int index) { return null; }
	public virtual int hasAttackableHostage() { return 0; }
	public virtual bool isHostageAttackable(GameObject hostageGO) { return false; }
	public virtual void doGameStart() {}
	public virtual void doVIP_GameStop() {}
	public virtual void doVIP_GameOver(bool isDead) {}
	public virtual void updateMeat(int npcIdx) {}
	public virtual int getTotalNPCCount() { return 0; }
	public virtual int getGameStatus() { return 0; }
	public virtual int[] getLevelData() { return null; }
	public virtual void addHitPointDummy(GameObject _go, string model_name) {}
	public virtual void setStageHitPoint(bool y_n) {}
	public virtual void setPlayerWalk() {}
	public virtual void setPlayerStop() {}
	public virtual void ShowStageLevelObject() {}
	public virtual void DestroyShowStageLevelObject() {}
	public virtual void AddShowStageLevelObject(int idx) {}
	
	
	
	/// <summary>
	/// Loads Prefab/npc/&lt;model_name&gt; from Resources and sets up its body animator with the
	/// slot 0 weapon and upgrades. It strips physics parts, places the model and attaches
	/// ModelPlayer. Slots 1 and 2 are configured next, and slot 0 last. Both index arrays must hold
	/// at least three entries. If the prefab is missing, it returns false and nothing is changed.
	/// isTraining is not read.
	/// </summary>
	public virtual bool createPlayerModel(bool isTraining, String model_name, int model_idx, int texture_idx, int[] equip_idx, int[] store_item_idx)
	{
		// Debug builds read indices 0 to 2 of both arrays here, before the prefab is even loaded.
		if(Debug.isDebugBuild)
			Debug.Log(" createPlayerModel  model_name :" + model_name + " , model_idx : " + model_idx + " ,texture_idx: " + texture_idx + " ,equip_idx[0]: "
				+equip_idx[0] + " ,[1]:" + equip_idx[1] + " ,[2]:" + equip_idx[2]);
		if(Debug.isDebugBuild)
			Debug.Log("                    ,store_item_idx[0]: " + store_item_idx[0] + " ,[1]:" + store_item_idx[1] + " ,[2]:" + store_item_idx[2]);

		UnityEngine.Object prefab = Resources.Load("Prefab/npc/" + model_name);
		// A missing prefab converts to false, so Instantiate is skipped and model stays null.
		GameObject model = prefab ? GameObject.Instantiate(prefab) as GameObject : null;
		
		if(model != null)
		{
			ModelBodyAnimator bodyAnimator = model.GetComponent<ModelBodyAnimator>();
			bodyAnimator.SetModelIndex(model_idx, texture_idx, LevelData.getWeaponAnimatorDataIndex(0, equip_idx[0]));
			bodyAnimator.SetWeaponName("prefab/weapons/", LevelData.getItemDataPrefabName(0, equip_idx[0]), String.Empty);
			// Four upgrade states for slot 0, in the order sniper, recoil, grenade, magazine
			// count. They are passed through raw, unlike slots 1 and 2, which are reduced to 0 or
			// 1 below.
			int[] weaponData = new int[4];
			weaponData[0] = ConstInstance.getStoreItemDataSinperState(0, store_item_idx[0]);
			weaponData[1] = ConstInstance.getStoreItemDataRecoilState(0, store_item_idx[0]);
			weaponData[2] = ConstInstance.getStoreItemDataGrenadeState(0, store_item_idx[0]);
			weaponData[3] = ConstInstance.getStoreItemDataMagazineCountState(0, store_item_idx[0]);

			bodyAnimator.setWeaponsDataLv(weaponData);
			// animation controller
			String controller_name = LevelData.getWeaponAnimatorDataControllerName(model_name, 0, equip_idx[0]);
			bodyAnimator.setAnimatorController(Resources.Load(controller_name) as RuntimeAnimatorController);
			
			// delete collider
			if(bodyAnimator.npcCollider){
				// The NPC hit collider is destroyed and the reference cleared, so any later check
				// of npcCollider on this body finds none.
				Destroy(bodyAnimator.npcCollider.gameObject);
				bodyAnimator.npcCollider = null;
			}
			
			playerModel = model;
			// The model is parented to this controller's parent, then given a fixed local position
			// and no rotation.
			playerModel.transform.parent = transform.parent;
			playerModel.transform.localPosition = new Vector3(-0.5f, -2.472527f, 10.14334f);
			playerModel.transform.localRotation = Quaternion.identity;
			
			if(playerModel.GetComponent<CharacterController>())
				Destroy(playerModel.GetComponent<CharacterController>());
			
			bodyAnimator.isPlayer = true;
			playerScript = playerModel.AddComponent<ModelPlayer>();
			playerScript.setWeaponMode(0);
			playerScript.setInputCtlScript(inputControl);
			
			playerScript.setCharacterName(model_name);
			
			for(int weaponMode=1; weaponMode<3; weaponMode++)
			{
				// -1 marks an empty slot. No weapon object is created for it, but the per-slot
				// settings after this block still run with index -1.
				if(equip_idx[weaponMode] != -1)
				{
					GameObject weaponGo_prefab = Resources.Load(bodyAnimator.gunResPath + LevelData.getItemDataPrefabName(weaponMode, equip_idx[weaponMode]), typeof(GameObject)) as GameObject;
					GameObject weaponGo = Instantiate(weaponGo_prefab) as GameObject;
					ModelWeaponBase modelWeaponBase = weaponGo.GetComponent<ModelWeaponBase>();
					modelWeaponBase.setModelBodyScript(bodyAnimator);
					ModelWeapon modelWeapon = weaponGo.GetComponent<ModelWeapon>();
					if(modelWeapon)
					{
						int[] moduleWeaponData = new int[4];
						moduleWeaponData[0] = ConstInstance.getStoreItemDataSinperState(weaponMode, store_item_idx[weaponMode]);
						moduleWeaponData[1] = ConstInstance.getStoreItemDataRecoilState(weaponMode, store_item_idx[weaponMode]);
						moduleWeaponData[2] = ConstInstance.getStoreItemDataGrenadeState(weaponMode, store_item_idx[weaponMode]);
						moduleWeaponData[3] = ConstInstance.getStoreItemDataMagazineCountState(weaponMode, store_item_idx[weaponMode]);

						for(int confIndex=0; confIndex<4; confIndex++)
						{
							// Only a store state of 2 counts as active. For example, {2, 1, 0, 2}
							// becomes {1, 0, 0, 1}.
							if(moduleWeaponData[confIndex] == 2)
								moduleWeaponData[confIndex] = 1;
							else
								moduleWeaponData[confIndex] = 0;
						}
						
						modelWeapon.moduleLv = moduleWeaponData;
					}
					
					// The weapon keeps no rigidbody or colliders. It stays inactive until its slot
					// is selected and is stored in weaponGOs by slot number.
					if(weaponGo.rigidbody)
						Destroy(weaponGo.rigidbody);
					modelWeaponBase.delAllCollider();
					
					weaponGo.SetActive(false);
					
					playerScript.weaponGOs[weaponMode] = weaponGo;
	
					// animation controller
					controller_name = LevelData.getWeaponAnimatorDataControllerName(model_name, weaponMode, equip_idx[weaponMode]);
					playerScript.weaponControllers[weaponMode] = Resources.Load(controller_name) as RuntimeAnimatorController;
					// A missing controller is only logged, and only in debug builds. The slot
					// keeps a null controller.
					if(playerScript.weaponControllers[weaponMode] == null && Debug.isDebugBuild)
						Debug.LogError(" controller_name : " + controller_name + "  is Empty!");
				}
				
				// init takes no slot argument, so it applies to the weapon mode selected here.
				playerScript.setWeaponMode(weaponMode);
				int weaponKey = LevelData.getWeaponAnimatorDataIndex(weaponMode, equip_idx[weaponMode]);
				bodyAnimator.setAnimatorDataIdx(weaponKey);
				playerScript.setIsShotgun(weaponMode, LevelData.getWeaponIsShotgun(weaponMode, equip_idx[weaponMode]));
				playerScript.setIsFireLoad(weaponMode, LevelData.getWeaponIsFireLoad(weaponMode, equip_idx[weaponMode]));
				playerScript.setReloadTime(weaponMode, LevelData.getWeaponReloadTime(weaponMode, equip_idx[weaponMode], ConstInstance.getStoreItemDataReload(weaponMode, store_item_idx[weaponMode])));
				playerScript.setLoadTime(weaponMode, LevelData.getWeaponLoadTime(weaponMode, equip_idx[weaponMode], ConstInstance.getStoreItemDataLoad(weaponMode, store_item_idx[weaponMode])));
				playerScript.init(LevelData.getWeaponAnimatorDataIndex(weaponMode, equip_idx[weaponMode]));
			}
			
			// Slot 0 is configured last, so the player ends in mode 0 with slot 0's animator data
			// index active.
			playerScript.setWeaponMode(0);
			int knifeKey = LevelData.getWeaponAnimatorDataIndex(0, equip_idx[0]);
			bodyAnimator.setAnimatorDataIdx(knifeKey);
			playerScript.setIsShotgun(0, LevelData.getWeaponIsShotgun(0, equip_idx[0]));
			playerScript.setIsFireLoad(0, LevelData.getWeaponIsFireLoad(0, equip_idx[0]));
			playerScript.setReloadTime(0, LevelData.getWeaponReloadTime(0, equip_idx[0], ConstInstance.getStoreItemDataReload(0, store_item_idx[0])));
			playerScript.setLoadTime(0, LevelData.getWeaponLoadTime(0, equip_idx[0], ConstInstance.getStoreItemDataLoad(0, store_item_idx[0])));
			playerScript.init(LevelData.getWeaponAnimatorDataIndex(0, equip_idx[0]));
			
			setPlayerLookAtDummy();
			
			return true;
		}else{
			if(Debug.isDebugBuild)
				Debug.LogError(" createPlayerModel : Prefab/npc/  " + model_name + "  is Empty!");
			return false;
		}
	}
	
	public virtual void setPlayerLookAtDummy()
	{
		// Needs playerModel, so it only works after createPlayerModel has succeeded.
		if(lookAtDummyScript)
			lookAtDummyScript.setPlayerTransform(playerModel.transform);
	}
	
	public virtual ModelPlayer getPlayerScript()
	{
		return playerScript;
	}
	
	public virtual GameObject getPlayerGameObject()
	{
		return playerModel;
	}
	
	//for test
	public virtual void testEnemyDead()
	{
	}
	
	public virtual void OnApplicationPause(bool pause) {
		// When already paused nothing happens. On resume (pause false) nothing happens either, so
		// play only continues through the pause menu.
		if(isPause)
			return;
		
		if (pause) {
			//if game is playing
			showPauseMenu(true);
		}
	}

}
