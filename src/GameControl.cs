/*
 * Runs one level of a shooting game: it reads a row of level data, divides that level's NPCs into
 * waves, builds every NPC model ahead of time, spawns the NPCs on waypoints over time, and decides
 * win or loss for each game mode. Update drives an integer state machine that normally moves from
 * LOAD through LOAD_DEAD, SHOW_MISSION_TIPS, INIT and RUN, then SLOWMOTION, GAMEOVER and RESULT.
 * InitWaves fills the wave tables and prepareGenerateAllNpc clones one model per scheduled NPC
 * into NpcModel. setNextWave, preGenerateNpc, generateNpcCheck and generateNpc then use those
 * clones up one wave at a time. Other scripts report back through killNpc, eraseNpc, hitItem,
 * applyDamage and the hostage methods, which change the shared counters that Update reads each
 * frame.
 */
using System;
using System.Collections;
using Paladin.Util;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

/// <summary>
/// Level controller built on GameControlBase; members such as inputControl, gamePanel,
/// missionTipsHandler, gameResultHandler, playerScript, isPause, isDelayPause and isGameOver are
/// used here but declared in that base.
/// </summary>
[System.Serializable]
public class GameControl : GameControlBase
{
	/// <summary>
	/// Result of the level. doGameOver shows the banner at index 2 + (int)gameResult, so LEVEL_FAIL
	/// selects showStageLevelObject[2] and LEVEL_CLEAR selects [3]. The GAMEOVER state passes true
	/// to updateResults only for LEVEL_FAIL, so the numeric values must stay 0 and 1.
	/// </summary>
	[System.Serializable]
	public enum GAME_RESULT : int
	{
		LEVEL_FAIL = 0,
		LEVEL_CLEAR = 1,
	}

	/// <summary>
	/// -1 means unset. When it is set, Awake copies it over ConstInstance.mainLevelSelectIndex
	/// before Start reads the level row, so the scene runs a fixed level.
	/// </summary>
	public int test_mainLevelIndex = -1;

	/// <summary>
	/// Same role as test_mainLevelIndex, for ConstInstance.subLevelSelectIndex; either one being
	/// set puts Awake in test mode, which only logs a warning.
	/// </summary>
	public int test_subLevelIndex = -1;

	/// <summary>
	/// May be left empty in the inspector: in VIP mode Start then finds it with FindObjectOfType.
	/// Its HP decides VIP failure and feeds both the GUI and the results screen.
	/// </summary>
	public AI_VIP ai_VIP;

	/// <summary>
	/// Optional statistics labels. Each one is null-checked before it is written, so a scene may
	/// leave any of them unassigned.
	/// </summary>
	public UILabel gui_leftCount;

	public UILabel gui_waveCount;

	public UILabel gui_totalEnemy;

	public UILabel gui_totalHit;

	public UILabel gui_totalShot;

	public UILabel gui_hitRate;

	public UILabel gui_headShot;

	/// <summary>
	/// Seven-entry GUI arrays indexed by (int)ConstInstance.gameMode. Start activates only the
	/// entries for the current mode, and updateGUI writes that mode's figures into
	/// gui_gameModeText1/2 at the same index. Slots in the second pair may be empty.
	/// </summary>
	public UISprite[] gui_gameModeTexture1 = new UISprite[7];

	public UILabel[] gui_gameModeText1 = new UILabel[7];

	public UISprite[] gui_gameModeTexture2 = new UISprite[7];

	public UILabel[] gui_gameModeText2 = new UILabel[7];

	/// <summary>
	/// Shows player HP as three zero-padded digits, e.g. 85 becomes 085. Start hides its parent in
	/// Hunting mode.
	/// </summary>
	public UILabel gui_playerHP;

	/// <summary>
	/// Level row from LevelData.getLevelData, indexed by LEVEL_DATA_COL and passed to every
	/// LevelData per-NPC getter. setMotorcycletoWave and setKidnappertoWave reduce NPC counts in it
	/// through decreaseNpcCount. The later loops of InitWaves therefore see the reduced counts.
	/// </summary>
	protected int[] current_level_data;

	protected Hashtable current_level_npcs = new Hashtable();

	/// <summary>
	/// Wave index (0 to WAVE_TOTAL_COUNT - 1) mapped to a UnityScript Array of NPC type indices.
	/// The list holds one entry per NPC to spawn, so a type repeats once for each copy. Special
	/// groups are stored as consecutive entries: lead, then companions.
	/// </summary>
	protected Hashtable current_level_waves_id = new Hashtable();

	/// <summary>
	/// Wave index mapped to a Hashtable keyed by position in that wave's id list. Each value is an
	/// Array of [spawn time, NPC type index], plus the waypoint index when not in dynamic mode.
	/// </summary>
	protected Hashtable current_level_waves_data = new Hashtable();

	/// <summary>
	/// NPC type index mapped to an Array of model GameObjects; key + 100 holds the dead-body models
	/// for the same type. After prepareGenerateAllNpc, each list holds one inactive clone for every
	/// time the type occurs across all waves.
	/// </summary>
	protected Hashtable NpcModel = new Hashtable();

	/// <summary>
	/// Per-type cursor into the NpcModel lists. preGenerateNpc takes the clone at the cursor and
	/// advances it, so each clone is handed out once, in wave order.
	/// </summary>
	protected int[] NpcModelIdx;

	/// <summary>
	/// Wave index mapped to an int[NPC_TYPE_COUNT] of 0/1 flags, set to 1 when a type is placed in
	/// that wave. getModelCount sums these flags to enforce WAVE_MODLE_LIMIT.
	/// </summary>
	protected Hashtable usedModel = new Hashtable();

	/// <summary>
	/// Waypoint indices claimed in the wave being planned; checkPoint adds to it. The two tables
	/// below hold the previous two waves' sets and are consulted only when isWaveOverlap is true,
	/// because overlapping waves share the screen.
	/// </summary>
	protected Hashtable WayPointCheck = new Hashtable();

	protected Hashtable preFirstWaveWayPointCheck = new Hashtable();

	protected Hashtable preSecondWaveWayPointCheck = new Hashtable();

	/// <summary>
	/// True when WAVE_OVERLAP_COUNT is positive. generateOverlap_count then lets the next wave
	/// start while that many NPCs of the current wave are still alive.
	/// </summary>
	protected bool isWaveOverlap;

	/// <summary>
	/// Slot j holds the prepared GameObject for the j-th spawn of the current wave, and NpcIndex[j]
	/// holds its key in that wave's data table. Both are sized to WAVE_WEIGHT_LIMIT, so a wave's
	/// spawn count must stay within that size.
	/// </summary>
	protected GameObject[] NpcObject;

	protected int[] NpcIndex;

	/// <summary>
	/// 1-based after setNextWave increments it, so the data for the current wave sits at
	/// currentWaveIndex - 1.
	/// </summary>
	protected int currentWaveIndex;

	/// <summary>
	/// Next NpcObject slot to spawn; generateNpc advances it whether or not the spawn succeeds.
	/// </summary>
	protected int currentNpcIndex;

	/// <summary>
	/// NPCs of the normal side currently alive on the field. generateNpc increments it, and killNpc
	/// and eraseNpc decrement it.
	/// </summary>
	protected int currentNpcCount;

	/// <summary>
	/// Spawns still pending in the current wave; setNextWave sets it and generateNpc counts it
	/// down.
	/// </summary>
	protected int generateNpcCount;

	/// <summary>
	/// Total NPCs still to be dealt with across the whole level. InitWaves counts it from the wave
	/// lists, and updateLeft decrements it for each kill, escape or failed spawn.
	/// </summary>
	protected int generateTotalNpcCount;

	/// <summary>
	/// Seconds since the current wave started spawning; compared against each entry's sorted spawn
	/// time.
	/// </summary>
	protected float generateNpcTime;

	protected int LeftNpcCount;

	/// <summary>
	/// True when the last normal NPC removed escaped through eraseNpc rather than dying.
	/// checkWaveInterval then skips the pause between waves. A kill or a new wave clears it.
	/// </summary>
	protected bool isLastErase;

	/// <summary>
	/// Hostage-side copies of the NPC slot arrays, cursors and counters. They are allocated only in
	/// Hostage mode and run a second wave sequence alongside the normal one.
	/// </summary>
	protected GameObject[] HostageObject;

	protected int[] HostageIndex;

	protected int currentHostageWaveIndex;

	protected int currentHostageIndex;

	protected int currentHostageCount;

	protected int generateHostageCount;

	protected float generateHostageTime;

	protected int LeftHostageCount;

	protected bool isLastHostageErase;

	protected bool isHostageMode;

	/// <summary>
	/// Hunting kill streak: killNpc increments the current combo, and eraseNpc folds it into the
	/// best and resets it.
	/// </summary>
	protected int bestHuntingCombo;

	protected int currentHuntingCombo;

	protected bool isHuntingMode;

	protected GameObject[] specialNpcAIModel = new GameObject[3];

	/// <summary>
	/// Holds objects from the previous wave that setNextWave displaced from NpcObject or
	/// HostageObject slots. The Scope item and testEnemyDead can still reach these enemies while
	/// they remain in play.
	/// </summary>
	protected GameObject[] saveUpWaveEnemyGameObject;

	/// <summary>
	/// Number of spawns in the current wave that should prefer a waypoint that does not follow the
	/// camera in dynamic mode. setNextWave sets it and setNpcPoint decrements it on each such pick.
	/// </summary>
	protected int generateFixPoint_count;

	protected int generateOverlap_count;

	/// <summary>
	/// A wave can end only after wavePassTime reaches waveLimitTime, which comes from
	/// WAVE_LIMIT_TIME in the level row.
	/// </summary>
	protected float wavePassTime;

	protected float waveLimitTime;

	/// <summary>
	/// Seconds to wait between waves. checkWaveInterval accumulates waveIntervalPass toward this
	/// value unless the last removal was an escape.
	/// </summary>
	protected float waveIntervalTime = 2f;

	protected float waveIntervalPass;

	protected EnemyWayPoint enemyWayPoint;

	/// <summary>
	/// Scratch reference: setNpcAI stores the AI it has just added, and updateKill overwrites it
	/// with the killed NPC's AI. It is meaningful only during those calls.
	/// </summary>
	protected AI_Base NpcAI;

	private Effect_Level effectLevel = ((Effect_Level)(-1));

	public float NpcToPlayerOffset = 1f;

	/// <summary>
	/// Real seconds spent in GAMEOVER before the results show. Timing uses realtimeSinceStartup, so
	/// timeScale has no effect on it.
	/// </summary>
	protected float gameOverTimePeriod = 3.5f;

	protected int gameOverFrameCount;

	protected float gameOverTimePass;

	/// <summary>
	/// Starts as LEVEL_FAIL, so any game over that does not set it counts as a failure.
	/// </summary>
	protected GameControl.GAME_RESULT gameResult = GameControl.GAME_RESULT.LEVEL_FAIL;

	/// <summary>
	/// End-of-game slow motion. doGameOver advances slowMotionTimeCnt in unscaled time until it
	/// reaches slowMotionTime (2 seconds).
	/// </summary>
	protected bool isSlowMotion;

	protected float slowMotionTime = 2f;

	protected float slowMotionTimeCnt;

	/// <summary>
	/// Timed power-ups: each has a flag, a duration and a counter. Update advances the counters in
	/// unscaled time only while in RUN, and hitItem resets a counter when its item is taken again.
	/// </summary>
	protected bool isBigHeadMode;

	protected float bigHeadTime = LevelData.BIG_HEAD_TIME;

	protected float bigHeadTimeCnt;

	protected bool isSlowMotionMode;

	protected float slowMotionTimeMode = LevelData.SLOW_MOTION_TIME;

	protected float slowMotionTimeModeCnt;

	protected bool isGodMode;

	protected float godModeTime = LevelData.I_AM_GOD_TIME;

	protected float godModeTimeCnt;

	protected bool isPowerUpMode;

	protected float powerUpModeTime = LevelData.ENERGY_TIME;

	protected float powerUpModeTimeCnt;

	/// <summary>
	/// Power-up strength returned by getPowerUpModeNumber. It defaults to
	/// LevelData.POWER_UP_NUMBER, and hitItem can set it from a percentage.
	/// </summary>
	protected float powerUpModeNum = LevelData.POWER_UP_NUMBER;

	/// <summary>
	/// Particle children of the player model, created in createPlayerModel and toggled by the
	/// Beverages and Medic items.
	/// </summary>
	protected GameObject powerUpParticle;

	protected GameObject medicParticle;

	protected bool isAmmoUnlimitedMode;

	protected float ammoUnlimitedModeTime = LevelData.AMMO_UNLIMITED_TIME;

	protected float ammoUnlimitedModeTimeCnt;

	/// <summary>
	/// Templates for floating hit text and icons. Start deactivates them, and updateKill and
	/// hitItem clone them and activate each clone.
	/// </summary>
	public TextMesh gui_hitMoney;

	public TextMesh gui_hitScore;

	public MeshFilter gui_hitTexture;

	public MeshFilter gui_hitTexture_icon;

	private string[] hitTexture_Name = new string[] {
		"font_game01",
		"font_game02",
		"font_game03"
	};

	protected Animated3DText animated3DText;

	/// <summary>
	/// Shared player statistics from ConstInstance, reset in Awake and read for the results screen.
	/// </summary>
	protected PlayerInfo playerInfo;

	[HideInInspector]
	public string[] gameResultString = new string[] {
		"LEVEL FAILED",
		"LEVLE CLEAR"
	};

	public UILabel gameResultText;

	/// <summary>
	/// States of Update's machine. The numbers do not follow play order: showPauseMenu's test
	/// gameStatus &gt; GAME_STATUS_INIT also passes for LOAD_DEAD (7) and SLOWMOTION (8). PAUSE is
	/// entered only through doVIP_GameStop.
	/// </summary>
	[System.NonSerialized]
	public static int GAME_STATUS_LOAD = 0;

	[System.NonSerialized]
	public static int GAME_STATUS_SHOW_MISSION_TIPS = 1;

	[System.NonSerialized]
	public static int GAME_STATUS_INIT = 2;

	[System.NonSerialized]
	public static int GAME_STATUS_RUN = 3;

	[System.NonSerialized]
	public static int GAME_STATUS_GAMEOVER = 4;

	[System.NonSerialized]
	public static int GAME_STATUS_RESULT = 5;

	[System.NonSerialized]
	public static int GAME_STATUS_PAUSE = 6;

	[System.NonSerialized]
	public static int GAME_STATUS_LOAD_DEAD = 7;

	[System.NonSerialized]
	public static int GAME_STATUS_SLOWMOTION = 8;

	protected int gameStatus = GAME_STATUS_LOAD;

	/// <summary>
	/// LOAD_DEAD takes two frames. The first builds dead-body models and sets this flag, and the
	/// second prepares the NPC clones and the player.
	/// </summary>
	protected bool loaddead;

	/// <summary>
	/// Every GameObjectMove in the scene, found in Awake. They stay disabled until doGameStart and
	/// are disabled again by setGameOver and doVIP_GameStop. The WalkieTalkie item reads
	/// moveDistance from element 0.
	/// </summary>
	private GameObjectMove[] movegameobjects;

	/// <summary>
	/// Hostage AIs registered through updateHostage. Enemies query them with hasAttackableHostage
	/// and getHostage, which return indices into this list.
	/// </summary>
	private UnityScript.Lang.Array hostage_objects = new UnityScript.Lang.Array();

	/// <summary>
	/// Hostages saved and killed. Hostage mode compares them with LEVEL_PASS_VALUE1 and
	/// LEVEL_PASS_VALUE2.
	/// </summary>
	private int hostageSaveCount;

	private int hostageKillCount;

	/// <summary>
	/// Replaced in Start by LEVEL_PASS_VALUE1. It counts down in scaled time in Survival, Boss,
	/// Hunting and Assault.
	/// </summary>
	private float timeLeft = 90f;

	/// <summary>
	/// Sum of the scores of hunted NPCs, added by updateMeat. Hunting clears the level when it
	/// reaches LEVEL_PASS_VALUE2.
	/// </summary>
	private int huntingMeat;

	public StageHitPoint stageHitPointScript;

	public Transform showStageLevelDummy;

	/// <summary>
	/// Banner prefabs spawned at showStageLevelDummy: index 0 is the level intro, and 2 and 3 are
	/// the fail and clear banners.
	/// </summary>
	public GameObject[] showStageLevelObject;

	/// <summary>
	/// The banner now on screen. INIT and GAMEOVER both wait until it becomes null before moving
	/// on.
	/// </summary>
	private GameObject myShowStageLevelObject;

	private bool isShowStageWord;

	private bool isShowAllPass;

	private MusicObject musicScript;

	/// <summary>
	/// Runs before Start. The player record must be reset and the scene movers frozen before any
	/// level setup runs.
	/// </summary>
	public override void Awake()
	{
		this.useGUILayout = false;
		this.playerInfo = ConstInstance.getPlayerInfo();
		this.playerInfo.resetGameInfo();
		this.gui_playerHP.text = System.String.Format("{0:000}", this.playerInfo.hp);
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(" GameControl Awake");
		// Scene movers stay disabled until doGameStart, so the scene does not scroll during
		// loading and mission tips.
		this.movegameobjects = (GameObjectMove[])UnityEngine.Object.FindObjectsOfType(typeof(GameObjectMove));
		for (int i = 0; i < this.movegameobjects.Length; i++)
		{
			this.movegameobjects[i].enabled = false;
		}
		// Registers this controller globally so other scripts can report kills, items and damage
		// to it.
		ConstInstance.gameControl = this;
		// Test overrides must land here, before Start calls LevelData.getLevelData with the
		// selected indices.
		if(this.test_mainLevelIndex != -1)
		{
			ConstInstance.mainLevelSelectIndex = this.test_mainLevelIndex;
		}
		if(this.test_subLevelIndex != -1)
		{
			ConstInstance.subLevelSelectIndex = this.test_subLevelIndex;
		}
		bool isTestMode = this.test_mainLevelIndex != -1 || this.test_subLevelIndex != -1;
		bool isDebug = UnityEngine.Debug.isDebugBuild;
		if(isTestMode)
		{
			if(isDebug) UnityEngine.Debug.LogWarning("[Warring] GameControl 目前在單獨測試模式!!!");
		}
	}

	/// <summary>
	/// Reads the level row and sizes all per-wave storage. Update's LOAD state then builds the
	/// waves from that storage.
	/// </summary>
	public override void Start()
	{
		base.Start();
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("GameControl Start()");
		// inputControl must be set before setStageHitPoint, which uses its weaponMgrScript.
		this.inputControl = ((InputControl)this.GetComponent(typeof(InputControl)));
		this.current_level_data = LevelData.getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("GameControl ConstInstance.subLevelSelectIndex = " + ConstInstance.subLevelSelectIndex);
		// The level row's mode and dynamic flag are copied into ConstInstance, which every later
		// branch in this class reads.
		ConstInstance.gameMode = (GameMode)this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_GAME_MODE];
		ConstInstance.dynamicMode = this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_IS_DYNAMIC] == 1;
		this.timeLeft = this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE1];
		this.waveLimitTime = this.current_level_data[(int)LEVEL_DATA_COL.WAVE_LIMIT_TIME];
		// With WAVE_OVERLAP_COUNT = 2, the next wave may begin once at most two NPCs of the
		// current wave are still alive.
		this.generateOverlap_count = this.current_level_data[(int)LEVEL_DATA_COL.WAVE_OVERLAP_COUNT];
		this.isWaveOverlap = this.generateOverlap_count > 0;
		this.current_level_npcs = new Hashtable();
		this.current_level_waves_id = new Hashtable();
		this.current_level_waves_data = new Hashtable();
		this.setStageHitPoint(ConstInstance.dynamicMode);
		// Only the GUI entry whose index equals the mode number is active; for example, mode 3
		// leaves element 3 visible and hides the other six.
		for (int i = 0; i < this.gui_gameModeTexture1.Length; i++)
		{
			this.gui_gameModeTexture1[i].active = i == (int)ConstInstance.gameMode;
			this.gui_gameModeText1[i].active = i == (int)ConstInstance.gameMode;
			if(this.gui_gameModeTexture2[i])
			{
				this.gui_gameModeTexture2[i].active = i == (int)ConstInstance.gameMode;
			}
			if(this.gui_gameModeTexture2[i])
			{
				this.gui_gameModeText2[i].active = i == (int)ConstInstance.gameMode;
			}
		}
		// VIP mode needs the VIP's hit points set up with the hostage_01_vip hit-point layout.
		if(ConstInstance.gameMode == GameMode.VIP && !this.ai_VIP)
		{
			this.ai_VIP = UnityEngine.Object.FindObjectOfType(typeof(AI_VIP)) as AI_VIP;
			bool isDebug = UnityEngine.Debug.isDebugBuild;
			if(!this.ai_VIP && isDebug)
			{
				UnityEngine.Debug.LogError("Can not find AI_VIP Script!");
			}
			GameObject vipObject = this.ai_VIP.gameObject;
			this.addHitPointDummy(vipObject, "hostage_01_vip");
		}
		// Slot arrays are sized by WAVE_WEIGHT_LIMIT, which bounds the NPCs per wave when each
		// weighs at least 1.
		this.NpcObject = new GameObject[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT]];
		this.NpcIndex = new int[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT]];
		this.isHostageMode = ConstInstance.gameMode == GameMode.Hostage;
		if(this.isHostageMode)
		{
			this.HostageObject = new GameObject[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT]];
			this.HostageIndex = new int[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT]];
		}
		this.saveUpWaveEnemyGameObject = new GameObject[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT]];
		this.isHuntingMode = ConstInstance.gameMode == GameMode.Hunting;
		if(this.isHuntingMode)
		{
			this.gui_playerHP.transform.parent.gameObject.SetActive(false);
		}
		// The result panel and the hit-text templates start hidden; the templates are cloned later
		// for each popup.
		this.gameResultHandler.showGameResult(false);
		this.gui_hitMoney.gameObject.active = false;
		this.gui_hitScore.gameObject.active = false;
		this.gui_hitTexture_icon.gameObject.active = false;
		this.gui_hitTexture.gameObject.active = false;
		this.resetEffect();
		FlurryUtil.FlurryPlayGame();
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("GameControl GameMode = " + ConstInstance.gameMode + ", generateOverlap_count=" + this.generateOverlap_count);
	}

	/// <summary>
	/// In VIP mode the pause menu opens only once gameStatus is numerically above GAME_STATUS_INIT;
	/// closing the menu is never blocked.
	/// </summary>
	public override void showPauseMenu(bool isShowMenu)
	{
		if(isShowMenu)
		{
			if(ConstInstance.gameMode == GameMode.VIP && this.gameStatus > GameControl.GAME_STATUS_INIT || ConstInstance.gameMode != GameMode.VIP)
			{
				base.showPauseMenu(isShowMenu);
			}
		}
		else
		{
			base.showPauseMenu(isShowMenu);
		}
	}

	/// <summary>
	/// Per-frame state machine. Exactly one state branch runs per frame, and many branches return
	/// early, so work done in one state never runs in the same frame as the next state's work.
	/// </summary>
	public override void Update()
	{
		// The exit key opens the pause menu unless the game is already paused.
		if(Utility.onExitDown_check())
		{
			if(this.isPause) return;
			this.showPauseMenu(true);
		}
		else
		{
			// A delayed unpause takes effect here and uses up the whole frame.
			if(this.isDelayPause)
			{
				this.isDelayPause = false;
				this.setPause(false);
				return;
			}
			int stat = this.gameStatus;
			// First frame: input is paused, mission tips are shown, and InitWaves plans every wave
			// before any model is cloned.
			if(stat == GameControl.GAME_STATUS_LOAD)
			{
				this.inputControl.Pause();
				this.gamePanel.gameObject.SetActive(false);
				this.missionTipsHandler.showMissionTips(true);
				this.InitWaves();
				this.gameStatus = GameControl.GAME_STATUS_LOAD_DEAD;
			}
			else
			{
				// Builds one dead-body model per NPC type. Each is stored under key type + 100 so
				// preGenerateNpc can find it by adding 100.
				if(stat == GameControl.GAME_STATUS_LOAD_DEAD)
				{
					if(!this.loaddead)
					{
						GameObject deadbody_father = new GameObject();
						deadbody_father.name = "NpcModel_D";
						deadbody_father.transform.position = new Vector3(25f, 1f, 0);
						Hashtable todoList =  new Hashtable();
						IEnumerator modelKeys = UnityRuntimeServices.GetEnumerator(this.NpcModel.Keys);
						while(modelKeys.MoveNext())
						{
							int npcId = System.Convert.ToInt32(modelKeys.Current);
							if(!this.NpcModel.Contains((npcId + 100)))
							{
								GameObject model = (this.NpcModel[npcId] as UnityScript.Lang.Array)[0] as GameObject;
								UnityRuntimeServices.Update(modelKeys, npcId);
								// If ModelHP names a deadObject prefab, that prefab is
								// instantiated; otherwise a ragdoll is built from the live model.
								ModelHP hp = model.GetComponent<ModelHP>();
								if(hp)
								{
									GameObject deadbody = null;
									if(!hp.deadObject)
									{
										deadbody = ModelRagdoll.createDeadBody(model);
									}
									else
									{
										deadbody = ((GameObject)UnityEngine.Object.Instantiate(hp.deadObject));
									}
									deadbody.name = model.name + "_D";
									deadbody.transform.parent = deadbody_father.transform;
									// The dead body takes the same local z as its live prototype
									// under a holder at the same world spot, (25, 1, 0).
									deadbody.transform.localPosition = new Vector3(0, 0, model.transform.localPosition.z);
									int todoKey = npcId + 100;
									UnityRuntimeServices.Update(modelKeys, npcId);
									if(!todoList.Contains((todoKey)))
									{
										todoList.Add(todoKey, deadbody);
									}
								}
							}
						}
						IEnumerator todoKeys = UnityRuntimeServices.GetEnumerator(todoList.Keys);
						while(todoKeys.MoveNext())
						{
							int key = System.Convert.ToInt32(todoKeys.Current);
							this.NpcModel.Add(key, new UnityScript.Lang.Array());
							UnityRuntimeServices.Update(todoKeys, key);
							(this.NpcModel[key] as UnityScript.Lang.Array).Add(todoList[key]);
							UnityRuntimeServices.Update(todoKeys, key);
						}
						this.loaddead = true;
					}
					else
					{
						// prepareGenerateAllNpc must run before the first setNextWave, because
						// setNextWave's preGenerateNpc calls take clones from the lists it fills.
						this.prepareGenerateAllNpc();
						this.setNextWave(false);
						if(this.isHostageMode)
						{
							this.setNextWave(true);
						}
						this.gameStatus = GameControl.GAME_STATUS_SHOW_MISSION_TIPS;
						// Character data for the equipped character (slot 3): element 0 is passed
						// as the model name, and elements 1 and 2 are parsed as integers for model
						// and texture.
						string[] character = LevelData.getCharacterData(ConstInstance.getLevelDataEquipmentID(3));
						int[] equipment = new int[] {
							ConstInstance.getLevelDataEquipmentID(0),
							ConstInstance.getLevelDataEquipmentID(1),
							ConstInstance.getLevelDataEquipmentID(2)
						};
						int[] storeEquipment = new int[] {
							ConstInstance.getEquipmentIndex(0),
							ConstInstance.getEquipmentIndex(1),
							ConstInstance.getEquipmentIndex(2)
						};
						this.createPlayerModel(false, character[0], UnityScript.Lang.UnityBuiltins.parseInt(character[1]), UnityScript.Lang.UnityBuiltins.parseInt(character[2]), equipment, storeEquipment);
						// Loads each drop prefab once and discards the result, so the assets are
						// already in memory when generateItem and hitItem load them during play.
						// The grenade prefab depends on equipment slot 2.
						for (int itemIdx = 0; itemIdx < (int)DropItem.Max; itemIdx ++) 
						{
							if(itemIdx == (int)DropItem.Grenade)
							{
								Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Grenade_Prefab[ConstInstance.getLevelDataEquipmentID(2)]);
							}
							else
							{
								Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Prefab[itemIdx]);
							}
						} 
						Resources.Load(LevelData.BigBomb_Prefab);
					}
				}
				else
				{
					// Waits until the mission tips are dismissed, then resumes input, shows the
					// game panel and the intro banner, and starts the music. This state returns
					// early on every frame it is in.
					if(stat == GameControl.GAME_STATUS_SHOW_MISSION_TIPS)
					{
						if(!this.missionTipsHandler.isShow)
						{
							this.inputControl.Resume();
							this.gamePanel.gameObject.SetActive(true);
							this.gameStatus = GameControl.GAME_STATUS_INIT;
							if(ConstInstance.gameMode == GameMode.VIP)
							{
								this.ai_VIP.doStart();
							}
							this.AddShowStageLevelObject(0);
							this.musicScript = UnityEngine.Object.FindObjectOfType(typeof(MusicObject)) as MusicObject;
							this.musicScript.PlayMusic(0,true);
						}
						return;
					}
					// Play starts only after the intro banner is gone. VIP mode never calls
					// doGameStart from here, and other modes also wait until Time.frameCount
					// passes 50.
					if(stat == GameControl.GAME_STATUS_INIT)
					{
						if(this.myShowStageLevelObject == null)
						{
							this.isShowStageWord = false;
							this.inputControl.ResumeAim();
							if(ConstInstance.gameMode == GameMode.VIP)
							{
								return;
							}
							if(Time.frameCount > 50)
							{
								this.doGameStart();
							}
						}
					}
					else
					{
						if(stat == GameControl.GAME_STATUS_RUN)
						{
							// Power-up counters add Time.deltaTime / Time.timeScale, which is
							// unscaled time. At timeScale 0.5, a real 1/60 s frame has deltaTime
							// 1/120, and dividing gives 1/60, so slow motion does not lengthen
							// them.
							if(this.isBigHeadMode)
							{
								this.bigHeadTimeCnt += Time.deltaTime / Time.timeScale;
								if(this.bigHeadTimeCnt >= this.bigHeadTime)
								{
									this.isBigHeadMode = false;
								}
							}
							// The slow-motion item's timer stops while the end-of-game slow motion
							// runs. When it expires it restores normal speed.
							if(!this.isSlowMotion && this.isSlowMotionMode)
							{
								this.slowMotionTimeModeCnt += Time.deltaTime / Time.timeScale;
								if(this.slowMotionTimeModeCnt >= this.slowMotionTimeMode)
								{
									this.isSlowMotionMode = false;
									Time.timeScale = 1f;
								}
							}
							if(this.isGodMode)
							{
								this.godModeTimeCnt += Time.deltaTime / Time.timeScale;
								if(this.godModeTimeCnt >= this.godModeTime)
								{
									this.isGodMode = false;
								}
							}
							if(this.isPowerUpMode)
							{
								this.powerUpModeTimeCnt += Time.deltaTime / Time.timeScale;
								if(this.powerUpModeTimeCnt >= this.powerUpModeTime)
								{
									this.isPowerUpMode = false;
									if(this.powerUpParticle)
									{
										this.powerUpParticle.SetActive(false);
									}
								}
							}
							if(this.isAmmoUnlimitedMode)
							{
								this.ammoUnlimitedModeTimeCnt += Time.deltaTime / Time.timeScale;
								if(this.ammoUnlimitedModeTimeCnt >= this.ammoUnlimitedModeTime)
								{
									this.isAmmoUnlimitedMode = false;
								}
							}
							switch(ConstInstance.gameMode)
							{
								case GameMode.Campaign:
								{
									break;
								}
								case GameMode.Survival:
								{
									// Survival is cleared by lasting until the countdown reaches
									// zero.
									this.timeLeft -= Time.deltaTime;
									this.updateGUI();
									if(timeLeft <= 0)
									{
										this.gameResult = GameControl.GAME_RESULT.LEVEL_CLEAR;
										this.doGameOver();
										return;
									}
									break;
								}
								case GameMode.Hostage:
								{
									// With LEVEL_PASS_VALUE1 = 5 and LEVEL_PASS_VALUE2 = 3, saving
									// a fifth hostage clears the level. A third hostage death
									// first ends it as a fail if fewer than five were saved.
									bool isHostageFinished = this.hostageSaveCount >= this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE1] || this.hostageKillCount >= this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE2];
									if(isHostageFinished)
									{
										this.gameResult = this.hostageSaveCount < this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE1] ? GameControl.GAME_RESULT.LEVEL_FAIL : GameControl.GAME_RESULT.LEVEL_CLEAR;
										this.doGameOver();
										return;
									}
									// The hostage wave sequence runs like the normal one but
									// without a time limit: the next hostage wave waits until no
									// more than the overlap count are alive and none are pending.
									if(this.currentHostageCount <= this.generateOverlap_count && this.generateHostageCount <= 0)
									{
										if(this.currentHostageWaveIndex < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT])
										{
											if(this.checkWaveInterval(true))
											{
												this.setNextWave(true);
											}
										}
										else
										{
											// After the last hostage wave, the level clears once
											// no hostage is left on the field.
											if(this.currentHostageCount <= 0)
											{
												this.gameResult = GameControl.GAME_RESULT.LEVEL_CLEAR;
												this.doGameOver();
											}
										}
									}
									else
									{
										this.generateNpcCheck(true);
									}
									break;
								}
								case GameMode.VIP:
								{
									this.updateGUI();
									if(ai_VIP.getHP() <= 0)
									{
										this.gameResult = GameControl.GAME_RESULT.LEVEL_FAIL;
										this.doGameOver();
										return;
									}
									break;
								}
								case GameMode.Boss:
								{
									// Boss counts down only for the result score; it ends through
									// the empty-field rule after the last wave.
									this.timeLeft -= Time.deltaTime;
									this.updateGUI();
									break;
								}
								case GameMode.Hunting:
								{
									this.timeLeft -= Time.deltaTime;
									this.updateGUI();
									if(timeLeft <= 0)
									{
										// Hunting clears only if huntingMeat reached
										// LEVEL_PASS_VALUE2 when time ran out.
										this.gameResult = this.huntingMeat < this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE2] ? GameControl.GAME_RESULT.LEVEL_FAIL : GameControl.GAME_RESULT.LEVEL_CLEAR;
										this.doGameOver();
										return;
									}
									break;
								}
								case GameMode.Assault:
								{
									this.timeLeft -= Time.deltaTime;
									this.updateGUI();
									if(timeLeft <= 0)
									{
										this.gameResult = GameControl.GAME_RESULT.LEVEL_CLEAR;
										this.doGameOver();
										return;
									}
									break;
								}
							}
							// A wave is done only when all three tests hold: time limit reached,
							// live NPCs at or below the overlap count, and no pending spawns. For
							// example, with limit 8 s and overlap 2, at 10 s with 2 alive and none
							// pending, the next wave begins after the interval.
							bool isWaveDone = this.wavePassTime >= this.waveLimitTime;
							if(isWaveDone)
							{
								isWaveDone = this.currentNpcCount <= this.generateOverlap_count;
							}
							if(isWaveDone)
							{
								isWaveDone = this.generateNpcCount <= 0;
							}
							if(isWaveDone)
							{
								// currentWaveIndex is 1-based, so with WAVE_TOTAL_COUNT 4 new
								// waves start until index 4, the last, is running.
								if(this.currentWaveIndex < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT])
								{
									if(this.checkWaveInterval(false))
									{
										this.setNextWave(false);
									}
								}
								else
								{
									// After the last wave campaign and boss end on an empty field.
									// The other modes end on their own conditions above.
									if(this.currentNpcCount <= 0 && !this.isHostageMode)
									{
										if(ConstInstance.gameMode == GameMode.Campaign || ConstInstance.gameMode == GameMode.Boss)
										{
											this.gameResult = GameControl.GAME_RESULT.LEVEL_CLEAR;
											this.doGameOver();
										}
									}
								}
							}
							else
							{
								// wavePassTime advances only while the wave is not yet done, and
								// spawning happens in the same frames.
								this.wavePassTime += Time.deltaTime;
								this.generateNpcCheck(false);
							}
						}
						else
						{
							if(stat == GameControl.GAME_STATUS_GAMEOVER)
							{
								// Waits 3.5 real seconds and for the result banner to be removed,
								// then builds the results and pauses the game.
								bool isTimeUp = UnityEngine.Time.realtimeSinceStartup > (this.gameOverTimePass + this.gameOverTimePeriod);
								if(isTimeUp && this.myShowStageLevelObject == null)
								{
									if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(" GameOver !!!");
									this.gameStatus = GameControl.GAME_STATUS_RESULT;
									// Slot 2 of the results is replaced per mode: Boss gets
									// remaining seconds floored at 0, Hostage gets saves, VIP gets
									// HP floored at 0, and Hunting gets meat. Hunting also puts
									// its best combo in slot 0.
									int[] results = this.playerInfo.getResult();
									if(ConstInstance.gameMode == GameMode.Boss)
									{
										results[2] = ((int)Mathf.Max(0f, timeLeft));
									}
									else
									{
										if(ConstInstance.gameMode == GameMode.Hostage)
										{
											results[2] = this.hostageSaveCount;
										}
										else
										{
											if(ConstInstance.gameMode == GameMode.VIP)
											{
												results[2] = (int)Mathf.Max(0f, this.ai_VIP.getHP());
											}
											else
											{
												if(ConstInstance.gameMode == GameMode.Hunting)
												{
													results[2] = this.huntingMeat;
													this.bestHuntingCombo = Mathf.Max(this.bestHuntingCombo, this.currentHuntingCombo);
													results[0] = this.bestHuntingCombo;
												}
											}
										}
									}
									this.gameResultHandler.updateResults(results, this.gameResult == GameControl.GAME_RESULT.LEVEL_FAIL);
									this.gameResultText.gameObject.SetActive(false);
									this.gamePanel.gameObject.SetActive(false);
									this.setPause(true);
									this.gameResultHandler.showGameResult(true);
								}
							}
							else
							{
								if(stat == GameControl.GAME_STATUS_RESULT)
								{
									return;
								}
								// PAUSE, entered through doVIP_GameStop, runs no wave or timer
								// logic, so the level stands still until another call changes
								// gameStatus.
								if(stat == GameControl.GAME_STATUS_PAUSE)
								{
									if(isPause)
									{
										return;
									}
								}
								else
								{
									// SLOWMOTION calls doGameOver every frame until its unscaled
									// counter moves the state to GAMEOVER.
									if(stat == GameControl.GAME_STATUS_SLOWMOTION)
									{
										this.doGameOver();
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Plans the whole level before play: it loads one prototype per NPC type, places special
	/// groups, seeds every wave, spreads the rest randomly under the limits, then assigns spawn
	/// times and (in static mode) waypoints.
	/// </summary>
	public override void InitWaves()
	{

		UnityScript.Lang.Array wave_npcs = null;
		UnityScript.Lang.Array waveNpcIDs = null;
		int level = 0;
		// Every wave starts with an empty list so later lookups by wave index never miss.
		for (; level < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; level++)
		{
			this.current_level_waves_id.Add(level, new UnityScript.Lang.Array());
		}
		int generateAllNpcCount = 0;
		GameObject modelObject = null;
		GameObject npcModel_parent = new GameObject();
		npcModel_parent.name = "NpcModel";
		npcModel_parent.transform.position = new Vector3(25f, 1f, 0);
		int[] npcProfileData = null;
		int npcCount = 0;
		int special = 0;
		// Counts all NPCs and loads one prototype per type. The special AIs load with fewer
		// equipment slots: MOTORCYCLE with none, KIDNAPPED with equipment1 only, HOSTAGE with
		// both.
		for (level = 0; level < this.current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; level++)
		{
			generateAllNpcCount += LevelData.getNpcCount(this.current_level_data, level);
			int model = LevelData.getNpcModel(this.current_level_data, level);
			string modelName = System.Enum.GetName(typeof(MODEL), model);
			int equipment1 = LevelData.getNpcEquipment1(this.current_level_data, level);
			int equipment2 = LevelData.getNpcEquipment2(this.current_level_data, level);
			int animator_idx = LevelData.getNpcAnimatorIdx(this.current_level_data, level);
			if(!this.NpcModel.Contains(level))
			{
				npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, level));
				special = npcProfileData[1];
				if(this.checkSpecialNpc(special))
				{
					if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("InitWave LoadModelPrefab specialNpcAIType = " + special);
					switch(special)
					{
						case (int)SPECIAL_NPC_AI.MOTORCYCLE :
						{
							modelObject = LevelData.LoadModelPrefab(model, -1, -1, animator_idx);
							break;
						}
						case (int)SPECIAL_NPC_AI.KIDNAPPED :
						{
							modelObject = LevelData.LoadModelPrefab(model, equipment1, -1, animator_idx);
							break;
						}
						case (int)SPECIAL_NPC_AI.HOSTAGE :
						{
							modelObject = LevelData.LoadModelPrefab(model, equipment1, equipment2, animator_idx);
							break;
						}
					}
				} 
				else
				{
					modelObject = LevelData.LoadModelPrefab(model, equipment1, equipment2, animator_idx);
				}
				modelObject.name = modelName;
				modelObject.transform.parent = npcModel_parent.transform;
				// Prototypes are spaced 5 units apart along z under a holder at (25, 1, 0); type 3
				// sits at local z -15.
				modelObject.transform.localPosition = new Vector3(0f, 0f, -1 * level * 5);
				// Animators stay disabled on inactive models; generateNpc enables them at spawn.
				Animator animator = modelObject.GetComponent<Animator>();
				if(animator)
				{
					animator.enabled = false;
				}
				this.NpcModel.Add(level, new UnityScript.Lang.Array());
				((UnityScript.Lang.Array)this.NpcModel[level]).Add(modelObject);
			}
		}
		for (level = 0; level < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; level++)
		{
			this.usedModel.Add(level, new int[this.current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]]);
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log(">>Wave Total NpcCount = " + generateAllNpcCount);
		}
		bool isDebugBuild = UnityEngine.Debug.isDebugBuild;
		// Configuration checks only log, and only in debug builds; planning continues even when
		// they fail.
		if(generateAllNpcCount < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT])
		{
			if(isDebugBuild) UnityEngine.Debug.LogError("NpcCount must large than WaveCount");
		}
		if(this.current_level_data[(int)LEVEL_DATA_COL.WAVE_MODLE_LIMIT] < 1)
		{
			if(isDebugBuild) UnityEngine.Debug.LogError("LEVEL_DATA_COL.WAVE_MODLE_LIMIT must large than 1");
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			this.checkSpecialModelLimit();
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			this.checkNpcWeight();
		}
		// Places special groups first. The loop stops at the first type that is not special, so
		// special types must come first in the level row. level keeps that stopping index, and the
		// normal-NPC loop below starts from it.
		for (level = 0; level < this.current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; level++)
		{
			npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, level));
			special = npcProfileData[1];
			if(this.checkSpecialNpc(special))
			{
				if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("InitWave setNpctoWave specialNpcAIType = " + special);
				npcCount = LevelData.getNpcCount(this.current_level_data, level);
				switch(special)
				{
					case (int)SPECIAL_NPC_AI.MOTORCYCLE :
					{
						// Each motorcycle entry stands for three NPCs: the bike, plus the rider
						// and gunner types named by its equipment1 and equipment2. With 2
						// motorcycles, 6 are removed from the normal count; kidnappers remove 2
						// each and hostages 1.
						generateAllNpcCount -= npcCount * 3;
						this.setMotorcycletoWave(level, npcCount);
						break;
					}
					case (int)SPECIAL_NPC_AI.KIDNAPPED :
					{
						generateAllNpcCount -= npcCount * 2;
						this.setKidnappertoWave(level, npcCount);
						break;
					}
					case (int)SPECIAL_NPC_AI.HOSTAGE :
					{
						generateAllNpcCount -= npcCount;
						this.setHostagetoWave(level, npcCount);
						break;
					}
				}
			} 
			else
			{
				break;
			}
		}
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(">>Wave Normal NpcCount = " + generateAllNpcCount);
		// One entry per remaining normal NPC, holding its type index. Counts are re-read after the
		// special placement has reduced the companion types.
		int[] allNpcID = new int[generateAllNpcCount];
		int idIndex = 0;
		for (; level < this.current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; level++)
		{
			npcCount = LevelData.getNpcCount(this.current_level_data, level);
			for (int n = 0; n < npcCount; n++)
			{
				allNpcID[idIndex] = level;
				idIndex += 1;
			}
		}
		allNpcID = Utility.Shuffle(allNpcID);
		int startIdx = 0;
		level = 0;
		// Gives every wave that is still empty one NPC, so no wave stays empty. Waves already
		// holding special groups are skipped.
		for(; level < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; level++)
		{
			if(level < allNpcID.Length)
			{
				object waveObject = this.current_level_waves_id[level];
				if(!(waveObject is UnityScript.Lang.Array))
				{
					waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
				}
				wave_npcs = (UnityScript.Lang.Array)waveObject;
				if(wave_npcs.length > 0)
				{
					continue;
				}
				// If the next candidate may not appear this early, resetNpctoWave swaps in an
				// entry from position WAVE_TOTAL_COUNT onward whose wave start is at most
				// startIdx.
				if(level < LevelData.getNpcWaveStart(this.current_level_data, allNpcID[startIdx]))
				{
					allNpcID = this.resetNpctoWave(allNpcID, startIdx, this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]);
				}
				wave_npcs.Add(allNpcID[startIdx]);
				((int[])this.usedModel[level])[allNpcID[startIdx]] = 1;
				startIdx++;
			}
		}
		// The entries not used for seeding are spread by setNpctoWave into random waves that
		// satisfy the weight, count and model limits.
		level = startIdx;
		for(; level < generateAllNpcCount; level++)
		{
			this.setNpctoWave(allNpcID[level]);
		}
		// Recounts the NPCs actually placed. Entries that fit no wave are dropped, and the debug
		// warning below reports the shortfall.
		this.generateTotalNpcCount = 0;
		IEnumerator waveKeys = UnityRuntimeServices.GetEnumerator(this.current_level_waves_id.Keys);
		while(waveKeys.MoveNext())
		{
			level = System.Convert.ToInt32(waveKeys.Current);
			if(UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.Log("[ Wave ID " + level + " ] = " + this.current_level_waves_id[level] + ", used models = " + this.getModelCount(level));
				UnityRuntimeServices.Update(waveKeys, level);
			}
			object waveObject = this.current_level_waves_id[level];
			if(!(waveObject is UnityScript.Lang.Array))
			{
				waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
			}
			waveNpcIDs = (UnityScript.Lang.Array)waveObject;
			UnityRuntimeServices.Update(waveKeys, level);
			this.generateTotalNpcCount += waveNpcIDs.length;
		}
		if(generateTotalNpcCount < allNpcID.Length)
		{
			if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("LeveData set (" + allNpcID.Length + ")Npcs, but current assign only (" + this.generateTotalNpcCount + ")");
		}
		this.updateGUI();
		// Static mode builds the waypoint list once here; dynamic mode rebuilds it for each NPC
		// inside setNpcPoint.
		if(!ConstInstance.dynamicMode)
		{
			EnemyWayPoint.RebuildWaypointList();
		}
		Hashtable waveData = null;
		level = 0;
		UnityScript.Lang.Array generateTimes = null;
		UnityScript.Lang.Array npcPoints = null;
		// Each NPC gets a random spawn time in [0, WAVE_GENERATE_TIME] and the times are sorted.
		// For example, three NPCs with a time of 10 might get 1.2, 4.7 and 8.3, spawning in list
		// order.
		for (; level < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; level++)
		{
			generateTimes = new UnityScript.Lang.Array();
			object waveObject = this.current_level_waves_id[level];
			if(!(waveObject is UnityScript.Lang.Array))
			{
				waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
			}
			waveNpcIDs = (UnityScript.Lang.Array)waveObject;
			idIndex = 0;
			for (; idIndex < waveNpcIDs.length; idIndex++)
			{
				generateTimes.Add(UnityEngine.Random.Range(0f, this.current_level_data[(int)LEVEL_DATA_COL.WAVE_GENERATE_TIME]));
			}
			generateTimes.Sort();
			if(!ConstInstance.dynamicMode)
			{
				npcPoints = new UnityScript.Lang.Array();
				// Static mode plans waypoints per wave here, so the overlap history rotates per
				// planned wave, just as setNextWave does it at runtime in dynamic mode.
				if(this.isWaveOverlap)
				{
					this.preSecondWaveWayPointCheck = this.preFirstWaveWayPointCheck;
					this.preFirstWaveWayPointCheck = this.WayPointCheck;
				}
				this.WayPointCheck = new Hashtable();
				idIndex = 0;
				for (; idIndex < waveNpcIDs.length; idIndex++)
				{
					int pointIndex = this.setNpcPoint(RuntimeServices.UnboxInt32(waveNpcIDs[idIndex]));
					if(UnityEngine.Debug.isDebugBuild && pointIndex == -2)
					{
						UnityEngine.Debug.LogError(level + "-" + idIndex + "-> Error!!! Can not find any waypoint");
					}
					npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, RuntimeServices.UnboxInt32(waveNpcIDs[idIndex])));
					special = npcProfileData[1];
					// A special group needs one setNpcPoint call for the whole group. The same
					// point is stored for each member, and idIndex skips the companions, which are
					// stored right after the lead.
					if(this.checkSpecialNpc(special))
					{
						if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("InitWave setNpcPoint specialNpcAIType = " + special);
						switch(special)
						{
							case (int)SPECIAL_NPC_AI.MOTORCYCLE :
							{
								npcPoints.Add(pointIndex);
								npcPoints.Add(pointIndex);
								npcPoints.Add(pointIndex);
								idIndex += 2;
								break;
							}
							case (int)SPECIAL_NPC_AI.KIDNAPPED :
							{
								npcPoints.Add(pointIndex);
								npcPoints.Add(pointIndex);
								idIndex++;
								break;
							}
							case (int)SPECIAL_NPC_AI.HOSTAGE :
							{
								npcPoints.Add(pointIndex);
								break;
							}
						}
					} 
					else
					{
						npcPoints.Add(pointIndex);
					}
				}
				if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(level + "->Npc_point = " + npcPoints);
			}
			// Builds [time, type, point] entries keyed by position in the wave list;
			// preGenerateNpc and generateNpcCheck look them up by that key.
			waveData = new Hashtable();
			idIndex = 0;
			for (; idIndex < waveNpcIDs.length; idIndex++)
			{
				UnityScript.Lang.Array npcEntry = new UnityScript.Lang.Array();
				npcEntry.Add(generateTimes[idIndex]);
				npcEntry.Add(waveNpcIDs[idIndex]);
				if(!ConstInstance.dynamicMode)
				{
					npcEntry.Add(npcPoints[idIndex]);
				}
				waveData.Add(idIndex, npcEntry);
			}
			this.current_level_waves_data.Add(level, waveData);
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			IEnumerator dataKeys = UnityRuntimeServices.GetEnumerator(this.current_level_waves_data.Keys);
			while(dataKeys.MoveNext())
			{
				int waveKey = System.Convert.ToInt32(dataKeys.Current);
				object dataObject = this.current_level_waves_data[waveKey];
				if(!(dataObject is System.Collections.Hashtable))
				{
					dataObject = RuntimeServices.Coerce(dataObject, typeof(System.Collections.Hashtable));
				}
				waveData = (System.Collections.Hashtable)dataObject;
				UnityRuntimeServices.Update(dataKeys, waveKey);
				IEnumerator npcKeys = UnityRuntimeServices.GetEnumerator(waveData.Keys);
				while(npcKeys.MoveNext())
				{
					int npcKey = System.Convert.ToInt32(npcKeys.Current);
				}
			}
		}
	}

	/// <summary>
	/// Picks a waypoint for an NPC type. It returns -1 when the type has no candidate points and -2
	/// when it has candidates but all of them are claimed. In dynamic mode it first rebuilds the
	/// candidate list for this type.
	/// </summary>
	public override int setNpcPoint(int npcIdx)
	{
		if(ConstInstance.dynamicMode)
		{
			EnemyWayPoint.RebuildWaypointList(npcIdx);
		}
		object pointObject = EnemyWayPoint.NpcIDHashtable[npcIdx];
		if(!(pointObject is UnityScript.Lang.Array))
		{
			pointObject = RuntimeServices.Coerce(pointObject, typeof(UnityScript.Lang.Array));
		}
		UnityScript.Lang.Array pointArray = (UnityScript.Lang.Array)pointObject;
		int result;
		if(pointArray == null || pointArray.length == 0)
		{
			if(UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.LogWarning(npcIdx + "-> Warning!!! No waypoint or no need set");
			}
			result = -1;
		} 
		else
		{
			int[] points = null;
			// While fixed-point picks remain in this wave, only waypoints that do not follow the
			// camera are tried first; a success uses up one pick. If none is free, the search
			// falls through to all candidates.
			if(ConstInstance.dynamicMode && this.generateFixPoint_count > 0)
			{
				UnityScript.Lang.Array fixPointArray = new UnityScript.Lang.Array();
				int j = 0;
				for (; j < pointArray.length; j++)
				{
					EnemyWayPoint wayPoint = EnemyWayPoint.Find(RuntimeServices.UnboxInt32(pointArray[j]));
					if(wayPoint && !wayPoint.Follow_Camera)
					{
						fixPointArray.Add(pointArray[j]);
					}
				}
				if(fixPointArray.length > 0)
				{
					if(UnityEngine.Debug.isDebugBuild)
					{
						UnityEngine.Debug.Log("fixPointArray=" + fixPointArray);
					}
					points = new int[fixPointArray.length];
					j = 0;
					for (; j < fixPointArray.length; j++)
					{
						points[j] = RuntimeServices.UnboxInt32(fixPointArray[j]);
					}
					int fixPoint = this.checkPoint(points);
					if(fixPoint != -1)
					{
						this.generateFixPoint_count--;
						return fixPoint;
					}
					if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("Can not find useable Fix waypoint!!! npcIdx= " + npcIdx);
				}
				else
				{
					if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("No Fix waypoint!!!");
				}
			}
			points = new int[pointArray.length];
			int i = 0;
			for (; i < points.Length; i++)
			{
				points[i] = RuntimeServices.UnboxInt32(pointArray[i]);
			}
			int followPoint = this.checkPoint(points);
			if(followPoint != -1)
			{
				result = followPoint;
			}
			else
			{
				if(UnityEngine.Debug.isDebugBuild)
				{
					UnityEngine.Debug.LogWarning("Can not find useable Follow waypoint!!!");
				}
				// The copy loop leaves i equal to points.Length, so this branch returns -2.
				result = i != points.Length ? -1 : -2;
			}
		}
		return result;
	}

	/// <summary>
	/// Tries candidates in random order and claims the first free one. Overlap mode treats a point
	/// as free only if the current wave and the two previous waves have not used it; otherwise only
	/// the current wave counts. Returns -1 when none is free.
	/// </summary>
	public override int checkPoint(int[] candidatePoints)
	{
		candidatePoints = Utility.Shuffle(candidatePoints);
		for (int i = 0; i < candidatePoints.Length; i++)
		{
			bool isFreeOverlap = this.isWaveOverlap;
			if(isFreeOverlap)
			{
				bool isUnused = !this.WayPointCheck.Contains(candidatePoints[i]);
				if(isUnused)
				{
					isUnused = !this.preFirstWaveWayPointCheck.Contains(candidatePoints[i]);
				}
				if(isUnused)
				{
					isUnused = !this.preSecondWaveWayPointCheck.Contains(candidatePoints[i]);
				}
				isFreeOverlap = isUnused;
			}
			bool isFreeSingle = !this.isWaveOverlap;
			if(isFreeSingle)
			{
				isFreeSingle = !this.WayPointCheck.Contains(candidatePoints[i]);
			}
			if((isFreeOverlap) || (isFreeSingle))
			{
				// Claiming a two-way point also claims its matching point, so the paired waypoint
				// is not handed to another NPC in the same wave.
				this.WayPointCheck.Add(candidatePoints[i], 1);
				EnemyWayPoint wayPoint = EnemyWayPoint.Find(candidatePoints[i]);
				if(wayPoint && wayPoint.TwoWay_Support && !this.WayPointCheck.Contains(wayPoint.TwoWay_Support_matchPoint))
				{
					this.WayPointCheck.Add(wayPoint.TwoWay_Support_matchPoint, 1);
				}
				return candidatePoints[i];
			}
		}
		return -1;
	}

	/// <summary>
	/// Places NpcCount copies of one type, each independently into a random allowed wave.
	/// </summary>
	public override void setNpctoWave(int NpcIdx, int NpcCount)
	{
		for (int i = 0; i < NpcCount; i++)
		{
			this.setNpctoWave(NpcIdx);
		}
	}

	/// <summary>
	/// Tries the waves in shuffled order and uses the first one that passes both chectWaveLimit and
	/// checkModelLimit. If none passes, the NPC is not placed, and InitWaves' recount later
	/// reflects the loss.
	/// </summary>
	public override void setNpctoWave(int NpcIdx)
	{
		int[] randomWaveID = new int[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]];
		int i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			randomWaveID[i] = i;
		}
		randomWaveID = Utility.Shuffle(randomWaveID);
		UnityScript.Lang.Array wave_npcs = null;
		i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			if((this.chectWaveLimit(randomWaveID[i], NpcIdx)) && (this.checkModelLimit(randomWaveID[i], NpcIdx)))
			{
				((int[])this.usedModel[randomWaveID[i]])[NpcIdx] = 1;
				object waveObject = this.current_level_waves_id[randomWaveID[i]];
				if(!(waveObject is UnityScript.Lang.Array))
				{
					waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
				}
				wave_npcs = (UnityScript.Lang.Array)waveObject;
				wave_npcs.Add(NpcIdx);
				break;
			}
		}
		if(i == this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT])
		{
			if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError("NpcIdx " + NpcIdx + " can not set to any Wave");
		}
	}

	/// <summary>
	/// A wave accepts a type only from that type's start wave onward, only if its total weight
	/// stays within WAVE_WEIGHT_LIMIT, and only below the type's count limit (0 means unlimited).
	/// For example, with limit 10 and weights 3 + 4 already placed, weight 3 fits and weight 4 does
	/// not.
	/// </summary>
	public override bool chectWaveLimit(int waveID, int newNpcIdx)
	{
		if(waveID < LevelData.getNpcWaveStart(this.current_level_data, newNpcIdx))
		{
			if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("chectWaveLimit: Can not set NpcIdx " + newNpcIdx + " at wave " + waveID + "(Wave Start:" + LevelData.getNpcWaveStart(this.current_level_data, newNpcIdx) + ")");
			return false;
		}
		int total_cnt = 0;
		int newNpc_cnt = 0;
		object npcObject = this.current_level_npcs[newNpcIdx];
		if(!(npcObject is int[]))
		{
			npcObject = RuntimeServices.Coerce(npcObject, typeof(int[]));
		}
		int[] npcProfileData = (int[])npcObject;
		object waveObject = this.current_level_waves_id[waveID];
		if(!(waveObject is UnityScript.Lang.Array))
		{
			waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
		}
		UnityScript.Lang.Array waveNpcIDs = (UnityScript.Lang.Array)waveObject;
		IEnumerator npcEnumerator = UnityRuntimeServices.GetEnumerator(waveNpcIDs);
		while(npcEnumerator.MoveNext())
		{
			int npcID = System.Convert.ToInt32(npcEnumerator.Current);
			total_cnt += LevelData.getNpcWeight(this.current_level_data, npcID);
			UnityRuntimeServices.Update(npcEnumerator, npcID);
			if(npcID == newNpcIdx)
			{
				newNpc_cnt++;
			}
		}
		bool isAllowed = total_cnt + LevelData.getNpcWeight(this.current_level_data, newNpcIdx) <= this.current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT];
		if(isAllowed)
		{
			isAllowed = LevelData.getNpcCountLimit(this.current_level_data, newNpcIdx) == 0;
			if(!isAllowed)
			{
				isAllowed = newNpc_cnt < LevelData.getNpcCountLimit(this.current_level_data, newNpcIdx);
			}
		}
		return isAllowed;
	}

	/// <summary>
	/// Debug check: any type heavier than the wave weight limit can never be placed.
	/// </summary>
	public override void checkNpcWeight()
	{
		int weight = 0;
		for (int npcIdx = 0; npcIdx < this.current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; npcIdx++)
		{
			weight = LevelData.getNpcWeight(this.current_level_data, npcIdx);
			if((weight > this.current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT]))
			{
				if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError("NPC Index " + npcIdx + " weight(" + weight + ") must smaller than wave limit(" + this.current_level_data[(int)LEVEL_DATA_COL.WAVE_WEIGHT_LIMIT] + ")");
			}
		}
	}

	/// <summary>
	/// A type already in the wave is always accepted. A new type is accepted only while the wave
	/// holds fewer distinct types than WAVE_MODLE_LIMIT. For example, with limit 3 and types {0, 2,
	/// 5}, type 2 is accepted and type 4 is rejected.
	/// </summary>
	public override bool checkModelLimit(int waveID, int newNpcIdx)
	{
		bool isAccepted;
		if(((int[])this.usedModel[waveID])[newNpcIdx] == 1)
		{
			isAccepted = true;
		} 
		else if(this.getModelCount(waveID) >= this.current_level_data[(int)LEVEL_DATA_COL.WAVE_MODLE_LIMIT])
		{
			if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("checkModelLimit: Wave " + waveID + " has up to ModelLimit = " + this.current_level_data[(int)LEVEL_DATA_COL.WAVE_MODLE_LIMIT]);
			isAccepted = false;
		} 
		else
		{
			isAccepted = true;
		}
		return isAccepted;
	}

	public override int getModelCount(int waveID)
	{
		object usedObject = this.usedModel[waveID];
		if(!(usedObject is int[]))
		{
			usedObject = RuntimeServices.Coerce(usedObject, typeof(int[]));
		}
		int[] _usedModel = (int[])usedObject;
		int count = 0;
		for (int i = 0; i < _usedModel.Length; i++)
		{
			if(_usedModel[i] == 1)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Debug check: a motorcycle group brings three distinct types into one wave and a kidnapper
	/// group two, so the per-wave model limit must allow that many.
	/// </summary>
	public override void checkSpecialModelLimit()
	{
		int[] npcProfileData = null;
		int special = 0;
		for (int npcIdx = 0; npcIdx < this.current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]; npcIdx++)
		{
			npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, npcIdx));
			special = npcProfileData[1];
			if(this.checkSpecialNpc(special))
			{
				switch(special)
				{
					case (int)SPECIAL_NPC_AI.MOTORCYCLE :
					{
						if(this.current_level_data[(int)LEVEL_DATA_COL.WAVE_MODLE_LIMIT] < 3)
						{
							if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError("checkSpecialModelLimit() wave model limit(" + this.current_level_data[(int)LEVEL_DATA_COL.WAVE_MODLE_LIMIT] + ") must equal or larger than MOTORCYCLE idx " + npcIdx + " model(3)");
						}
						break;
					}
					case (int)SPECIAL_NPC_AI.KIDNAPPED :
					{
						if(this.current_level_data[(int)LEVEL_DATA_COL.WAVE_MODLE_LIMIT] < 2)
						{
							if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError("checkSpecialModelLimit() wave model limit(" + this.current_level_data[(int)LEVEL_DATA_COL.WAVE_MODLE_LIMIT] + ") must equal or larger than KIDNAPPED idx " + npcIdx + " model(2)");
						}
						break;
					}
					case (int)SPECIAL_NPC_AI.HOSTAGE :
					{
						break;
					}
				}
			}
		}
	}

	public override bool checkSpecialNpc(int AIType)
	{
		return ((AIType == (int)SPECIAL_NPC_AI.MOTORCYCLE) || (AIType == (int)SPECIAL_NPC_AI.KIDNAPPED)) || (AIType == (int)SPECIAL_NPC_AI.HOSTAGE);
	}

	public override void setMotorcycletoWave(int NpcIdx, int NpcCount)
	{
		for (int i = 0; i < NpcCount; i++)
		{
			this.setMotorcycletoWave(NpcIdx);
		}
	}

	/// <summary>
	/// Places one bike in a random allowed wave, then appends its rider (equipment1) and gunner
	/// (equipment2) types right after it. Each companion uses up one unit of its own NPC count, and
	/// the companions are not checked against the wave limits themselves.
	/// </summary>
	public override void setMotorcycletoWave(int NpcIdx)
	{
		int[] randomWaveID = new int[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]];
		int i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			randomWaveID[i] = i;
		}
		randomWaveID = Utility.Shuffle(randomWaveID);
		UnityScript.Lang.Array wave_npcs = null;
		int extraNpcIdx = 0;
		i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			if((this.chectWaveLimit(randomWaveID[i], NpcIdx)) && (this.checkModelLimit(randomWaveID[i], NpcIdx)))
			{
				((int[])this.usedModel[randomWaveID[i]])[NpcIdx] = 1;
				object waveObject = this.current_level_waves_id[randomWaveID[i]];
				if(!(waveObject is UnityScript.Lang.Array))
				{
					waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
				}
				wave_npcs = (UnityScript.Lang.Array)waveObject;
				wave_npcs.Add(NpcIdx);
				extraNpcIdx = LevelData.getNpcEquipment1(this.current_level_data, NpcIdx);
				if(LevelData.getNpcCount(this.current_level_data, extraNpcIdx) > 0)
				{
					((int[])this.usedModel[randomWaveID[i]])[extraNpcIdx] = 1;
					wave_npcs.Add(extraNpcIdx);
					LevelData.decreaseNpcCount(this.current_level_data, extraNpcIdx);
				} 
				else
				{
					if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError("setMotorcycle Equipment1 extraIdx " + extraNpcIdx + " is not enought to set!");
				}
				extraNpcIdx = LevelData.getNpcEquipment2(this.current_level_data, NpcIdx);
				if(LevelData.getNpcCount(this.current_level_data, extraNpcIdx) > 0)
				{
					((int[])this.usedModel[randomWaveID[i]])[extraNpcIdx] = 1;
					wave_npcs.Add(extraNpcIdx);
					LevelData.decreaseNpcCount(this.current_level_data, extraNpcIdx);
				} 
				else
				{
					if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError("setMotorcycle Equipment2 extraIdx " + extraNpcIdx + " is not enought to set!");
				}
				break;
			}
		}
		bool isDebug = UnityEngine.Debug.isDebugBuild;
		if((i == this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]) && (isDebug))
		{
			UnityEngine.Debug.LogWarning("setMotorcycle NpcIdx " + NpcIdx + " can not set to any Wave");
		}
		else if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("setMotorcycle NpcIdx,Rider,Shooter: " + NpcIdx + "," + LevelData.getNpcEquipment1(this.current_level_data, NpcIdx) + "," + LevelData.getNpcEquipment2(this.current_level_data, NpcIdx) + " at wave " + randomWaveID[i]);
		}
	}

	public override void setKidnappertoWave(int NpcIdx, int NpcCount)
	{
		for (int i = 0; i < NpcCount; i++)
		{
			this.setKidnappertoWave(NpcIdx);
		}
	}

	/// <summary>
	/// Same as setMotorcycletoWave for a kidnapper, with only the equipment2 type (the carried
	/// hostage) appended after it.
	/// </summary>
	public override void setKidnappertoWave(int NpcIdx)
	{
		int[] randomWaveID = new int[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]];
		int i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			randomWaveID[i] = i;
		}
		randomWaveID = Utility.Shuffle(randomWaveID);
		UnityScript.Lang.Array wave_npcs = null;
		int extraNpcIdx = 0;
		i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			if((this.chectWaveLimit(randomWaveID[i], NpcIdx)) && (this.checkModelLimit(randomWaveID[i], NpcIdx)))
			{
				((int[])this.usedModel[randomWaveID[i]])[NpcIdx] = 1;
				object waveObject = this.current_level_waves_id[randomWaveID[i]];
				if(!(waveObject is UnityScript.Lang.Array))
				{
					waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
				}
				wave_npcs = (UnityScript.Lang.Array)waveObject;
				wave_npcs.Add(NpcIdx);
				extraNpcIdx = LevelData.getNpcEquipment2(this.current_level_data, NpcIdx);
				if(LevelData.getNpcCount(this.current_level_data, extraNpcIdx) > 0)
				{
					((int[])this.usedModel[randomWaveID[i]])[extraNpcIdx] = 1;
					wave_npcs.Add(extraNpcIdx);
					LevelData.decreaseNpcCount(this.current_level_data, extraNpcIdx);
				} 
				else
				{
					if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError("setKidnappertoWave Equipment2 extraIdx " + extraNpcIdx + " is not enought to set!");
				}
				break;
			}
		}
		if(i == this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT])
		{
			if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("NpcIdx " + NpcIdx + " can not set to any Wave");
		}
	}

	/// <summary>
	/// The first hostages go one per wave in order, with no limit checks. With 5 waves and 3
	/// hostages they land in waves 0, 1 and 2; with 7 hostages, waves 0 to 4 get one each and the
	/// other 2 go through the random, limit-checked placement.
	/// </summary>
	public override void setHostagetoWave(int NpcIdx, int NpcCount)
	{
		UnityScript.Lang.Array wave_npcs = null;
		int i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			if(i < NpcCount)
			{
				((int[])this.usedModel[i])[NpcIdx] = 1;
				object waveObject = this.current_level_waves_id[i];
				if(!(waveObject is UnityScript.Lang.Array))
				{
					waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
				}
				wave_npcs = (UnityScript.Lang.Array)waveObject;
				wave_npcs.Add(NpcIdx);
			} 
			else
			{
				break;
			}
		}
		for (; i < NpcCount; i++)
		{
			this.setHostagetoWave(NpcIdx);
		}
	}

	public override void setHostagetoWave(int NpcIdx)
	{
		int[] randomWaveID = new int[this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]];
		int i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			randomWaveID[i] = i;
		}
		randomWaveID = Utility.Shuffle(randomWaveID);
		UnityScript.Lang.Array wave_npcs = null;
		i = 0;
		for (; i < this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT]; i++)
		{
			if((this.chectWaveLimit(randomWaveID[i], NpcIdx)) && (this.checkModelLimit(randomWaveID[i], NpcIdx)))
			{
				((int[])this.usedModel[randomWaveID[i]])[NpcIdx] = 1;
				object waveObject = this.current_level_waves_id[randomWaveID[i]];
				if(!(waveObject is UnityScript.Lang.Array))
				{
					waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
				}
				wave_npcs = (UnityScript.Lang.Array)waveObject;
				wave_npcs.Add(NpcIdx);
				break;
			}
		}
		if(i == this.current_level_data[(int)LEVEL_DATA_COL.WAVE_TOTAL_COUNT])
		{
			if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("NpcIdx " + NpcIdx + " can not set to any Wave");
		}
	}

	/// <summary>
	/// Scans from start and swaps into swapIdx the first entry whose wave start is not above
	/// swapIdx. The array is changed in place and also returned; if no entry qualifies, it comes
	/// back unchanged.
	/// </summary>
	public override int[] resetNpctoWave(int[] NpcArray, int swapIdx, int start)
	{
		int i = start;
		for (; i < NpcArray.Length; i++)
		{
			if(swapIdx >= LevelData.getNpcWaveStart(this.current_level_data, NpcArray[i]))
			{
				if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("resetNpc: Swap NpcID " + NpcArray[swapIdx] + " to " + NpcArray[i]);
				int tmpID = NpcArray[swapIdx];
				NpcArray[swapIdx] = NpcArray[i];
				NpcArray[i] = tmpID;
				return NpcArray;
			}
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogWarning("resetNpc: Can not find a legal ID");
		}
		return NpcArray;
	}

	/// <summary>
	/// An escape as the last removal skips the wait. Otherwise the wait accumulates scaled time
	/// until it passes waveIntervalTime. The counter is shared by the normal and hostage sides and
	/// reset by setNextWave.
	/// </summary>
	public override bool checkWaveInterval(bool setHostage)
	{
		bool isReady;
		if(!setHostage ? this.isLastErase : this.isLastHostageErase)
		{
			isReady = true;
		} 
		else if(this.waveIntervalPass <= this.waveIntervalTime)
		{
			this.waveIntervalPass += Time.deltaTime;
			isReady = false;
		} 
		else
		{
			isReady = true;
		}
		return isReady;
	}

	public override void setNextWave()
	{
		this.setNextWave(false);
	}

	/// <summary>
	/// Advances one wave sequence and prepares its spawns. Normal waves also reset wavePassTime. In
	/// Hostage mode, each side counts only its own kind from the shared wave list.
	/// </summary>
	public override void setNextWave(bool setHostage)
	{
		if(setHostage)
		{
			this.currentHostageIndex = 0;
			this.currentHostageWaveIndex++;
			this.generateHostageTime = 0;
			this.isLastHostageErase = false;
		} 
		else
		{
			this.currentNpcIndex = 0;
			this.currentWaveIndex++;
			this.generateNpcTime = 0;
			this.isLastErase = false;
			this.wavePassTime = 0;
		}
		this.waveIntervalPass = 0;
		object waveObject = this.current_level_waves_id[(!setHostage ? this.currentWaveIndex : this.currentHostageWaveIndex) - 1];
		if(!(waveObject is UnityScript.Lang.Array))
		{
			waveObject = RuntimeServices.Coerce(waveObject, typeof(UnityScript.Lang.Array));
		}
		UnityScript.Lang.Array npcArray = (UnityScript.Lang.Array)waveObject;
		if(setHostage)
		{
			this.generateHostageCount = this.getHostageCount(npcArray, true);
			if(UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.Log(npcArray + ", generateHostageCount = " + this.generateHostageCount);
			}
		} 
		else
		{
			this.generateNpcCount = !this.isHostageMode ? npcArray.length : this.getHostageCount(npcArray, false);
			if(UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.Log(npcArray + ", generateNpcCount = " + this.generateNpcCount);
			}
		}
		// Integer division: 7 spawns at 30 percent give 210 / 100 = 2 fixed-point picks.
		this.generateFixPoint_count = this.generateNpcCount * this.current_level_data[(int)LEVEL_DATA_COL.WAVE_FIXPOINT_PERCENT] / 100;
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("generateFixPoint_count = " + this.generateFixPoint_count);
		}
		if(setHostage)
		{
			this.LeftHostageCount += this.generateHostageCount;
		} 
		else
		{
			this.LeftNpcCount += this.generateNpcCount;
		}
		if(this.gui_leftCount)
		{
			this.gui_leftCount.text = "En:" + this.LeftNpcCount;
		}
		if(this.gui_waveCount)
		{
			this.gui_waveCount.text = "W:" + this.currentWaveIndex;
		}
		if(this.gui_totalEnemy)
		{
			this.gui_totalEnemy.text = System.String.Format("{0:000}", this.generateTotalNpcCount);
		}
		this.updateGUI();
		// Dynamic mode picks waypoints at spawn time, so the claimed-point history rotates per
		// started wave here instead of in InitWaves.
		if(ConstInstance.dynamicMode)
		{
			if(this.isWaveOverlap)
			{
				this.preSecondWaveWayPointCheck = this.preFirstWaveWayPointCheck;
				this.preFirstWaveWayPointCheck = this.WayPointCheck;
			}
			this.WayPointCheck = new Hashtable();
		}
		int npcIndex = 0;
		int j;
		if(setHostage)
		{
			j = 0;
			for (; j < this.generateHostageCount; j++)
			{
				npcIndex = this.getHostageIndex(npcArray, j, setHostage);
				// Before overwriting a slot, the previous wave's object is kept in
				// saveUpWaveEnemyGameObject so it stays reachable while it may still be in play.
				this.addUpWaveGameObject(this.HostageObject[j]);
				this.HostageObject[j] = this.preGenerateNpc(npcIndex, setHostage);
				this.HostageIndex[j] = npcIndex;
			}
		} 
		else
		{
			j = 0;
			for (; j < this.generateNpcCount; j++)
			{
				if(this.isHostageMode)
				{
					npcIndex = this.getHostageIndex(npcArray, j, setHostage);
				} 
				else
				{
					npcIndex = j;
				}
				this.addUpWaveGameObject(this.NpcObject[j]);
				this.NpcObject[j] = this.preGenerateNpc(npcIndex, setHostage);
				this.NpcIndex[j] = npcIndex;
			}
		}
	}

	/// <summary>
	/// Stores the object in the first empty slot, or drops it when all are full. Destroyed Unity
	/// objects test false, so their slots are reused.
	/// </summary>
	public override void addUpWaveGameObject(GameObject _go)
	{
		if(_go == null) return;
		for (int i = 0; i < this.saveUpWaveEnemyGameObject.Length; i++)
		{
			if(this.saveUpWaveEnemyGameObject[i])
			{
				continue;
			}
			this.saveUpWaveEnemyGameObject[i] = _go;
			break;
		}
	}

	/// <summary>
	/// Counts wave entries by kind: hostage AI types when setHostage is true, all other types
	/// otherwise.
	/// </summary>
	public override int getHostageCount(UnityScript.Lang.Array waveNpcIDs, bool setHostage)
	{
		int count = 0;
		int[] npcProfileData = null;
		int npcAIType = 0;
		for (int i = 0; i < waveNpcIDs.length; i++)
		{
			npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, RuntimeServices.UnboxInt32(waveNpcIDs[i])));
			npcAIType = npcProfileData[1];
			if(setHostage)
			{
				if(npcAIType == (int)SPECIAL_NPC_AI.HOSTAGE)
				{
					count++;
				}
			} 
			else
			{
				if(npcAIType != (int)SPECIAL_NPC_AI.HOSTAGE)
				{
					count++;
				}
			}
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogWarning("getHostageCount setHostage=" + setHostage + ",count=" + count);
		}
		return count;
	}

	/// <summary>
	/// Returns the list position of the index-th entry of the requested kind, or the list length if
	/// there are fewer. For a wave [N, H, N, H], hostage index 1 gives position 3.
	/// </summary>
	public override int getHostageIndex(UnityScript.Lang.Array waveNpcIDs, int index, bool setHostage)
	{
		int count = 0;
		int[] npcProfileData = null;
		int npcAIType = 0;
		int i = 0;
		for (; i < waveNpcIDs.length; i++)
		{
			npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, RuntimeServices.UnboxInt32(waveNpcIDs[i])));
			npcAIType = npcProfileData[1];
			if(setHostage)
			{
				if(npcAIType == (int)SPECIAL_NPC_AI.HOSTAGE)
				{
					if(count == index)
					{
						break;
					}
					count++;
				}
			} 
			else
			{
				if(npcAIType != (int)SPECIAL_NPC_AI.HOSTAGE)
				{
					if(count == index)
					{
						break;
					}
					count++;
				}
			}
		}
		return i;
	}

	/// <summary>
	/// Replaces each prototype with one inactive clone per scheduled occurrence. The first clone
	/// replaces and destroys the prototype, so a type used 3 times ends with clones named with
	/// suffixes 0, 1 and 2, each one unit further back in z. Types whose ModelHP performs death get
	/// matching dead-body clones.
	/// </summary>
	public override void prepareGenerateAllNpc()
	{
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("prepareGenerateAllNpc");
		this.NpcModelIdx = new int[this.current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]];
		int[] checkNewNpcSpecial = new int[this.current_level_data[(int)LEVEL_DATA_COL.NPC_TYPE_COUNT]];
		int waveID;
		int idx;
		UnityScript.Lang.Array modelList;
		GameObject newModel;
		ModelHP hp;
		UnityScript.Lang.Array specialModelList;
		GameObject newSpecialModel;
		IEnumerator waveEnumerator = UnityRuntimeServices.GetEnumerator(this.current_level_waves_id.Keys);
		while(waveEnumerator.MoveNext())
		{
			waveID = System.Convert.ToInt32(waveEnumerator.Current);
			IEnumerator npcEnumerator = UnityRuntimeServices.GetEnumerator(this.current_level_waves_id[waveID]);
			UnityRuntimeServices.Update(waveEnumerator, waveID);
			while(npcEnumerator.MoveNext())
			{
				idx = System.Convert.ToInt32(npcEnumerator.Current);
				modelList = this.NpcModel[idx] as UnityScript.Lang.Array;
				UnityRuntimeServices.Update(npcEnumerator, idx);
				GameObject baseModel = modelList[0] as GameObject;
				newModel = (GameObject)UnityEngine.Object.Instantiate(baseModel);
				newModel.name = baseModel.name + checkNewNpcSpecial[idx];
				UnityRuntimeServices.Update(npcEnumerator, idx);
				newModel.transform.parent = baseModel.transform.parent;
				newModel.transform.localPosition = new Vector3(0f, 0f, baseModel.transform.localPosition.z - checkNewNpcSpecial[idx]);
				UnityRuntimeServices.Update(npcEnumerator, idx);
				newModel.SetActiveRecursively(false);
				if(checkNewNpcSpecial[idx] == 0)
				{
					UnityEngine.Object.Destroy(modelList[0] as UnityEngine.Object);
					modelList[0] = newModel;
				} 
				else
				{
					modelList.Add(newModel);
				}
				hp = newModel.GetComponent<ModelHP>();
				if(hp && hp.isPerformDeath)
				{
					specialModelList = this.NpcModel[(idx + 100)] as UnityScript.Lang.Array;
					UnityRuntimeServices.Update(npcEnumerator, idx);
					GameObject baseSpecialModel = specialModelList[0] as GameObject;
					newSpecialModel = (GameObject)UnityEngine.Object.Instantiate(baseSpecialModel);
					newSpecialModel.name = baseSpecialModel.name + checkNewNpcSpecial[idx];
					UnityRuntimeServices.Update(npcEnumerator, idx);
					newSpecialModel.transform.parent = baseSpecialModel.transform.parent;
					newSpecialModel.transform.localPosition = new Vector3(0f, 0f, baseSpecialModel.transform.localPosition.z - checkNewNpcSpecial[idx]);
					UnityRuntimeServices.Update(npcEnumerator, idx);
					newSpecialModel.SetActiveRecursively(false);
					if(checkNewNpcSpecial[idx] == 0)
					{
						UnityEngine.Object.Destroy(specialModelList[0] as UnityEngine.Object);
						specialModelList[0] = newSpecialModel;
					} 
					else
					{
						specialModelList.Add(newSpecialModel);
					}
				}
				checkNewNpcSpecial[idx] = checkNewNpcSpecial[idx] + 1;
				UnityRuntimeServices.Update(npcEnumerator, idx);
			}
		}
	}

	/// <summary>
	/// Hands out the next clone of the entry's type: it detaches the clone at its holder's world
	/// position and tags its name with wave and position. It then sets damage and HP, attaches the
	/// matching dead-body clone, and leaves both inactive.
	/// </summary>
	public override UnityEngine.GameObject preGenerateNpc(int index, bool setHostage)
	{
		int waveIndex = !setHostage ? this.currentWaveIndex : this.currentHostageWaveIndex;
		object waveObject = this.current_level_waves_data[waveIndex - 1];
		if(!(waveObject is System.Collections.Hashtable))
		{
			waveObject = RuntimeServices.Coerce(waveObject, typeof(System.Collections.Hashtable));
		}
		System.Collections.Hashtable waveData = (System.Collections.Hashtable)waveObject;
		object npcObject = waveData[index];
		if(!(npcObject is UnityScript.Lang.Array))
		{
			npcObject = RuntimeServices.Coerce(npcObject, typeof(UnityScript.Lang.Array));
		}
		UnityScript.Lang.Array npcArray = (UnityScript.Lang.Array)npcObject;
		int npcID = RuntimeServices.UnboxInt32(npcArray[1]);
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("preGenerateNpc index = " + index + ", modelIdx = " + this.NpcModelIdx[npcID]);
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("preGenerateNpc NpcID = " + npcID);
		}
		int[] npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, npcID));
		GameObject newNpcModel = (this.NpcModel[npcID] as UnityScript.Lang.Array)[this.NpcModelIdx[npcID]] as GameObject;
		GameObject newNpc = newNpcModel;
		newNpc.transform.position = newNpcModel.transform.parent.transform.position;
		newNpc.transform.parent = null;
		newNpc.name = newNpc.name + "_" + waveIndex + "-" + index;
		ModelHP newNpcHP = newNpc.GetComponent<ModelHP>();
		if(newNpcHP)
		{
			newNpcHP.setDamageHP(LevelData.getNpcAttack(this.current_level_data, npcID), LevelData.getNpcHP(this.current_level_data, npcID));
			if(newNpcHP.isPerformDeath)
			{
				UnityEngine.GameObject deadModel = (this.NpcModel[(npcID + 100)] as UnityScript.Lang.Array)[this.NpcModelIdx[npcID]] as GameObject;
				newNpcHP.deadObject = deadModel;
				// The dead body is moved to local x -10 and detached, then stays inactive until
				// ModelHP uses it as deadObject.
				Vector3 deadPosition = deadModel.transform.localPosition;
				deadPosition.x = -10;
				deadModel.transform.localPosition = deadPosition;
				deadModel.transform.parent = null;
				deadModel.name = deadModel.name + "_" + waveIndex + "-" + index;
				deadModel.SetActiveRecursively(false);
			}
		}
		newNpc.SetActiveRecursively(false);
		// Clones must be taken in the order they were created, which matches wave order, because
		// each call advances this type's cursor.
		this.NpcModelIdx[npcID] = this.NpcModelIdx[npcID] + 1;
		return newNpc;
	}

	/// <summary>
	/// Advances the spawn timer and spawns the next entry once the timer passes its sorted time, so
	/// at most one entry or special group spawns per frame.
	/// </summary>
	public override void generateNpcCheck(bool setHostage)
	{
		bool hasNpcToGenerate;
		if(setHostage)
		{
			hasNpcToGenerate = this.generateHostageCount > 0;
		} 
		else
		{
			hasNpcToGenerate = this.generateNpcCount > 0;
		}
		if(hasNpcToGenerate)
		{
			if(setHostage)
			{
				this.generateHostageTime += Time.deltaTime;
			} 
			else
			{
				this.generateNpcTime += Time.deltaTime;
			}
			object waveObject = this.current_level_waves_data[(!setHostage ? this.currentWaveIndex - 1 : this.currentHostageWaveIndex - 1)];
			if(!(waveObject is System.Collections.Hashtable))
			{
				waveObject = RuntimeServices.Coerce(waveObject, typeof(System.Collections.Hashtable));
			}
			System.Collections.Hashtable waveData = (System.Collections.Hashtable)waveObject;
			object npcObject = waveData[(!setHostage ? this.NpcIndex[this.currentNpcIndex] : this.HostageIndex[this.currentHostageIndex])];
			if(!(npcObject is UnityScript.Lang.Array))
			{
				npcObject = RuntimeServices.Coerce(npcObject, typeof(UnityScript.Lang.Array));
			}
			UnityScript.Lang.Array npcArray = (UnityScript.Lang.Array)npcObject;
			float nextGenerateTime = RuntimeServices.UnboxSingle(npcArray[0]);
			// The lookup goes through NpcIndex or HostageIndex because, in Hostage mode, slot
			// order differs from the positions in the wave list.
			if(!((setHostage ? this.generateHostageTime : this.generateNpcTime) <= nextGenerateTime))
			{
				if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("generateNpc setHostage=" + setHostage + ",tempArray = " + npcArray);
				int[] npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, RuntimeServices.UnboxInt32(npcArray[1])));
				int special = npcProfileData[1];
				int pointIndex = -3;
				if(this.checkSpecialNpc(special))
				{
					if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning("generateNpcCheck specialNpcAIType = " + special);
					switch(special)
					{
						case (int)SPECIAL_NPC_AI.MOTORCYCLE :
						{
							// A motorcycle group spawns in one frame. The first call resolves the
							// waypoint (-3 means not yet chosen), and the rider and gunner reuse
							// it. Entries are re-read between calls because generateNpc advances
							// the slot cursor.
							pointIndex = this.generateNpc(setHostage, pointIndex, npcArray);
							waveObject = this.current_level_waves_data[(!setHostage ? this.currentWaveIndex - 1 : this.currentHostageWaveIndex - 1)];
							if(!(waveObject is System.Collections.Hashtable))
							{
								waveObject = RuntimeServices.Coerce(waveObject, typeof(System.Collections.Hashtable));
							}
							waveData = (System.Collections.Hashtable)waveObject;
							npcObject = waveData[(!setHostage ? this.NpcIndex[this.currentNpcIndex] : this.HostageIndex[this.currentHostageIndex])];
							if(!(npcObject is UnityScript.Lang.Array))
							{
								npcObject = RuntimeServices.Coerce(npcObject, typeof(UnityScript.Lang.Array));
							}
							npcArray = (UnityScript.Lang.Array)npcObject;
							this.generateNpc(setHostage, pointIndex, npcArray);
							waveObject = this.current_level_waves_data[(!setHostage ? this.currentWaveIndex - 1 : this.currentHostageWaveIndex - 1)];
							if(!(waveObject is System.Collections.Hashtable))
							{
								waveObject = RuntimeServices.Coerce(waveObject, typeof(System.Collections.Hashtable));
							}
							waveData = (System.Collections.Hashtable)waveObject;
							npcObject = waveData[(!setHostage ? this.NpcIndex[this.currentNpcIndex] : this.HostageIndex[this.currentHostageIndex])];
							if(!(npcObject is UnityScript.Lang.Array))
							{
								npcObject = RuntimeServices.Coerce(npcObject, typeof(UnityScript.Lang.Array));
							}
							npcArray = (UnityScript.Lang.Array)npcObject;
							this.generateNpc(setHostage, pointIndex, npcArray);
							// After three spawns the group occupies the last three slots, so the
							// bike, rider and gunner scripts are linked to each other through
							// currentNpcIndex - 3 to - 1. When the first spawn fails, the others
							// receive a negative point and fail too, and no linking happens.
							if(pointIndex >= 0)
							{
								AI_MOTORCYCLE scriptMC = this.NpcObject[this.currentNpcIndex - 3].GetComponent(typeof(AI_MOTORCYCLE)) as AI_MOTORCYCLE;
								AI_MOTOR_RIDER scriptMCRider = this.NpcObject[this.currentNpcIndex - 2].GetComponent(typeof(AI_MOTOR_RIDER)) as AI_MOTOR_RIDER;
								AI_MOTOR_GUNNER scriptMCGunner = this.NpcObject[this.currentNpcIndex - 1].GetComponent(typeof(AI_MOTOR_GUNNER)) as AI_MOTOR_GUNNER;
								scriptMC.setRider(scriptMCRider);
								scriptMC.setGunner(scriptMCGunner);
								scriptMCRider.setMotorcycle(scriptMC);
								scriptMCGunner.setMotorcycle(scriptMC);
							}
							break;
						}
						case (int)SPECIAL_NPC_AI.KIDNAPPED :
						{
							pointIndex = this.generateNpc(setHostage, pointIndex, npcArray);
							waveObject = this.current_level_waves_data[(!setHostage ? this.currentWaveIndex - 1 : this.currentHostageWaveIndex - 1)];
							if(!(waveObject is System.Collections.Hashtable))
							{
								waveObject = RuntimeServices.Coerce(waveObject, typeof(System.Collections.Hashtable));
							}
							waveData = (System.Collections.Hashtable)waveObject;
							npcObject = waveData[(!setHostage ? this.NpcIndex[this.currentNpcIndex] : this.HostageIndex[this.currentHostageIndex])];
							if(!(npcObject is UnityScript.Lang.Array))
							{
								npcObject = RuntimeServices.Coerce(npcObject, typeof(UnityScript.Lang.Array));
							}
							npcArray = (UnityScript.Lang.Array)npcObject;
							this.generateNpc(setHostage, pointIndex, npcArray);
							if(pointIndex >= 0)
							{
								AI_KIDNAPPER_LIFT scriptKidnapper = this.NpcObject[this.currentNpcIndex - 2].GetComponent(typeof(AI_KIDNAPPER_LIFT)) as AI_KIDNAPPER_LIFT;
								AI_HOSTAGE_KIDNAPPED scriptHostage = this.NpcObject[this.currentNpcIndex - 1].GetComponent(typeof(AI_HOSTAGE_KIDNAPPED)) as AI_HOSTAGE_KIDNAPPED;
								// The carried hostage is put on the Enemy layer, so killNpc and
								// eraseNpc count it on the normal side rather than as a
								// Hostage-mode hostage.
								this.NpcObject[this.currentNpcIndex - 1].layer = LayerMask.NameToLayer("Enemy");
								scriptKidnapper.setHostage(scriptHostage);
								scriptHostage.setKidnapper(scriptKidnapper);
							}
							break;
						}
						case (int)SPECIAL_NPC_AI.HOSTAGE :
						{
							this.generateNpc(setHostage, pointIndex, npcArray);
							break;
						}
					}
				} 
				else
				{
					this.generateNpc(setHostage, pointIndex, npcArray);
				}
			}
		}
	}

	/// <summary>
	/// Spawns the model in the current slot. On success it enables the animator, activates the
	/// model and counts it alive. On failure it destroys the model and its dead body and counts the
	/// NPC as gone. Either way the slot is used up.
	/// </summary>
	public override int generateNpc(bool setHostage, int _pointIdx, UnityScript.Lang.Array npcData)
	{
		// Counters that went below zero are lifted back to zero before the new NPC is counted.
		if((!setHostage ? this.currentNpcCount : this.currentHostageCount) < 0)
		{
			if(setHostage)
			{
				this.currentHostageCount = 0;
			} 
			else
			{
				this.currentNpcCount = 0;
			}
		}
		GameObject npcModel = !setHostage ? this.NpcObject[this.currentNpcIndex] : this.HostageObject[this.currentHostageIndex];
		ModelHP npcHP = null;
		// An NPC spawned during big-head mode gets only the time remaining on that mode.
		if(this.isBigHeadMode)
		{
			npcHP = npcModel.GetComponent<ModelHP>();
			if(npcHP)
			{
				npcHP.setBigHeadMode(this.bigHeadTime - this.bigHeadTimeCnt);
			}
		}
		int NpcPointIdx = this.setNpcAI(npcModel, npcData, _pointIdx);
		if(NpcPointIdx >= 0)
		{
			Animator animator = npcModel.GetComponent<Animator>();
			if(animator)
			{
				animator.enabled = true;
			}
			npcModel.SetActiveRecursively(true);
			if(setHostage)
			{
				this.currentHostageCount++;
			} 
			else
			{
				this.currentNpcCount++;
			}
		} 
		else
		{
			if(UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.LogError("generateNpc Failed! ");
			}
			npcHP = npcModel.GetComponent<ModelHP>();
			if(npcHP)
			{
				UnityEngine.Object.Destroy(npcHP.deadObject);
			}
			UnityEngine.Object.Destroy(npcModel);
			this.updateLeft(setHostage);
		}
		if(setHostage)
		{
			this.generateHostageCount--;
			this.currentHostageIndex++;
		} 
		else
		{
			this.generateNpcCount--;
			this.currentNpcIndex++;
		}
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(!setHostage ? "generateNpc generateNpcCount = " + this.generateNpcCount : "generateHostage generateHostageCount = " + this.generateHostageCount);
		return NpcPointIdx;
	}

	/// <summary>
	/// Resolves the waypoint, chooses an AI variant, adds the AI component and its partner
	/// component, then configures the AI from the NPC profile. Returns the waypoint, or a negative
	/// value when none was found, in which case no component is added.
	/// </summary>
	public override int setNpcAI(UnityEngine.GameObject model_go, UnityScript.Lang.Array npcData, int _pointIdx)
	{
		int[] npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, RuntimeServices.UnboxInt32(npcData[1])));
		int npcType = npcProfileData[1];
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("setNpcAI NpcAIType = " + npcType);
		// -3 means choose now: static mode uses the point stored by InitWaves, and dynamic mode
		// calls setNpcPoint. Any other value, such as a group leader's point, is used as given.
		int pointIdx = RuntimeServices.UnboxInt32(_pointIdx == -3 ? (!ConstInstance.dynamicMode ? npcData[2] : (object)this.setNpcPoint(RuntimeServices.UnboxInt32(npcData[1]))) : (object)_pointIdx);
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("setNpcAI pointIdx = " + pointIdx);
		if(pointIdx < 0)
		{
			return pointIdx;
		} 
		int AIIndex = 0;
		// AI types 0 and 6 take their variant from the waypoint's flags; type 6 reads the shield
		// flags. If the waypoint is missing or has no flags, the method returns before adding any
		// AI component.
		if(npcType == 0 || npcType == 6)
		{
			EnemyWayPoint wayPoint = EnemyWayPoint.Find(pointIdx);
			if(!wayPoint || wayPoint.flags_AI_Type <= 0)
			{
				return pointIdx;
			}
			UnityScript.Lang.Array AIType = EnemyWayPoint.filterAIType(npcType != 0 ? wayPoint.flags_AI_Type_Shield : wayPoint.flags_AI_Type);
			if(AIType.length != 0)
			{
				int[] AITypeSub = new int[AIType.length];
				int[] rndAI = new int[AIType.length];
				int m = 0;
				IEnumerator typeEnumerator = UnityRuntimeServices.GetEnumerator(AIType);
				while(typeEnumerator.MoveNext())
				{
					int subAIType = System.Convert.ToInt32(typeEnumerator.Current);
					if(UnityEngine.Debug.isDebugBuild)
					{
						UnityEngine.Debug.Log("subAIType =" + subAIType);
						UnityRuntimeServices.Update(typeEnumerator, subAIType);
					}
					AITypeSub[m] = subAIType;
					UnityRuntimeServices.Update(typeEnumerator, subAIType);
					rndAI[m] = m;
					m++;
				}
				rndAI = Utility.Shuffle(rndAI);
				if(UnityEngine.Debug.isDebugBuild)
				{
					UnityEngine.Debug.Log("setNpcAI NpcAI ID = " + AITypeSub[rndAI[0]]);
				}
				// A random permitted flag is turned into an index with Util.getPowerof2, and that
				// index selects a pair of component names.
				AIIndex = Util.getPowerof2(AITypeSub[rndAI[0]]);
			} 
			else
			{
				if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError("Can not get AIType on this point!");
			}
		}
		// NPC_AI_NAME[type] holds name pairs: the AI component at 2 * AIIndex and a companion
		// component at 2 * AIIndex + 1. AIIndex 1 uses entries 2 and 3.
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("setNpcAI NpcAI name = " + LevelData.NPC_AI_NAME[npcType][AIIndex * 2]);
		this.NpcAI = model_go.AddComponent(LevelData.NPC_AI_NAME[npcType][AIIndex * 2]) as AI_Base;
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("setNpcAI NpcAI = " + this.NpcAI);
		// Profile layout as used here: element 1 is the AI type, element 3 the flashable flag (1 =
		// yes), and elements 4 and 5 the flash timing values.
		this.NpcAI.isflashable = npcProfileData[3] == 1;
		this.NpcAI.flashedTimeMin = npcProfileData[4];
		this.NpcAI.flashedTimeReduction = npcProfileData[5];
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("setNpcAI isflashable = " + this.NpcAI.isflashable + ",flashedTimeMin = " + this.NpcAI.flashedTimeMin + ",flashedTimeReduction = " + this.NpcAI.flashedTimeReduction);
		}
		this.NpcAI.NpcID = RuntimeServices.UnboxInt32(npcData[1]);
		this.NpcAI.setProfile(LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, RuntimeServices.UnboxInt32(npcData[1]))));
		this.NpcAI.setAIData(AIIndex);
		this.NpcAI.setWayPoint(pointIdx);
		this.NpcAI.setDynamic((ConstInstance.dynamicMode));
		this.NpcAI.setWaveAttackHostageWeight((this.current_level_data[(int)LEVEL_DATA_COL.WAVE_ATTACK_HOSTAGE_WEIGHT]));
		model_go.AddComponent(LevelData.NPC_AI_NAME[npcType][AIIndex * 2 + 1]);
		return pointIdx;
	}

	public override void killNpc(UnityEngine.GameObject gameObject, bool updateKill, bool isGunShot)
	{
		this.killNpc(gameObject, updateKill, isGunShot, false, false, false);
	}

	public override void killNpc(UnityEngine.GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot)
	{
		this.killNpc(gameObject, updateKill, isGunShot, isHeadShot, false, false);
	}

	public override void killNpc(UnityEngine.GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed)
	{
		this.killNpc(gameObject, updateKill, isGunShot, isHeadShot, isFlashed, false);
	}

	/// <summary>
	/// A kill on the Hostage layer in Hostage mode counts against the hostage side; anything else
	/// counts against the normal side. Clearing the escape flag makes the next wave wait for the
	/// full interval.
	/// </summary>
	public override void killNpc(UnityEngine.GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL)
	{
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(gameObject.name + " be killed!");
		if(this.isHostageMode && gameObject.layer == LayerMask.NameToLayer("Hostage"))
		{
			this.currentHostageCount--;
			this.isLastHostageErase = false;
			this.updateLeft(true);
		} 
		else
		{
			this.currentNpcCount--;
			this.updateLeft(false);
			this.isLastErase = false;
		}
		if(this.isHuntingMode)
		{
			this.currentHuntingCombo++;
		}
		this.updateKill(gameObject, updateKill, isGunShot, isHeadShot, isFlashed, isMGL);
	}

	/// <summary>
	/// An escape removes the NPC like a kill but sets the escape flag, so the next wave starts
	/// without the interval. In Hunting it also ends the current combo.
	/// </summary>
	public override void eraseNpc(UnityEngine.GameObject gameObject)
	{
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(gameObject.name + " run away!!");
		if(this.isHostageMode && gameObject.layer == LayerMask.NameToLayer("Hostage"))
		{
			this.currentHostageCount--;
			this.isLastHostageErase = true;
			this.updateLeft(true);
		} 
		else
		{
			this.currentNpcCount--;
			this.updateLeft(false);
			this.isLastErase = true;
		}
		if(this.isHuntingMode)
		{
			this.bestHuntingCombo = Mathf.Max(this.bestHuntingCombo, this.currentHuntingCombo);
			this.currentHuntingCombo = 0;
		}
	}

	/// <summary>
	/// Updates kill statistics by weapon, then grants score and money from the NPC's level entry,
	/// may drop an item, and spawns floating text.
	/// </summary>
	public override void updateKill(UnityEngine.GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL)
	{
		int[] npcProfileData;
		TextMesh hitScoreText;
		TextMesh hitMoneyText;
		TextMesh headShotText;
		if(updateKill)
		{
			this.playerInfo.updateKill();
			this.updateGUI();
			// Gun kills count under the current weapon mode, and flashed kills also add to slot 2.
			// MGL kills count in slot 0, and kills by any other means in slot 2.
			if(isGunShot)
			{
				int weapon_mode = this.inputControl.getWeaponMode();
				playerInfo.weaponKills[weapon_mode] = playerInfo.weaponKills[weapon_mode] + 1;
				if(isHeadShot)
				{
					this.updateheadShot();
				}
				if(isFlashed)
				{
					playerInfo.currentFlashedKillCombo = playerInfo.currentFlashedKillCombo + 1;
					playerInfo.weaponKills[2] = playerInfo.weaponKills[2] + 1;
					if(UnityEngine.Debug.isDebugBuild)
					{
						UnityEngine.Debug.Log("currentFlashedKillCombo = " + playerInfo.currentFlashedKillCombo);
					}
				}
			} 
			else if(isMGL)
			{
				if(isFlashed)
				{
					playerInfo.currentFlashedKillCombo = playerInfo.currentFlashedKillCombo + 1;
					playerInfo.weaponKills[2] = playerInfo.weaponKills[2] + 1;
					if(UnityEngine.Debug.isDebugBuild)
					{
						UnityEngine.Debug.Log("currentFlashedKillCombo = " + playerInfo.currentFlashedKillCombo);
					}
				}
				playerInfo.weaponKills[0] = playerInfo.weaponKills[0] + 1;
			} 
			else
			{
				playerInfo.weaponKills[2] = playerInfo.weaponKills[2] + 1;
			}
		}
		this.NpcAI = gameObject.GetComponent(typeof(AI_Base)) as AI_Base;
		// The VIP's own death grants no reward and no drops.
		if(ConstInstance.gameMode == GameMode.VIP && UnityScript.Lang.UnityRuntimeServices.GetTypeOf(this.NpcAI) == typeof(AI_VIP))
		{
			return;
		}
		int[] reward = new int[]{LevelData.getNpcScore(this.current_level_data, this.NpcAI.NpcID), LevelData.getNpcMoney(this.current_level_data, this.NpcAI.NpcID)};
		npcProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(this.current_level_data, NpcAI.NpcID));
		// Profile element 0 = 3 drops a supply item, except in Hunting. Kinds 0, 4, 5 and 6 have
		// an 8 in 100 chance to drop cash, since both branches of the test give 8.
		if(npcProfileData[0] == 3 && !this.isHuntingMode)
		{
			generateItem(gameObject);
		} 
		else
		{
			bool isMoneyDropper = npcProfileData[0] == 0;
			if(!isMoneyDropper)
			{
				isMoneyDropper = npcProfileData[0] == 4;
			}
			if(!isMoneyDropper)
			{
				isMoneyDropper = npcProfileData[0] == 5;
			}
			if(!isMoneyDropper)
			{
				isMoneyDropper = npcProfileData[0] == 6;
			}
			if(isMoneyDropper)
			{
				if(UnityEngine.Random.Range(0, 100) < ((npcProfileData[0] != 6 ? 8 : 8)))
				{
					generateMoneyItem(gameObject, reward[1]);
				}
			}
		}
		// A reward with both parts non-negative adds to the kill totals; anything else, such as
		// killing a civilian with negative values, adds to the casualty totals.
		if(reward[0] >= 0 && reward[1] >= 0)
		{
			playerInfo.killScore = playerInfo.killScore + reward[0];
			playerInfo.killMoney = playerInfo.killMoney + reward[1];
		} 
		else
		{
			playerInfo.casualtyScore = playerInfo.casualtyScore + reward[0];
			playerInfo.casualtyMoney = playerInfo.casualtyMoney + reward[1];
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("generateNpc killScore = " + reward[0] + ", killMoney = " + reward[1]);
		}
		// When both parts are negative, the penalty shows as red score text and orange money text
		// at the victim; otherwise a headshot shows localised text entry 8.
		if(reward[0] < 0 && reward[1] < 0)
		{
			hitScoreText = ((TextMesh)UnityEngine.Object.Instantiate(this.gui_hitScore));
			hitScoreText.gameObject.active = true;
			hitScoreText.transform.position = gameObject.transform.position;
			hitScoreText.text = reward[0].ToString();
			hitScoreText.renderer.material.color = Color.red;
			hitMoneyText = ((TextMesh)UnityEngine.Object.Instantiate(this.gui_hitMoney));
			hitMoneyText.gameObject.active = true;
			hitMoneyText.transform.position = gameObject.transform.position;
			hitMoneyText.text = "$" + reward[1];
			hitMoneyText.renderer.material.color = new Color(1, 0.5f, 0);
		} 
		else
		{
			if(isHeadShot)
			{
				headShotText = ((TextMesh)UnityEngine.Object.Instantiate(this.gui_hitScore));
				headShotText.gameObject.active = true;
				headShotText.transform.position = gameObject.transform.position;
				headShotText.text = LevelData.Item_Text[(int)ConstInstance.buildLocal][8];
				headShotText.renderer.material.color = Color.red;
			}
		}
	}

	/// <summary>
	/// Weighted random pick among 8 item kinds using this mode's DropItemWeight row. The first
	/// three kinds are included only when checkSupplyInfo allows them.
	/// </summary>
	public override void generateItem(UnityEngine.GameObject gameObject)
	{
		bool[] supplyFlags = playerInfo.checkSupplyInfo();
		int totalWeight = 0;
		int i = 0;
		for (; i < 8; i++)
		{
			if(i < 3)
			{
				if(supplyFlags[i])
				{
					totalWeight += LevelData.DropItemWeight[((int)ConstInstance.gameMode)][i];
				}
			} 
			else
			{
				totalWeight += LevelData.DropItemWeight[((int)ConstInstance.gameMode)][i];
			}
		}
		// The table repeats each allowed index by its weight. With weights 2, 1, 1 for kinds 0 to
		// 2 and kind 1 not allowed, it begins 0, 0, 2, so kind 0 is twice as likely as kind 2.
		int[] weightIdx = new int[totalWeight];
		int l = 0;
		i = 0;
		for (; i < 8; i++)
		{
			bool isSupplyAllowed = i < 3;
			if(isSupplyAllowed)
			{
				isSupplyAllowed = supplyFlags[i];
			}
			bool isOtherItem = i > 2;
			if((isSupplyAllowed) || (isOtherItem))
			{
				int j = 0;
				for (; j < LevelData.DropItemWeight[((int)ConstInstance.gameMode)][i]; j++)
				{
					weightIdx[l] = i;
					l++;
				}
			}
		}
		int itemIdx = weightIdx[UnityEngine.Random.Range(0, totalWeight)];
		GameObject itemModel = null;
		if(itemIdx == (int)DropItem.Grenade)
		{
			itemModel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Grenade_Prefab[ConstInstance.getLevelDataEquipmentID(2)])));
		} 
		else
		{
			itemModel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Prefab[itemIdx])));
		}
		itemModel.name = "Item_" + LevelData.Drop_Item_Prefab[itemIdx];
		itemModel.transform.position = gameObject.transform.position + Vector3.up;
		ItemHandler itemHandler = null;
		Transform[] children;
		Transform child;
		// A prefab with a renderer on its root becomes the pickup itself. Otherwise the first
		// child with a rigidbody becomes the pickup and is pushed up and forward.
		if(itemModel.renderer != null)
		{
			itemHandler = itemModel.AddComponent(typeof(ItemHandler)) as ItemHandler;
			itemHandler.itemType = ((DropItem)itemIdx);
		} 
		else
		{
			children = itemModel.GetComponentsInChildren<Transform>();
			for (int k = 0; k < children.Length; ++k)
			{
				child = children[k];
				bool isBody = child.rigidbody != null;
				if(isBody)
				{
					isBody = child.gameObject != itemModel;
				}
				if(isBody)
				{
					itemHandler = child.gameObject.AddComponent(typeof(ItemHandler)) as ItemHandler;
					itemHandler.itemType = ((DropItem)itemIdx);
					child.rigidbody.AddForce(Vector3.up * 150 + Vector3.forward * 50);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Cash drop: picks among the cash kinds, indices 8 onward, by weight. The table size is the
	/// weight at slot 8, and nothing drops when that weight is 0.
	/// </summary>
	public override void generateMoneyItem(UnityEngine.GameObject gameObject, int money)
	{
		int totalWeight = LevelData.DropItemWeight[((int)ConstInstance.gameMode)][8];
		if(totalWeight == 0) return;
		int[] weightIdx = new int[totalWeight];
		int l = 0;
		int i = 0;
		for (; i < LevelData.DropItemCashKindNum; i++)
		{
			for (int j = 0; j < LevelData.DropItemWeight[((int)ConstInstance.gameMode)][8 + i]; j++)
			{
				weightIdx[l] = 8 + i;
				l++;
			}
		}
		int itemIdx = weightIdx[UnityEngine.Random.Range(0, totalWeight)];
		GameObject itemModel = null;
		if(itemIdx == (int)DropItem.Grenade)
		{
			itemModel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Grenade_Prefab[ConstInstance.getLevelDataEquipmentID(2)])));
		} 
		else
		{
			itemModel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Prefab[itemIdx])));
		}
		itemModel.name = "Item_" + LevelData.Drop_Item_Prefab[itemIdx];
		itemModel.transform.position = gameObject.transform.position + Vector3.up;
		ItemHandler itemHandler = null;
		Transform[] children;
		Transform child;
		// The pickup is the root if it has a renderer, otherwise the first child with a collider.
		// It receives the killed NPC's money value.
		if(itemModel.renderer != null)
		{
			itemHandler = itemModel.AddComponent(typeof(ItemHandler)) as ItemHandler;
		} 
		else
		{
			children = itemModel.GetComponentsInChildren<Transform>();
			for (int k = 0; k < children.Length; ++k)
			{
				child = children[k];
				bool hasCollider = child.collider != null;
				if(hasCollider)
				{
					hasCollider = child.gameObject != itemModel;
				}
				if(hasCollider)
				{
					itemHandler = child.gameObject.AddComponent(typeof(ItemHandler)) as ItemHandler;
					break;
				}
			}
		}
		itemHandler.itemType = ((DropItem)itemIdx);
		itemHandler.SetMoney(money);
	}

	public override void hitItem(DropItem _itemType, UnityEngine.GameObject gameObject, int money)
	{
		this.hitItem(_itemType, gameObject, money, false, 0, 0);
	}

	/// <summary>
	/// Applies an item. A pickup (is_use false) shows floating text, uses default durations and
	/// destroys the picked object. When is_use is true, the caller supplies the values in _value1
	/// and _value2, and no text or destruction happens.
	/// </summary>
	public override void hitItem(DropItem _itemType, UnityEngine.GameObject gameObject, int money, bool is_use, int _value1, int _value2)
	{
		if(_itemType == DropItem.Null) return;
		TextMesh scoreText = null;
		if(!is_use)
		{
			scoreText = ((TextMesh)UnityEngine.Object.Instantiate(this.gui_hitScore));
			scoreText.gameObject.active = true;
			animated3DText = scoreText.GetComponent(typeof(Animated3DText)) as Animated3DText;
			animated3DText.targetTransform = gameObject.transform;
			animated3DText.posShift = new Vector3(0, 0.5f, 0);
		}
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(" hitItem : " + _itemType);
		switch(_itemType)
		{
			case DropItem.Medic :
			{
				// A picked-up medkit heals 40 percent of MAX_HP, e.g. +40 when MAX_HP is 100; the
				// is_use path heals _value1 instead.
				if(!is_use)
				{
					scoreText.text = "+" + Mathf.RoundToInt(PlayerInfo.MAX_HP * 40 / 100) + LevelData.Item_Text[(int)ConstInstance.buildLocal][(int)DropItem.Medic];
					scoreText.renderer.material.color = Color.red;
					this.playerInfo.updateHP(PlayerInfo.MAX_HP * 40 / 100);
				} 
				else
				{
					this.playerInfo.updateHP(_value1);
				}
				this.gui_playerHP.text = System.String.Format("{0:000}", this.playerInfo.hp);
				if(this.medicParticle)
				{
					this.medicParticle.SetActive(true);
					if(this.medicParticle.animation)
					{
						this.medicParticle.animation.Play();
					}
				}
				break;
			}
			case DropItem.Ammo :
			{
				if(!is_use)
				{
					scoreText.text = LevelData.Item_Text[(int)ConstInstance.buildLocal][(int)DropItem.Ammo];
					scoreText.renderer.material.color = new Color(1, 0.5f, 0);
				}
				playerInfo.addSupplyBullet(0);
				playerInfo.addSupplyBullet(1);
				this.inputControl.updateBulletText(0);
				break;
			}
			case DropItem.Grenade :
			{
				if(!is_use)
				{
					scoreText.text = "+" + LevelData.ItemFullData[2][ConstInstance.getLevelDataEquipmentID(2)][LevelData.ITEM_SUBITEM_SUPPLY] + LevelData.Item_Text[(int)ConstInstance.buildLocal][(int)DropItem.Grenade];
					scoreText.renderer.material.color = new Color(1, 0.5f, 0);
				}
				playerInfo.addSupplyBullet(2);
				this.inputControl.updateBulletText(2);
				break;
			}
			case DropItem.Scope :
			{
				if(!is_use)
				{
					scoreText.text = LevelData.Item_Text[(int)ConstInstance.buildLocal][(int)DropItem.Scope];
					scoreText.renderer.material.color = Color.blue;
					this.bigHeadTime = LevelData.BIG_HEAD_TIME;
				} 
				else
				{
					this.bigHeadTime = _value1;
				}
				// Big-head mode is applied to every known enemy: the current slots, the previous
				// wave's slots and the VIP. Inactive hostages are briefly activated so
				// setBigHeadMode can run, then restored.
				this.isBigHeadMode = true;
				this.bigHeadTimeCnt = 0;
				int key = 0;
				ModelHP hp = null;
				bool wasActive = false;
				if(this.isHostageMode)
				{
					key = 0;
					for (; key < this.HostageObject.Length; key++)
					{
						if(this.HostageObject[key])
						{
							wasActive = this.HostageObject[key].active;
							this.HostageObject[key].SetActive(true);
							hp = this.HostageObject[key].GetComponent<ModelHP>();
							if(hp)
							{
								hp.setBigHeadMode(this.bigHeadTime);
							}
							if(!wasActive)
							{
								this.HostageObject[key].SetActive(wasActive);
							}
						}
					}
				}
				key = 0;
				for (; key < this.NpcObject.Length; key++)
				{
					if(this.NpcObject[key])
					{
						wasActive = this.NpcObject[key].active;
						hp = this.NpcObject[key].GetComponent<ModelHP>();
						if(hp)
						{
							hp.setBigHeadMode(this.bigHeadTime);
						}
						if(!wasActive)
						{
							this.NpcObject[key].SetActive(wasActive);
						}
					}
				}
				key = 0;
				for (; key < this.saveUpWaveEnemyGameObject.Length; key++)
				{
					if(this.saveUpWaveEnemyGameObject[key])
					{
						wasActive = this.saveUpWaveEnemyGameObject[key].active;
						hp = this.saveUpWaveEnemyGameObject[key].GetComponent<ModelHP>();
						if(hp)
						{
							hp.setBigHeadMode(this.bigHeadTime);
						}
						if(!wasActive)
						{
							this.saveUpWaveEnemyGameObject[key].SetActive(wasActive);
						}
					}
				}
				if(this.ai_VIP)
				{
					hp = this.ai_VIP.gameObject.GetComponent<ModelHP>();
					if(hp)
					{
						hp.setBigHeadMode(this.bigHeadTime);
					}
				}
				break;
			}
			case DropItem.SlowMotion :
			{
				if(!is_use)
				{
					scoreText.text = LevelData.Item_Text[(int)ConstInstance.buildLocal][(int)DropItem.SlowMotion];
					scoreText.renderer.material.color = Color.blue;
					this.slowMotionTimeMode = LevelData.SLOW_MOTION_TIME;
				} 
				else
				{
					this.slowMotionTimeMode = _value1;
				}
				this.isSlowMotionMode = true;
				this.slowMotionTimeModeCnt = 0;
				// Slow motion takes effect immediately through timeScale; Update restores 1 when
				// the unscaled counter expires.
				Time.timeScale = LevelData.SLOW_MOTION_NUMBER;
				break;
			}
			case DropItem.Helmet :
			{
				if(!is_use)
				{
					scoreText.text = LevelData.Item_Text[(int)ConstInstance.buildLocal][(int)DropItem.Helmet];
					scoreText.renderer.material.color = Color.blue;
					this.godModeTime = LevelData.I_AM_GOD_TIME;
				} 
				else
				{
					this.godModeTime = _value1;
				}
				this.isGodMode = true;
				this.godModeTimeCnt = 0;
				break;
			}
			case DropItem.WalkieTalkie :
			{
				if(!is_use)
				{
					scoreText.text = LevelData.Item_Text[(int)ConstInstance.buildLocal][(int)DropItem.WalkieTalkie];
					scoreText.renderer.material.color = Color.blue;
				}
				GameObject bomb = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(LevelData.BigBomb_Prefab)));
				// The bomb is dropped from above this object, 1.5 units further along -x while the
				// scene is moving, and drifts sideways at 3 units per second. The is_use path also
				// sets its damage.
				bool isSceneMoving = movegameobjects[0].moveDistance > 0;
				bomb.transform.position = this.transform.position + new Vector3(-4.7f + (!isSceneMoving ? 0 : -1.5f), 10, -15);
				bomb.rigidbody.velocity = new Vector3(3, 0, 0);
				if(is_use)
				{
					Grenade_Remover script_bomb_remove = bomb.GetComponent<Grenade_Remover>();
					if(script_bomb_remove)
					{
						script_bomb_remove.SetbombDamage(_value1);
						script_bomb_remove.SetbombEnemyDamage(_value1);
					}
				}
				break;
			}
			case DropItem.Beverages :
			{
				if(!is_use)
				{
					scoreText.text = LevelData.Item_Text[(int)ConstInstance.buildLocal][(int)DropItem.Beverages];
					scoreText.renderer.material.color = Color.blue;
					this.powerUpModeTime = LevelData.ENERGY_TIME;
					this.powerUpModeNum = LevelData.POWER_UP_NUMBER;
				} 
				else
				{
					this.powerUpModeTime = _value1;
					// _value2 is a percentage: 150 becomes a multiplier of 1.5.
					this.powerUpModeNum = _value2 * 0.01f;
				}
				this.isPowerUpMode = true;
				if(this.powerUpParticle)
				{
					this.powerUpParticle.SetActive(true);
				}
				this.powerUpModeTimeCnt = 0;
				break;
			}
			case DropItem.Cash :
			{
				if(!is_use)
				{
					// Cash pays double its carried value: money 25 shows 50 and adds 50 to
					// killMoney.
					scoreText.text = (money * 2).ToString();
					scoreText.renderer.material.color = new Color(1, 0.5f, 0);
					MeshFilter cashIcon = ((MeshFilter)UnityEngine.Object.Instantiate(this.gui_hitTexture_icon));
					cashIcon.gameObject.active = true;
					Animated3DText cashIconText = cashIcon.GetComponent(typeof(Animated3DText)) as Animated3DText;
					cashIconText.targetTransform = gameObject.transform;
					cashIconText.posShift.y = 0.315f;
					cashIconText.aniOffset.y = 0.75f;
				}
				this.playerInfo.killMoney = this.playerInfo.killMoney + money * 2;
				break;
			}
		}
		// Only pickups count toward hitItemCount. The destroy targets the parent when there is
		// one, because the handler may sit on a child of the dropped prefab.
		if(!is_use)
		{
			this.playerInfo.hitItemCount = this.playerInfo.hitItemCount + 1;
			if(gameObject.transform.parent != null)
			{
				UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject, 0.1f);
			} 
			else
			{
				UnityEngine.Object.Destroy(gameObject, 0.1f);
			}
		}
	}

	public override void updateHostageSave()
	{
		this.hostageSaveCount++;
		this.updateGUI();
	}

	/// <summary>
	/// A hostage death counts toward the Hostage failure cap and also as a casualty.
	/// </summary>
	public override void updateHostageKill()
	{
		this.hostageKillCount++;
		this.playerInfo.casualtyCount = this.playerInfo.casualtyCount + 1;
		this.updateGUI();
	}

	public override void updateCivilianKill()
	{
		this.playerInfo.casualtyCount = this.playerInfo.casualtyCount + 1;
	}

	/// <summary>
	/// Removes one NPC from the left and total counters and refreshes the labels. Every known mode
	/// then refreshes the mode GUI the same way.
	/// </summary>
	public override void updateLeft(bool setHostage)
	{
		if(setHostage)
		{
			this.LeftHostageCount--;
		} 
		else
		{
			this.LeftNpcCount--;
		}
		if(this.gui_leftCount)
		{
			this.gui_leftCount.text = "En:" + this.LeftNpcCount;
		}
		this.generateTotalNpcCount--;
		if(this.gui_totalEnemy)
		{
			this.gui_totalEnemy.text = System.String.Format("{0:000}", this.generateTotalNpcCount);
		}
		switch(ConstInstance.gameMode)
		{
			case GameMode.Campaign:
			{
				this.updateGUI();
				return;
			}
			case GameMode.Survival:
			{
				this.updateGUI();
				return;
			}
			case GameMode.Hostage:
			{
				this.updateGUI();
				return;
			}
			case GameMode.VIP:
			{
				this.updateGUI();
				return;
			}
			case GameMode.Boss:
			{
				this.updateGUI();
				return;
			}
			case GameMode.Hunting:
			{
				this.updateGUI();
				return;
			}
			case GameMode.Assault:
			{
				this.updateGUI();
				return;
			}
		}
	}

	/// <summary>
	/// Writes the mode's figures. Timers show m:ss, e.g. 125.7 s becomes 125 and then 2:05. Hostage
	/// shows kills/cap and saves/target, e.g. 04/10. Assault formats the float with 000, so 42.6
	/// shows as 043.
	/// </summary>
	public override void updateGUI()
	{
		switch(ConstInstance.gameMode)
		{
			case GameMode.Campaign:
			{
				this.gui_gameModeText1[(int)ConstInstance.gameMode].text = System.String.Format("{0:000}", this.generateTotalNpcCount);
				break;
			}
			case GameMode.Survival:
			{
				int timeLeftInt = ((int)this.timeLeft);
				this.gui_gameModeText1[(int)ConstInstance.gameMode].text = System.String.Format("{0:0}", (timeLeftInt / 60)) + ":" + System.String.Format("{0:00}", (timeLeftInt % 60));
				break;
			}
			case GameMode.Hostage:
			{
				this.gui_gameModeText1[(int)ConstInstance.gameMode].text = System.String.Format("{0:0}/" + this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE2], this.hostageKillCount);
				this.gui_gameModeText2[(int)ConstInstance.gameMode].text = System.String.Format("{0:00}", this.hostageSaveCount) + "/" + System.String.Format("{0:00}", this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE1]);
				break;
			}
			case GameMode.VIP:
			{
				if(this.ai_VIP)
				{
					this.gui_gameModeText1[(int)ConstInstance.gameMode].text = System.String.Format("{0:000}", Mathf.Max(0, ai_VIP.getLeftDistance()));
				}
				this.gui_gameModeText2[(int)ConstInstance.gameMode].text = System.String.Format("{0:000}", this.ai_VIP.getHP());
				break;
			}
			case GameMode.Boss:
			{
				this.gui_gameModeText1[(int)ConstInstance.gameMode].text = System.String.Format("{0:000}", this.generateTotalNpcCount);
				break;
			}
			case GameMode.Hunting:
			{
				int timeLeftInt = ((int)this.timeLeft);
				this.gui_gameModeText1[(int)ConstInstance.gameMode].text = System.String.Format("{0:0}", (timeLeftInt / 60)) + ":" + System.String.Format("{0:00}", (timeLeftInt % 60));
				this.gui_gameModeText2[(int)ConstInstance.gameMode].text = System.String.Format("{0:00}", this.huntingMeat) + "/" + System.String.Format("{0:00}", this.current_level_data[(int)LEVEL_DATA_COL.LEVEL_PASS_VALUE2]);
				break;
			}
			case GameMode.Assault:
			{
				this.gui_gameModeText1[(int)ConstInstance.gameMode].text = System.String.Format("{0:000}", this.timeLeft);
				break;
			}
		}
	}

	/// <summary>
	/// Damage is ignored after game over. God mode or undead mode only plays the helmet animation.
	/// Otherwise, when playerInfo.applyDamage returns false, the level fails and the death slow
	/// motion (0.3 speed) begins.
	/// </summary>
	public override void applyDamage(float damage)
	{
		if(this.isGameOver) return;
		if(this.isGodMode || ConstInstance.unDeadMode)
		{
			this.playerScript.aniPlayHelmet();
		} 
		else
		{
			if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("GameControl applyDamage() = " + damage);
			if(!this.playerInfo.applyDamage(damage))
			{
				this.gameResult = GameControl.GAME_RESULT.LEVEL_FAIL;
				this.setGameOver(true);
			}
			this.gui_playerHP.text = System.String.Format("{0:000}", this.playerInfo.hp);
			this.playerScript.aniPlayHurt();
		}
	}

	/// <summary>
	/// Counts a shot and refreshes the shot and hit-rate labels.
	/// </summary>
	public override void updateShot()
	{
		this.playerInfo.updateShot();
		if(this.gui_totalShot)
		{
			this.gui_totalShot.text = "TS:" + playerInfo.totalShotCount;
		}
		if(this.gui_hitRate)
		{
			// Whole percentage, rounded: 2 hits of 3 shots gives 67.
			this.gui_hitRate.text = "HR:" + (this.playerInfo.totalShotCount <= 0 ? "0" : (object)Mathf.RoundToInt(playerInfo.hitCount * 100f / playerInfo.totalShotCount)) + "%";
		}
	}

	/// <summary>
	/// Counts a hit or miss and refreshes the labels. The hit-rate label also lists the big-head,
	/// slow-motion, god and power-up flags as 0 or 1.
	/// </summary>
	public override void updateHit(bool isHit)
	{
		this.playerInfo.updateHit(isHit);
		if(isHit)
		{
			if(this.gui_totalHit)
			{
				this.gui_totalHit.text = "TH:" + playerInfo.hitCount;
			}
			if(this.gui_hitRate)
			{
				this.gui_hitRate.text = "HR:" + (this.playerInfo.totalShotCount <= 0 ? "0" : (object)Mathf.RoundToInt(playerInfo.hitCount * 100f / playerInfo.totalShotCount)) + "%";
			}
		}
		if(this.gui_hitRate)
		{
			this.gui_hitRate.text = this.gui_hitRate.text + "\r\nBH:" + (!this.isBigHeadMode ? "0" : "1") + ",SM:" + (!this.isSlowMotionMode ? "0" : "1") + ",G:" + (!this.isGodMode ? "0" : "1") + ",P:" + (!this.isPowerUpMode ? "0" : "1");
		}
	}

	public override void updateheadShot()
	{
		this.playerInfo.updateheadShot();
		if(this.gui_headShot)
		{
			this.gui_headShot.text = "HS:" + playerInfo.headShotCount;
		}
	}

	public override void applyStageHitPoint()
	{
		if(this.stageHitPointScript)
		{
			this.stageHitPointScript.createHitPointParticle();
		}
	}

	public override void setGameOver(bool isDead)
	{
		this.setGameOver(isDead, true);
	}

	/// <summary>
	/// Starts the end sequence: it stops the scene movers, sets timeScale to 0.3 on death and 0.5
	/// otherwise, and enters SLOWMOTION so that Update calls doGameOver every frame. On death, the
	/// power-up and god counters are moved to their limits.
	/// </summary>
	public override void setGameOver(bool isDead, bool _isSlowMotion)
	{
		this.isGameOver = true;
		this.isSlowMotionMode = false;
		this.isSlowMotion = _isSlowMotion;
		if(this.isSlowMotion)
		{
			Time.timeScale = isDead ? 0.3f : 0.5f;
		}
		this.slowMotionTimeCnt = 0;
		for (int i = 0; i < this.movegameobjects.Length; i++)
		{
			this.movegameobjects[i].enabled = false;
		}
		if(isDead)
		{
			if(this.isPowerUpMode)
			{
				this.powerUpModeTimeCnt = this.powerUpModeTime;
			}
			if(this.isGodMode)
			{
				this.godModeTimeCnt = this.godModeTime;
			}
			this.playerScript.aniPlayDead();
		}
		this.gameStatus = GameControl.GAME_STATUS_SLOWMOTION;
	}

	/// <summary>
	/// The first call from RUN starts the slow motion through setGameOver(false). Later calls add
	/// unscaled time; after 2 real seconds the game returns to normal speed, enters GAMEOVER,
	/// stamps the real time and shows the result banner.
	/// </summary>
	public override void doGameOver()
	{
		if(!this.isSlowMotion)
		{
			this.setGameOver(false);
		} 
		else
		{
			this.slowMotionTimeCnt += Time.deltaTime / Time.timeScale;
			if(this.slowMotionTimeCnt >= this.slowMotionTime)
			{
				this.isSlowMotion = false;
				Time.timeScale = 1f;
				this.gameStatus = GameControl.GAME_STATUS_GAMEOVER;
				this.gameOverTimePass = Time.realtimeSinceStartup;
				this.DestroyShowStageLevelObject();
				this.AddShowStageLevelObject(2 + ((int)this.gameResult));
			}
		}
	}

	/// <summary>
	/// Pausing freezes input, every AI_Base and time, and runs a garbage collection while nothing
	/// moves. Resuming restarts them and calls preAllocation. Either way timeScale ends at 0 or 1,
	/// so resuming also ends any slow motion.
	/// </summary>
	public override void setPause(bool pause)
	{
		base.setPause(pause);
		if(pause)
		{
			this.Pause();
			if(this.inputControl)
			{
				this.inputControl.Pause();
			}
			System.GC.Collect();
		} 
		else
		{
			this.Resume();
			if(this.myShowStageLevelObject == null)
			{
				this.inputControl.Resume();
			}
			if(this.inputControl)
			{
				this.inputControl.Resume();
			}
			this.preAllocation();
		}
		object aiObjects = UnityEngine.Object.FindObjectsOfType(typeof(AI_Base));
		if(!(aiObjects is AI_Base[]))
		{
			aiObjects = RuntimeServices.Coerce(aiObjects, typeof(AI_Base[]));
		}
		AI_Base[] aiList = (AI_Base[])aiObjects;
		for (int i = 0; i < aiList.Length; i++)
		{
			if(aiList[i])
			{
				if(pause)
				{
					aiList[i].Pause();
				} 
				else
				{
					aiList[i].Resume();
				}
			}
		}
		Time.timeScale = (pause ? 0f : 1f);
	}

	public override void resetEffect()
	{
		AudioAmountManager.Clear();
	}

	/// <summary>
	/// Clears the EnemyWayPoint registry and resets the base before the scene is torn down.
	/// </summary>
	public override void OnDestroy()
	{
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log(this.name + "-> OnDestroy");
		EnemyWayPoint.clear();
		this.reset();
	}

	public override float GetNpcToPlayerOffset()
	{
		return NpcToPlayerOffset;
	}

	/// <summary>
	/// Add appends without checking for duplicates. Remove scans the list and removes the entries
	/// equal to the given hostage.
	/// </summary>
	public override void updateHostage(bool add, AI_HOSTAGE_BASE Hostage)
	{
		if(add)
		{
			this.hostage_objects.Add(Hostage);
		} 
		else
		{
			if(!add)
			{
				if(this.hostage_objects.length > 0)
				{
					for (int i = 0; i < this.hostage_objects.length; i++)
					{
						if(RuntimeServices.EqualityOperator(this.hostage_objects[i], Hostage))
						{
							this.hostage_objects.RemoveAt(i);
						}
					}
				}
			}
		}
		if(UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogWarning("updateHostage " + (!add ? "remove" : "add") + " ,hostage_objects : " + this.hostage_objects);
			UnityEngine.Debug.LogWarning("updateHostage hostage_objects.length=" + this.hostage_objects.length);
		}
	}

	/// <summary>
	/// Marks the chosen hostage as under attack before returning it. Returns null when the entry
	/// tests false.
	/// </summary>
	public override AI_HOSTAGE_BASE getHostage(int index)
	{
		AI_HOSTAGE_BASE hostage;
		if(RuntimeServices.ToBool(this.hostage_objects[index]))
		{
			(this.hostage_objects[index] as AI_HOSTAGE_BASE).setTargetStatus(AI_HOSTAGE_BASE.TARGET_ATTACK);
			hostage = this.hostage_objects[index] as AI_HOSTAGE_BASE;
		} 
		else
		{
			hostage = null;
		}
		return hostage;
	}

	/// <summary>
	/// Returns a random hostage index for an enemy to target. Hostages that are TARGET_AVAILABLE
	/// are preferred, then ones already under attack. Returns -1 when the list is empty or no
	/// hostage is in either state.
	/// </summary>
	public override int hasAttackableHostage()
	{
		if(this.hostage_objects.length > 0)
		{
			int[] rndIndex = new int[this.hostage_objects.length];
			int i = 0;
			for (; i < this.hostage_objects.length; i++)
			{
				rndIndex[i] = i;
			}
			if(this.hostage_objects.length > 1)
			{
				rndIndex = Utility.Shuffle(rndIndex);
			}
			i = 0;
			for (; i < this.hostage_objects.length; i++)
			{
				if((this.hostage_objects[rndIndex[i]] as AI_HOSTAGE_BASE).getTargetStatus() == AI_HOSTAGE_BASE.TARGET_AVAILABLE)
				{
					return rndIndex[i];
				}
			}
			i = 0;
			for (; i < this.hostage_objects.length; i++)
			{
				if((this.hostage_objects[rndIndex[i]] as AI_HOSTAGE_BASE).getTargetStatus() == AI_HOSTAGE_BASE.TARGET_ATTACK)
				{
					return rndIndex[i];
				}
			}
			return -1;
		} 
		else
		{
			return -1;
		}
	}

	public override bool isHostageAttackable(UnityEngine.GameObject hostageGO)
	{
		if(this.hostage_objects.length > 0)
		{
			AI_HOSTAGE_BASE script_hostage = hostageGO.GetComponent(typeof(AI_HOSTAGE_BASE)) as AI_HOSTAGE_BASE;
			for (int i = 0; i < this.hostage_objects.length; i++)
			{
				if((this.hostage_objects[i] as AI_HOSTAGE_BASE) == script_hostage)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Starts play: scene movers run, every model in NpcModel is set inactive, the player walks in
	/// dynamic mode, and the state becomes RUN. Nothing has spawned yet at this point, because
	/// spawning runs only in RUN.
	/// </summary>
	public override void doGameStart()
	{
		for (int i = 0; i < this.movegameobjects.Length; i++)
		{
			this.movegameobjects[i].enabled = true;
		}
		IEnumerator modelKeys = UnityRuntimeServices.GetEnumerator(this.NpcModel.Keys);
		while(modelKeys.MoveNext())
		{
			int key = System.Convert.ToInt32(modelKeys.Current);
			IEnumerator modelEnumerator = UnityRuntimeServices.GetEnumerator(this.NpcModel[key]);
			UnityRuntimeServices.Update(modelKeys, key);
			while(modelEnumerator.MoveNext())
			{
				object modelObject = modelEnumerator.Current;
				if(!(modelObject is UnityEngine.GameObject))
				{
					modelObject = RuntimeServices.Coerce(modelObject, typeof(UnityEngine.GameObject));
				}
				GameObject model = (GameObject)modelObject;
				model.SetActiveRecursively(false);
				UnityRuntimeServices.Update(modelEnumerator, model);
			}
		}
		if((ConstInstance.dynamicMode))
		{
			this.setPlayerWalk();
		}
		this.gameStatus = GameControl.GAME_STATUS_RUN;
	}

	/// <summary>
	/// Stops VIP play: movers halt, every enemy runs away, the player stops, and PAUSE freezes wave
	/// and timer logic.
	/// </summary>
	public override void doVIP_GameStop()
	{
		for (int i = 0; i < this.movegameobjects.Length; i++)
		{
			this.movegameobjects[i].enabled = false;
		}
		object enemyObjects = UnityEngine.Object.FindObjectsOfType(typeof(AI_ENEMY_BASE));
		if(!(enemyObjects is AI_ENEMY_BASE[]))
		{
			enemyObjects = RuntimeServices.Coerce(enemyObjects, typeof(AI_ENEMY_BASE[]));
		}
		AI_ENEMY_BASE[] enemies = (AI_ENEMY_BASE[])enemyObjects;
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].do_RUNAWAY();
		}
		setPlayerStop();
		this.gameStatus = GameControl.GAME_STATUS_PAUSE;
	}

	/// <summary>
	/// A VIP death returns the state to RUN, where the HP check in Update calls doGameOver.
	/// Reaching the goal calls doGameOver directly with LEVEL_CLEAR.
	/// </summary>
	public override void doVIP_GameOver(bool isDead)
	{
		if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning(" doVIP_GameOver ");
		this.gameResult = isDead ? GameControl.GAME_RESULT.LEVEL_FAIL : GameControl.GAME_RESULT.LEVEL_CLEAR;
		if(isDead)
		{
			this.gameStatus = GameControl.GAME_STATUS_RUN;
		} 
		else
		{
			this.doGameOver();
		}
	}

	/// <summary>
	/// Adds the hunted NPC type's score to the meat total that decides Hunting.
	/// </summary>
	public override void updateMeat(int npcIdx)
	{
		this.huntingMeat += LevelData.getNpcScore(this.current_level_data, npcIdx);
	}

	public override int getTotalNPCCount()
	{
		return this.generateTotalNpcCount;
	}

	public override int getGameStatus()
	{
		return gameStatus;
	}

	public override int[] getLevelData()
	{
		return this.current_level_data;
	}

	public override bool getPowerUpMode()
	{
		return this.isPowerUpMode;
	}

	public override float getPowerUpModeNumber()
	{
		return this.powerUpModeNum;
	}

	public override bool getAmmoUnlimitedMode()
	{
		return this.isAmmoUnlimitedMode;
	}

	/// <summary>
	/// After the base builds the player model, it adds hit points plus power-up and medic particles
	/// as inactive children. Returns false when the base fails; training models get nothing extra.
	/// </summary>
	public override bool createPlayerModel(bool isTraining, string model_name, int model_idx, int texture_idx, int[] equip_idx, int[] store_item_idx)
	{
		if(!base.createPlayerModel(isTraining, model_name, model_idx, texture_idx, equip_idx, store_item_idx))
		{
			return false;
		}
		if(!isTraining)
		{
			this.addHitPointDummy(this.playerModel, model_name);
			GameObject powerUpBattery = UnityEngine.Object.Instantiate(this.inputControl.weaponMgrScript.getParticleGO(EFFECTKIND.PowerUp)) as GameObject;
			Transform tfBattery = powerUpBattery.transform;
			tfBattery.parent = this.playerModel.transform;
			tfBattery.localPosition = Vector3.zero;
			tfBattery.localRotation = Quaternion.identity;
			this.powerUpParticle = powerUpBattery;
			this.powerUpParticle.SetActive(false);
			GameObject powerUpMedic = UnityEngine.Object.Instantiate(this.inputControl.weaponMgrScript.getParticleGO(EFFECTKIND.Medic)) as GameObject;
			Transform tfMedic = powerUpMedic.transform;
			tfMedic.parent = this.playerModel.transform;
			tfMedic.localPosition = Vector3.zero;
			tfMedic.localRotation = Quaternion.identity;
			this.medicParticle = powerUpMedic;
			this.medicParticle.SetActive(false);
		}
		return true;
	}

	/// <summary>
	/// Hit points come from ModelHit and are converted to Transform arrays. The hit particle and
	/// effect kind are chosen by the object's tag.
	/// </summary>
	public override void addHitPointDummy(UnityEngine.GameObject _go, string model_name)
	{
		ModelHP _hp = _go.GetComponent<ModelHP>();
		_hp.hitPointTF = ((Transform[])ModelHit.addHitPoint(_go, model_name).ToBuiltin(typeof(Transform)));
		string particleTag = _go.tag.ToString();
		_hp.hitParticle = this.inputControl.weaponMgrScript.getParticleGO(particleTag);
		_hp.hitEffectKind = this.inputControl.weaponMgrScript.getParticleEffectKind(particleTag);
		_hp.helmetPointTF = ((Transform[])ModelHit.addHelmetPoint(_go, model_name).ToBuiltin(typeof(Transform)));
		_hp.helmetParticle = this.inputControl.weaponMgrScript.getParticleGO(EFFECTKIND.Helmet);
	}

	/// <summary>
	/// In dynamic mode, the stage hit-point object moves under this object's parent, and all its
	/// points use the effect of point 0 unless that effect is EFFECTKIND.Max. In static mode it
	/// receives the full particle list.
	/// </summary>
	public override void setStageHitPoint(bool y_n)
	{
		this.stageHitPointScript = UnityEngine.Object.FindObjectOfType(typeof(StageHitPoint)) as StageHitPoint;
		if(this.stageHitPointScript != null)
		{
			if(y_n)
			{
				GameObject hitPoint = this.stageHitPointScript.gameObject;
				hitPoint.transform.parent = this.transform.parent;
				hitPoint.transform.localPosition = Vector3.zero;
				hitPoint.transform.localRotation = Quaternion.identity;
				EFFECTKIND effectKind = this.stageHitPointScript.getHitPointEffectKind(0);
				if(effectKind != EFFECTKIND.Max)
				{
					this.stageHitPointScript.setAllHitPointEffectKind(this.inputControl.weaponMgrScript.getParticleGO(effectKind));
				}
			} 
			else
			{
				this.stageHitPointScript.setHitPointParticleObjs(this.inputControl.weaponMgrScript.getParticleGOs());
			}
		}
	}

	public override void setPlayerWalk()
	{
		this.playerScript.setMoveState(true);
	}

	public override void setPlayerStop()
	{
		this.playerScript.setMoveState(false);
	}

	public override void ShowStageLevelObject()
	{
		this.AddShowStageLevelObject(0);
	}

	public override void DestroyShowStageLevelObject()
	{
		if(myShowStageLevelObject != null)
		{
			UnityEngine.Object.Destroy(myShowStageLevelObject);
		}
	}

	/// <summary>
	/// Replaces any current banner with banner idx at the dummy and pauses aiming. The intro (0)
	/// and banner 1 show only their root at first. The intro shows the sub-level as 1-based, so
	/// index 0 displays as 1.
	/// </summary>
	public override void AddShowStageLevelObject(int idx)
	{
		if(idx >= this.showStageLevelObject.Length)
		{
			if(UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError(" *GameControl - AddShowStageLevelObject - idx(" + idx + ") >= showStageLevelObject.Length(" + this.showStageLevelObject.Length + ")");
		} 
		else
		{
			if(showStageLevelObject[idx] != null)
			{
				if(myShowStageLevelObject != null)
				{
					UnityEngine.Object.Destroy(myShowStageLevelObject);
				}
				this.myShowStageLevelObject = UnityEngine.Object.Instantiate(this.showStageLevelObject[idx], this.showStageLevelDummy.position, this.showStageLevelDummy.rotation) as GameObject;
				if(idx <= 1)
				{
					this.myShowStageLevelObject.SetActiveRecursively(false);
					this.myShowStageLevelObject.active = true;
					if(idx == 0)
					{
						ShowStageEvent _showStageEvent = this.myShowStageLevelObject.GetComponent(typeof(ShowStageEvent)) as ShowStageEvent;
						if(_showStageEvent != null)
						{
							_showStageEvent.SetLevel(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex + 1);
						}
					}
				}
				this.inputControl.PauseAim();
				this.isShowStageWord = true;
			} 
			else
			{
				if(UnityEngine.Debug.isDebugBuild)
				{
					UnityEngine.Debug.LogError(" *GameControl - Start - showStageLevelObject is Empty !");
				}
			}
		}
	}

	/// <summary>
	/// Kills at most one NPC per call with a large headshot at its head position. It looks in the
	/// current wave's slots first, then among the previous wave's saved objects.
	/// </summary>
	public override void testEnemyDead()
	{
		ModelBodyAnimator bodyAnimator = null;
		ModelHP hp = null;
		int i = 0;
		bool isKilled = false;
		i = 0;
		for (; i < this.NpcObject.Length; i++)
		{
			if(this.NpcObject[i] && this.NpcObject[i].active)
			{
				hp = this.NpcObject[i].GetComponent<ModelHP>();
				bodyAnimator = this.NpcObject[i].GetComponent("ModelBodyAnimator") as ModelBodyAnimator;
				if(hp && bodyAnimator && bodyAnimator.headObj)
				{
					if(hp.hp > 0)
					{
						hp.applyDamage(10000, true, HurtKind.Gun, 100, 0.5f, bodyAnimator.headObj.transform.position, true);
						isKilled = true;
						break;
					}
				}
			}
		}
		if(isKilled) return;
		i = 0;
		for (; i < this.saveUpWaveEnemyGameObject.Length; i++)
		{
			if(this.saveUpWaveEnemyGameObject[i] && this.saveUpWaveEnemyGameObject[i].active)
			{
				hp = this.saveUpWaveEnemyGameObject[i].GetComponent<ModelHP>();
				bodyAnimator = this.saveUpWaveEnemyGameObject[i].GetComponent("ModelBodyAnimator") as ModelBodyAnimator;
				if(hp && bodyAnimator && bodyAnimator.headObj)
				{
					if(hp.hp > 0)
					{
						hp.applyDamage(10000, true, HurtKind.Gun, 100, 0.5f, bodyAnimator.headObj.transform.position, true);
						isKilled = true;
						break;
					}
				}
			}
		}
	}
}
