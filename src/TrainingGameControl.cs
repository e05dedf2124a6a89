/*
 * Runs a training or target-range level as a status machine driven from Update. Start loads the
 * level data. LOAD then builds NPC templates and ammo, LOAD_DEAD queues the first wave and spawns
 * the player model, and INIT waits for frame 50. RUN reveals queued targets after their random
 * delays and starts the next wave when targets run out or the wave time limit passes. Kills flow
 * through killNpc to updateLeft, which keeps the remaining counts and the active RangeTarget in
 * step. ConstInstance holds the shared level selection, mode and equipment state.
 */
using UnityEngine;
using System.Collections;
using Paladin.Util;

[System.Serializable]
public class TrainingGameControl : GameControlBase {
	[System.Serializable]
	public enum GAME_RESULT
	{
		LEVEL_FAIL,
		LEVEL_CLEAR
	}
	
	/// <summary>
	/// GAME_STATUS_LOAD has no initializer, so it is 0, the status every instance starts in through
	/// gameStatus.
	/// </summary>
	[System.NonSerialized]
	public static int GAME_STATUS_LOAD;
	
	/// <summary>
	/// Any value other than -1 overrides the level chosen in ConstInstance, for running this scene
	/// alone.
	/// </summary>
	public int test_mainLevelIndex = -1;
	public int test_subLevelIndex = -1;
	
	/// <summary>
	/// Flat int array for the selected level: header cells are read through TARGET_DATA_COL,
	/// followed by NPC rows and wave rows.
	/// </summary>
	protected int[] current_level_data;
	protected Hashtable current_level_npcs = new Hashtable();
	protected Hashtable current_level_waves = new Hashtable();
	/// <summary>
	/// Inactive prefab templates, one per NPC type, which each wave clones.
	/// </summary>
	protected GameObject[] currentObject;
	protected GameObject[] currentLifeObject;
	protected int currentWaveDataStart;
	protected int currentWaveIndex;
	protected int currentWaveTotle;
	protected int generateNpcCount;
	protected int generateTotalNpcCount;
	protected float generateNpcTime;
	/// <summary>
	/// Targets still alive across all waves started so far; reaching 0 ends the wave.
	/// </summary>
	protected int LeftNpcCount;
	
	protected int bestHuntingCombo;
	protected int currentHuntingCombo;
	protected int generateFixPoint_count;
	
	public UILabel gui_leftCount;
	public UILabel gui_waveCount;
	public UILabel gui_totalEnemy;
	
	protected float wavePassTime;
	protected float waveLimitTime;
	
	public UILabel gui_totalHit;
	public UILabel gui_totalShot;
	public UILabel gui_hitRate;
	public UILabel gui_headShot;
    
	private Effect_Level effectLevel = Effect_Level.None;
	
	public UISprite[] gui_gameModeTexture1 = new UISprite[7];
	public UILabel[] gui_gameModeText1 = new UILabel[7];

	public UISprite[] gui_gameModeTexture2 = new UISprite[7];
	public UILabel[] gui_gameModeText2  = new UILabel[7];
	
	protected float gameOverTimePeriod = 3.5f;
	protected int gameOverFrameCount;
	protected float gameOverTimePass;
	protected GAME_RESULT gameResult = GAME_RESULT.LEVEL_FAIL;
	protected bool isSlowMotion = false;
	protected float slowMotionTime = 5;
	protected float slowMotionTimeCnt;
    protected PlayerInfo playerInfo;
	[HideInInspector]public string [] gameResultString = new string[]{"LEVEL FAILED","LEVLE CLEAR"};
	public UILabel gameResultText;
	protected int gameStatus = GAME_STATUS_LOAD;
	
	/// <summary>
	/// TShowObject entries waiting for their delay to pass before Update activates them.
	/// </summary>
	protected ArrayList timeToShowObj = new ArrayList();
	
	public RangeTarget[]rangeTargetScript;
	/// <summary>
	/// Index into rangeTargetScript of the RangeTarget in use, read from the LEVEL_KIND cell.
	/// </summary>
	protected int rangeTargetKind;
	
	public TrainingMain trainingMainScript;
	
	public override void Awake() {
		useGUILayout = false;
		// Registers this object as ConstInstance.gameControl so other scripts, such as
		// Boom_Remover, can reach it.
		playerInfo = ConstInstance.getPlayerInfo();
		playerInfo.resetGameInfo();
		
		if( Debug.isDebugBuild )
			Debug.Log(" TrainingGameControl Awake");
		ConstInstance.gameControl = this;
		
		if(test_mainLevelIndex != -1)
		{
			ConstInstance.mainLevelSelectIndex = test_mainLevelIndex;
		}
		if(test_subLevelIndex != -1)
		{
			ConstInstance.subLevelSelectIndex = test_subLevelIndex;
		}
		if(test_mainLevelIndex != -1 || test_subLevelIndex != -1)
			if(Debug.isDebugBuild) Debug.LogWarning("[Warring] GameControl 目前在單獨測試模式!!!");
	}
	public override void Start () {
		base.Start();
		if(Debug.isDebugBuild) Debug.Log("TrainingGameControl Start()");
		inputControl = GetComponent(typeof(InputControl)) as InputControl;
		// Start relies on the selection indices, so the test overrides in Awake must already be
		// applied.
		current_level_data = LevelData.getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
		
		if(Debug.isDebugBuild) Debug.Log("TrainingGameControl ConstInstance.subLevelSelectIndex = " + ConstInstance.subLevelSelectIndex);
		
		ConstInstance.gameMode = (GameMode)current_level_data[(int)TARGET_DATA_COL.LEVEL_GAME_MODE];
		waveLimitTime = current_level_data[(int)TARGET_DATA_COL.WAVE_LIMIT_TIME];
		current_level_npcs = new Hashtable();
		current_level_waves = new Hashtable();
		gameResultHandler.showGameResult(false);
		resetEffect ();
		if(rangeTargetScript[0]==null)
			if(Debug.isDebugBuild) Debug.LogError("rangeTargetScript[0] is Empty!");
		
		if(ConstInstance.gameMode == GameMode.Training)
		{
			if(trainingMainScript==null)
				if(Debug.isDebugBuild) Debug.LogError("trainingMainScript is Empty!");
		}
		
		
		FlurryUtil.FlurryPlayGame();
	}
	
	[System.NonSerialized]
	public static int GAME_STATUS_INIT = 1;
	[System.NonSerialized]
	public static int GAME_STATUS_RUN = 2;
	[System.NonSerialized]
	public static int GAME_STATUS_GAMEOVER = 3;
	[System.NonSerialized]
	public static int GAME_STATUS_RESULT = 4;
	[System.NonSerialized]
	public static int GAME_STATUS_PAUSE = 5;
	[System.NonSerialized]
	public static int GAME_STATUS_LOAD_DEAD = 6;
	[System.NonSerialized]
	public static int GAME_STATUS_SLOWMOTION = 7;
	
	public override void Update() {
		int length = 0;
		if( Utility.onExitDown_check() )
		{
			if(isPause) return;
			showPauseMenu(true);
		}
		else if (isDelayPause) {
			isDelayPause = false;
			setPause(false);
		}
		else if(gameStatus == GAME_STATUS_LOAD)
		{
			// InitWaves must run before setNextWave, which reads currentWaveDataStart and
			// currentObject built there.
			InitWaves();
			gameStatus = GAME_STATUS_LOAD_DEAD;
			initData();
		} else if (gameStatus == GAME_STATUS_LOAD_DEAD) {
			setNextWave();
			gameStatus = GAME_STATUS_INIT;
			
			string[] fashionData = LevelData.getCharacterData(ConstInstance.getLevelDataEquipmentID(3));
			int[] equipmentDataArr = {ConstInstance.getLevelDataEquipmentID(0),ConstInstance.getLevelDataEquipmentID(1),ConstInstance.getLevelDataEquipmentID(2)};
			int[] equipmentIndexArr = {ConstInstance.getEquipmentIndex(0),ConstInstance.getEquipmentIndex(1),ConstInstance.getEquipmentIndex(2)};
			
			// In Training the first two weapon slots use the gun shop trial picks instead of the
			// equipped items.
			if(ConstInstance.gameMode == GameMode.Training)
			{
				equipmentDataArr[0] = ConstInstance.getLevelDataEquipmentID(0,ConstInstance.GunShopTryItemIndex[0]);
				equipmentDataArr[1] = ConstInstance.getLevelDataEquipmentID(1,ConstInstance.GunShopTryItemIndex[1]);
				equipmentIndexArr[0] = ConstInstance.GunShopTryItemIndex[0];
				equipmentIndexArr[1] = ConstInstance.GunShopTryItemIndex[1];
			}
			
			createPlayerModel(ConstInstance.getIsTrainigMiniGameMode(),fashionData[0],int.Parse(fashionData[1]),int.Parse(fashionData[2]),
			equipmentDataArr,
			equipmentIndexArr
			);
		} else if (gameStatus == GAME_STATUS_INIT) {
			// Time.frameCount counts frames since the app started, so play begins only after frame
			// 50.
			if (Time.frameCount > 50)
				doGameStart();
		} else if (gameStatus == GAME_STATUS_RUN) {
			length = timeToShowObj.Count;
			// Entries whose delay has passed are activated, handed to the current RangeTarget and
			// removed; i-- and the refreshed length make the entry that shifted into slot i get
			// checked in the same frame.
			for (int i = 0; i < length; i++) {
				TShowObject tso = timeToShowObj[i] as TShowObject;
				tso.timecnt += Time.deltaTime;
				if (tso.timecnt > tso.timeUp) {
					tso.go.SetActive(true);
					rangeTargetScript[rangeTargetKind].setDummyObj(tso.go);
					timeToShowObj.RemoveAt(i);
					length = timeToShowObj.Count;
					i--;
				}
			}
			switch(ConstInstance.gameMode){
			case GameMode.Training:
				updateGUI();
				break;
			case GameMode.FixTarget:
			case GameMode.MovingTarget:
			case GameMode.Barrel:		
			case GameMode.Bottle:				
				
				break;
			default:
				break;
			}			
			
			// A wave ends when every target is down or, unless waveLimitTime is -1, when its time
			// runs out; wavePassTime advances only while the wave runs.
			if (LeftNpcCount <= 0 || (waveLimitTime!=-1 && wavePassTime >= waveLimitTime)) {
				if (currentWaveIndex < current_level_data[(int)TARGET_DATA_COL.WAVE_TOTAL_COUNT]) {
					setNextWave();
				} else {
					switch(ConstInstance.gameMode){
					case GameMode.Training:
						// Training resets currentWaveIndex to 0 once the waves run out, so the
						// next frame starts wave 0 again and the level loops; other modes create
						// no more waves.
						if(ConstInstance.gameMode == GameMode.Training)
						currentWaveIndex = 0;
						break;
					case GameMode.FixTarget:
					case GameMode.MovingTarget:
					case GameMode.Barrel:		
					case GameMode.Bottle:				
						break;
					default:
						break;
					}						
				}
			} else {
				wavePassTime += Time.deltaTime;
			}
		} else if (gameStatus == GAME_STATUS_GAMEOVER) {
			// Uses realtimeSinceStartup, so the gameOverTimePeriod wait is not affected by
			// timeScale.
			if (Time.realtimeSinceStartup > gameOverTimePass + gameOverTimePeriod) {
				if(Debug.isDebugBuild) Debug.Log(" GameOver !!!");
				gameStatus = GAME_STATUS_RESULT;
			}
		} else if(gameStatus == GAME_STATUS_RESULT) {
			return;
		} else if(gameStatus == GAME_STATUS_PAUSE)
		{	
			if(isPause) return;
		} else if(gameStatus == GAME_STATUS_SLOWMOTION)
		{
			doGameOver();
		}
	}
	
	
	public override void InitWaves() {
		// NPC rows start at TARGET_NPC_DATA_START and are each TARGET_NPC_DATA_COL_COUNT wide;
		// with a width of 3, column 1 of NPC 2 sits at start + 2*3 + 1 = start + 7.
		int NPCCount = current_level_data[(int)TARGET_DATA_COL.NPC_TYPE_COUNT];
		
		
		timeToShowObj.Clear();
		rangeTargetKind = current_level_data[(int)TARGET_DATA_COL.LEVEL_KIND];
		
		currentObject = new GameObject[NPCCount];
 		for (int i = 0; i < NPCCount; i++) {
			int[] targetRow = new int[LevelData.TARGET_NPC_DATA_COL_COUNT];
			for (int j = 0; j < LevelData.TARGET_NPC_DATA_COL_COUNT; j++)
				targetRow[j] = current_level_data[LevelData.TARGET_NPC_DATA_START + i * LevelData.TARGET_NPC_DATA_COL_COUNT + j];
			
			// Hashtable.Add throws on a duplicate key, so this can run only once per pair of
			// tables created in Start.
			current_level_npcs.Add(i, targetRow);
			
			// Column 0 picks the prefab and column 1 becomes its HP; templates are deactivated so
			// only clones appear.
			currentObject[i] = LevelData.LoadModelPrefab(targetRow[0]);
			ModelHP mhp = currentObject[i].GetComponent<ModelHP>();
			if (mhp) {
				mhp.setDamageHP(0, targetRow[1]);
			}
		
			currentObject[i].SetActive(false);
		}
		
		currentWaveTotle = current_level_data[(int)TARGET_DATA_COL.WAVE_TOTAL_COUNT];
 		currentWaveDataStart = LevelData.getTargetWaveDataStart(current_level_data);
		generateTotalNpcCount = 0;
		// Wave rows hold the show-time maximum in column 0 and the NPC count in column 1; the
		// counts are summed into generateTotalNpcCount for the enemy total label.
		for (int i = 0; i < currentWaveTotle; i++) {
			int[] waveRow = new int[currentWaveTotle * LevelData.TARGET_WAVE_DATA_COL_COUNT];
			
			for (int j = 0; j < LevelData.TARGET_WAVE_DATA_COL_COUNT; j++) {
				waveRow[j] = current_level_data[currentWaveDataStart + i * LevelData.TARGET_WAVE_DATA_COL_COUNT + j];
				
				if (j == 1)
					generateTotalNpcCount += waveRow[j];
			}
			current_level_waves.Add(i, waveRow);
		}
	}
	
			
	public override void setNextWave() {
		// Reads the row at currentWaveIndex before the index is incremented, so the W: label shows
		// a 1-based wave number.
		int showTimeMax = current_level_data[currentWaveDataStart + currentWaveIndex * LevelData.TARGET_WAVE_DATA_COL_COUNT];
		int n;
		generateNpcCount = current_level_data[currentWaveDataStart + currentWaveIndex * LevelData.TARGET_WAVE_DATA_COL_COUNT + 1];
		currentLifeObject = new GameObject[generateNpcCount];
		
		for (int i = 0; i < generateNpcCount; i++) {
			// The int form of Random.Range excludes the maximum, so any template index can be
			// picked, with repeats.
			n = Random.Range(0,currentObject.Length);
		
			// Clones copy the template's inactive state and stay hidden until their random delay,
			// between 0 and showTimeMax seconds, passes in Update.
			currentLifeObject[i] = Instantiate(currentObject[n]) as GameObject;
			TShowObject tso = new TShowObject(currentLifeObject[i],Random.Range(0f,(float)showTimeMax));
			timeToShowObj.Add(tso);
		}
		currentWaveIndex++;
		generateNpcTime = 0;
		wavePassTime = 0;
		// Adds rather than sets, so targets left from a wave ended by its time limit stay counted.
		LeftNpcCount += generateNpcCount;
		if (gui_leftCount)
			gui_leftCount.text = "En:" + LeftNpcCount;
		if (gui_waveCount)
			gui_waveCount.text = "W:" + currentWaveIndex;
		
		if (gui_totalEnemy)
			gui_totalEnemy.text = string.Format("{0:000}",(generateTotalNpcCount));
		
		updateGUI();
		
	}
	
	public override void initData() {
		// Only Training refills ammo: clip and reserve for the two trial weapons come from
		// ItemFullData, slot 2 gets a fixed reserve of 9, and then all three bullet labels are
		// refreshed.
		if(ConstInstance.gameMode == GameMode.Training)
		{	
			int equipmentID = ConstInstance.getLevelDataEquipmentID(0,ConstInstance.GunShopTryItemIndex[0]);
			playerInfo.bulletCurrentCount[0] = int.Parse(LevelData.ItemFullData[0][equipmentID][LevelData.ATTRIBUTE_CLIP1]);
			playerInfo.bulletCurrentTotal[0] = int.Parse(LevelData.ItemFullData[0][equipmentID][LevelData.ITEM_SUBITEM_LIMIT]);
			
			equipmentID = ConstInstance.getLevelDataEquipmentID(1,ConstInstance.GunShopTryItemIndex[1]);
			playerInfo.bulletCurrentCount[1] = int.Parse(LevelData.ItemFullData[1][equipmentID][LevelData.ATTRIBUTE_CLIP1]);
			playerInfo.bulletCurrentTotal[1] = int.Parse(LevelData.ItemFullData[1][equipmentID][LevelData.ITEM_SUBITEM_LIMIT]);
			playerInfo.bulletCurrentTotal[2] = 9;
			inputControl.updateBulletText(0);
			inputControl.updateBulletText(1);
			inputControl.updateBulletText(2);
		}
	}
	
	
	public override void killNpc(GameObject gameObject, bool updateKill, bool isGunShot) {
		// The shorter overloads pass false for the missing flags and all end in the six-argument
		// version.
		killNpc(gameObject, updateKill, isGunShot, false, false, false);
	}
	
	public override void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot) {
		killNpc(gameObject, updateKill, isGunShot, isHeadShot, false, false);
	}
	
	public override void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed) {
		killNpc(gameObject, updateKill, isGunShot, isHeadShot, isFlashed, false);
	}
	
	public override void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL) {
		if(Debug.isDebugBuild) Debug.Log(gameObject.name + " be killed!");
		// updateLeft runs first, then updateKill, which is empty in this class.
		updateLeft();
		this.updateKill(gameObject, updateKill, isGunShot, isHeadShot, isFlashed, isMGL);
	}
	
	public override void updateKill(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL) {
	}
	
	public override void updateLeft() {
		// Decrements the active RangeTarget and both counters; LeftNpcCount reaching 0 is what
		// ends the wave in Update.
		rangeTargetScript[rangeTargetKind].subObjNumber();
		LeftNpcCount--;
		if (gui_leftCount)
			gui_leftCount.text = "En:" + LeftNpcCount;
		generateTotalNpcCount--;
		if (gui_totalEnemy)
			gui_totalEnemy.text = string.Format("{0:000}",(generateTotalNpcCount));
		
		switch(ConstInstance.gameMode){
		case GameMode.Training:
			updateGUI();
			break;
		case GameMode.FixTarget:
		case GameMode.MovingTarget:
		case GameMode.Barrel:		
		case GameMode.Bottle:
			break;
		}		
	}
	
	public override void updateGUI() {
	}
	
	public override void updateShot() {
		playerInfo.updateShot();
		if (gui_totalShot)
			gui_totalShot.text = "TS:" + playerInfo.totalShotCount;
		if (gui_hitRate)
			gui_hitRate.text = "HR:" + ((playerInfo.totalShotCount <= 0) ? 0 : Mathf.RoundToInt(playerInfo.hitCount * 100f / playerInfo.totalShotCount)) + "%";
	}
	
	public override void updateHit(bool isHit) {
		playerInfo.updateHit(isHit);
		if (isHit) {
			if (gui_totalHit)
				gui_totalHit.text = "TH:" + playerInfo.hitCount;
			if (gui_hitRate)
				gui_hitRate.text = "HR:" + ((playerInfo.totalShotCount <= 0) ? 0 : Mathf.RoundToInt(playerInfo.hitCount * 100f / playerInfo.totalShotCount)) + "%";
		}
	}
	
	public override void updateheadShot() {
		playerInfo.updateheadShot();
		if (gui_headShot)
			gui_headShot.text = "HS:" + playerInfo.headShotCount;
	}
	
	public override void setGameOver(bool isDead) {
		// Ignores isDead and fades back to the GunShop scene in every case.
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GunShop");
	}
	
	public override void doGameOver() {
		if (!isSlowMotion)
			setGameOver(false);
		else {
			// Dividing deltaTime by timeScale turns it back into real seconds, so 0.004 at
			// timeScale 0.25 counts as 0.016 and slowMotionTime is measured in real time.
			slowMotionTimeCnt += Time.deltaTime/Time.timeScale;
			if (slowMotionTimeCnt >= slowMotionTime) {
				isSlowMotion = false;
				Time.timeScale = 1;
				gameStatus = GAME_STATUS_GAMEOVER;
				gameOverTimePass = Time.realtimeSinceStartup;
				
				// LEVEL_FAIL maps to index 0 of gameResultString and LEVEL_CLEAR to index 1.
				gameResultText.text = gameResultString[(int)gameResult];
				gameResultText.gameObject.SetActive(true);
			}
		}
	}
	
	
	public override void setPause(bool pause){	
		base.setPause(pause);
		if(pause){
			Pause();
			if (inputControl) inputControl.Pause();
			// Pausing also forces a garbage collection while play is stopped.
			System.GC.Collect();
		
		}else{
			Resume();
			if (inputControl) inputControl.Resume();
		}
		
		int timeScale;
		if( pause )
			timeScale = 0;
		else
			timeScale = 1;
		// timeScale 0 freezes time-scaled updates such as the wave timers; resuming sets 1
		// whatever scale was in use before.
		Time.timeScale = timeScale;
	}
	
	public override void resetEffect() {
		AudioAmountManager.Clear();
	}
	
	public override void OnDestroy() {
		if(Debug.isDebugBuild) Debug.Log(this.name + "-> OnDestroy");
		reset();
	}
	
	public override void doGameStart() {
		gameStatus = GAME_STATUS_RUN;
	}
	
	public override void openSelectWeaponPage()
	{
			// The game is paused while the training weapon panel is shown; trainingMainScript must
			// be assigned.
			setPause(true);
			trainingMainScript.showPanel(true);
	}
	
	public override void setSelectWeapon(bool primaryChange,bool secondaryChange)
	{
		// Only the changed slots are rebuilt from the gun shop trial picks; any change then
		// reloads weapon data, the weapon tab and ammo through initData.
		if(primaryChange) playerScript.setAnimatorControllerAndWeapon(0,ConstInstance.getLevelDataEquipmentID(0,ConstInstance.GunShopTryItemIndex[0]),ConstInstance.GunShopTryItemIndex[0]);
		if(secondaryChange) playerScript.setAnimatorControllerAndWeapon(1,ConstInstance.getLevelDataEquipmentID(1,ConstInstance.GunShopTryItemIndex[1]),ConstInstance.GunShopTryItemIndex[1]);
		if(primaryChange || secondaryChange)
		{
			inputControl.InitWeaponsData();
			inputControl.checkWeaponMode(ConstInstance.GunShopTryTabIndex);
			initData();
		}
	}
}
