/*
 * Turns touch, on-screen button, editor mouse and an optional key/stick object (xplayInput) into
 * aiming and weapon actions for a shooter. It also runs the weapon rules behind those actions:
 * ammo, reloads, fire rate, weapon switching, grenades, a timed skill and a sniper zoom. Start
 * loads per-slot weapon stats from LevelData into parallel arrays indexed by slot (0 and 1 are
 * guns, 2 is the thrown grenade), then setControlMode and setWeaponMode configure the joystick
 * area and the active weapon. Each Update consumes button flags set by setButtonPress, moves the
 * aim through setAimPosition, and sends firing through doAttack to one of two FireOneShot
 * overloads that raycast into the scene. Reloads, weapon changes and the grenade return run as
 * coroutines that share the isReloading, reloadInterrupt and isThrowGrenade flags. weaponMode
 * holds a button index, and subtracting WEAPON_BUTTON_A from it gives the slot used for every
 * per-weapon array.
 */
using UnityEngine;
using System;
using System.Collections;
using Paladin;
using Paladin.Util;


/// <summary>
/// A MonoBehaviour whose virtual members can be overridden. It expects its inspector references
/// (buttons, labels, sprites, cameras, helper scripts) to be assigned before Awake, since most
/// methods dereference them without null checks.
/// </summary>
[Serializable]
public class InputControl : MonoBehaviour
{
	/// <summary>
	/// Sprite that marks the touch joystick area. In Touch mode setControlMode positions and scales
	/// it to match guiJoystick_pixelInset, and Update blinks or hides it by toggling enabled.
	/// </summary>
	public UISprite guiJoystick;
	/// <summary>
	/// Indexed by the constants below. setButtonPress maps a pressed button's GameObject name to
	/// the same index through weaponButtonName, so both arrays must keep this order.
	/// </summary>
	public UIButton[] weaponButton = new UIButton[8];
	/// <summary>
	/// WEAPON_BUTTON_A, B and C double as weaponMode values. Subtracting WEAPON_BUTTON_A turns them
	/// into slots 0, 1 and 2 of the per-weapon arrays. WEAPON_GRENADE is the launcher mounted on
	/// the current gun, counted by grenadeMagazineCount, while WEAPON_BUTTON_C is the separate
	/// thrown grenade.
	/// </summary>
	public static int	WEAPON_FIRE			= 0;
	public static int	WEAPON_RELOAD		= 1;
	public static int	WEAPON_BUTTON_A		= 2;
	public static int	WEAPON_BUTTON_B		= 3;
	public static int	WEAPON_BUTTON_C		= 4;
	public static int	WEAPON_GRENADE		= 5;
	public static int	SKILL				= 6;
	public static int	WEAPON_SELECT		= 7;
	/// <summary>
	/// Overlay on the skill button. Its fillAmount falls from 1 to 0 while the skill cools down.
	/// </summary>
	public UISprite skillMask;
	//=====================
	protected bool  isSkillCD	= false;
	/// <summary>
	/// Skill data from LevelData. Element 0 gates use (it must be above 0) and is passed to hitItem
	/// with element 1. Element 2 becomes skillTime, the cooldown length in seconds.
	/// </summary>
	protected int[] skillValue;
	protected float skillTime	= 5.0f;
	protected float skillCDTime	= 5.0f;
	/// <summary>
	/// Stays -1 when no skill is equipped, in which case Start hides the skill button.
	/// </summary>
	protected int   skillType	= -1;
	//=====================
	public UILabel[] bulletText = new UILabel[4];
	/// <summary>
	/// Shown only while reloadBullet is waiting. Its AnimatedTextureUV plays once over the reload
	/// time.
	/// </summary>
	public GameObject reloadAnimation;

	/// <summary>
	/// One flag per weaponButton entry, set by setButtonPress and cleared by Update once the action
	/// runs. Fire stays set while held only for repeat-fire weapons.
	/// </summary>
	private bool[] weaponButtonPress;
	
	/// <summary>
	/// Order must match the index constants above: the name at position i raises
	/// weaponButtonPress[i].
	/// </summary>
	private string[] weaponButtonName = {"WeaponFire","WeaponReload","WeaponA","WeaponB","WeaponC","Grenade","Skill","WeaponSelect"};

	/// <summary>
	/// Mode active before the last switch or grenade throw. setWeaponMode uses it to keep the
	/// originating gun's button visible in grenade mode, and throwGrenadeResumeWeapon restores it.
	/// </summary>
	protected int lastWeaponMode;
	/// <summary>
	/// Button index of the active weapon. The value 0 means not chosen yet, and setWeaponMode then
	/// picks the first equipped slot that has ammo.
	/// </summary>
	public int weaponMode;
	public bool canUseGrenade = true;
	public bool canChangeWeapon = true;

	public UILabel weaponTips;
	public UISprite weaponTipsTexture;
	/// <summary>
	/// Rows are selected by ConstInstance.buildLocal and columns by the tip index passed to
	/// showWeaponTips, so every row must hold the same six tips in the same order.
	/// </summary>
	private string[][] weaponTipsString = {
		new string[]{
			"Cannot change!!!\nYou just have current one weapon.",			// 0
			"Cannot change!!!\nAnother weapon's bullets have run out.",		// 1
			"Current weapon's bullet has run out! Auto change to sub-weapon.",// 2
			"The grenade has run out!",										// 3
			"Cannot change weapon in this game mode.",						// 4
			"Cannot use grenades in this game mode!"						// 5
		},
		new string[]{
			"Cannot change!!!\nYou just have current one weapon.",			// 0
			"Cannot change!!!\nAnother weapon's bullets have run out.",		// 1
			"Current weapon's bullet has run out! Auto change to sub-weapon.",// 2
			"The grenade has run out!",										// 3
			"Cannot change weapon in this game mode.",						// 4
			"Cannot use grenades in this game mode!"						// 5
		},
		new string[]{
			"無法切換! 您只有一把武器.",											// 0
			"無法切換! 另一把武器子彈已用盡.",										// 1
			"這把槍沒子彈了, 將自動換槍",											// 2
			"芭樂丟完了",															// 3
			"迷你遊戲不能使用步槍",													// 4
			"迷你遊戲不能使用芭樂",													// 5
		},
		new string[]{
			"無法切換! 您只有一把武器.",											// 0
			"無法切換! 另一把武器子彈已用盡.",										// 1
			"這把槍沒子彈了, 將自動換槍",											// 2
			"芭樂丟完了",															// 3
			"迷你遊戲不能使用步槍",													// 4
			"迷你遊戲不能使用芭樂",													// 5
		},
		new string[]{
			"Cannot change!!!\nYou just have current one weapon.",			// 0
			"Cannot change!!!\nAnother weapon's bullets have run out.",		// 1
			"Current weapon's bullet has run out! Auto change to sub-weapon.",// 2
			"The grenade has run out!",										// 3
			"Cannot change weapon in this game mode.",						// 4
			"Cannot use grenades in this game mode!"						// 5
		}
	};
	/// <summary>
	/// Line width handed to Utility.lineWrap when a tip is shown.
	/// </summary>
	protected int  chars_per_Line		= 32;
	private string[] weaponTipsTextureName = {
		"font_game04",
		"font_game04",
		"font_game04",
		"font_game05",
		"font_game06",
		"font_game07"
	};
	/// <summary>
	/// True from a grenade throw until throwGrenadeResumeWeapon finishes. While it is set, gun
	/// fire, reload, switching and the mounted grenade are ignored.
	/// </summary>
	private bool isThrowGrenade		= false;
	/// <summary>
	/// Seconds since the last throw. Update returns to the gun after 1 second.
	/// throwGrenadeResumeWeapon sets it to -60 as a block value, and ThrowGrenadeToAttack refuses
	/// to run while it is negative.
	/// </summary>
	private float throwGrenadeModeCnt;
	
	/// <summary>
	/// A shown tip hides itself after tipsShowTime seconds, counted in tipsPasstime by Update.
	/// </summary>
	protected bool isShowTips		= false;
	protected float tipsShowTime	= 2.0f;
	protected float tipsPasstime	= 0.0f;
	
	/// <summary>
	/// Reads one numeric column of a weapon record, where gunkind is the slot (0 to 2) and gunindex
	/// is the LevelData equipment row. Values pass through Convert.ToSingle, so stored ints and
	/// strings both become floats.
	/// </summary>
	public virtual float GetWeaponsData(int gunkind, int gunindex, int param)
	{
		return Convert.ToSingle(LevelData.Weapons_Data_List[gunkind][gunindex][param]);
	}
	
	public virtual string GetWeaponsDataString(int gunkind, int gunindex, int param)
	{
		// Non-string values are converted, so the cast below cannot fail on a boxed number.
		object value = LevelData.Weapons_Data_List[gunkind][gunindex][param];
		if (!(value is string)) value = Convert.ToString(value);
		return (string)value;
	}
	
	/// <summary>
	/// Length of every per-weapon array: two gun slots plus the thrown grenade slot.
	/// </summary>
	protected int useWeaponAmount	= 3;
	
	/// <summary>
	/// Parallel per-slot weapon stats, all filled by InitWeaponsData from the column layout
	/// documented there. A value of -1 in several of them means "not available" (for example
	/// bulletReloadTime, isSinper and grenadeMagazineCount).
	/// </summary>
	protected int[] bulletShootMode;
	protected int[] bulletShellMode;
	protected int[] bulletShootKind;
	protected float[] weaponShootTime;
	protected float[] weaponPower;
	protected float[] weaponPowerReduction;
	protected float[] weaponDamage;
	protected int[] bulletMagazineCount;
	protected int[] bulletMagazineCountTotal;
	protected int[] weaponAccuracyDeviation;
	protected float[] weaponAccuracyDeviationUnit;
	protected float[] weaponAccuracyShakeResume;
	protected int[] weaponRecoil;
	protected int[] weaponRecoilResume;
	protected int[] crosshairExpand;
	protected int[] crosshairExpandResume;
	protected int[] bulletShootDeviation;
	protected int[] bulletShootCnt;
	protected float[] bulletReloadTime;
	protected float[] bulletLoadTime;
	protected int[] isSinper;
	protected int[] grenadeDamage;
	protected int[] grenadeMagazineCount;
	protected int[] hitFlyPower;
	protected string[] animatorName;
	/// <summary>
	/// Set when the magazine runs dry or reload is requested. Update then keeps starting
	/// reloadBullet until the magazine is full or the reserve is empty.
	/// </summary>
	protected bool[] bulletAutoReload;
	/// <summary>
	/// Seconds since this slot last fired. Update adds deltaTime every frame and doAttack needs it
	/// to reach weaponShootTime. For example, a 0.1 s shoot time allows at most ten shots per
	/// second.
	/// </summary>
	protected float[] weaponCoolTime;

	/// <summary>
	/// Arrays are sized here because field initializers, including useWeaponAmount = 3 and
	/// PrecisionCacheCount = 5, run before a constructor body in C#.
	/// </summary>
	public InputControl()
	{
		bulletShootMode				= new int[useWeaponAmount];
		bulletShellMode				= new int[useWeaponAmount];
		bulletShootKind				= new int[useWeaponAmount];
		weaponShootTime				= new float[useWeaponAmount];
		weaponPower					= new float[useWeaponAmount];
		weaponPowerReduction		= new float[useWeaponAmount];
		weaponDamage				= new float[useWeaponAmount];
		bulletMagazineCount			= new int[useWeaponAmount];
		bulletMagazineCountTotal	= new int[useWeaponAmount];
		weaponAccuracyDeviation		= new int[useWeaponAmount];
		weaponAccuracyDeviationUnit	= new float[useWeaponAmount];
		weaponAccuracyShakeResume	= new float[useWeaponAmount];
		weaponRecoil				= new int[useWeaponAmount];
		weaponRecoilResume			= new int[useWeaponAmount];
		crosshairExpand				= new int[useWeaponAmount];
		crosshairExpandResume		= new int[useWeaponAmount];
		bulletShootDeviation		= new int[useWeaponAmount];
		bulletShootCnt				= new int[useWeaponAmount];
		bulletReloadTime			= new float[useWeaponAmount];
		bulletLoadTime				= new float[useWeaponAmount];
		isSinper					= new int[useWeaponAmount];
		grenadeDamage				= new int[useWeaponAmount];
		grenadeMagazineCount		= new int[useWeaponAmount];
		hitFlyPower					= new int[useWeaponAmount];
		animatorName				= new string[useWeaponAmount];
		bulletAutoReload			= new bool[useWeaponAmount];
		weaponCoolTime				= new float[useWeaponAmount];
		
		PrecisionCacheTime			= new float[PrecisionCacheCount];
		PrecisionCachePosition		= new Vector2[PrecisionCacheCount];
	}

	/// <summary>
	/// Fills the per-slot stat arrays for all three slots. Several columns come in upgrade pairs or
	/// ranges, and the level read from the store data picks the column: damage 6 plus level,
	/// magazine 10 or 11, recoil 15 or 16, reload 22 plus level, and load 24 plus level. A slot
	/// whose equipment ID is -1 keeps its previous stats, but its auto-reload flag and cool timer
	/// are still reset.
	/// </summary>
	public virtual void InitWeaponsData ()
	{
		if (Debug.isDebugBuild) Debug.Log ("InitWeaponsData()");
		
		int dataIndex = 0;
		int storeIndex = 0;
		for (int i = 0; i < useWeaponAmount; i++)
		{
			// In Training the two gun slots use the item being tried in the gun shop instead of
			// the saved equipment.
			if (i < 2 && ConstInstance.gameMode == GameMode.Training)
			{
				dataIndex = ConstInstance.getLevelDataEquipmentID (i, ConstInstance.GunShopTryItemIndex[i]);
				storeIndex = ConstInstance.GunShopTryItemIndex[i];
			}
			else
			{
				dataIndex = ConstInstance.getLevelDataEquipmentID (i);
				storeIndex = playerInfo.EquipmentIndex[i];
			}
			
			if (dataIndex != -1)
			{
				// Button index i + WEAPON_BUTTON_A is this slot's weapon button, and its tween
				// target shows the weapon's large texture loaded from Resources/GUI.
				UITexture weaponImg = weaponButton[i + WEAPON_BUTTON_A].tweenTarget.GetComponent(typeof(UITexture)) as UITexture;
				weaponImg.mainTexture = Resources.Load ("GUI/btn_" + LevelData.ItemFullData[i][dataIndex][LevelData.ITEM_LARGE_TEXTURE]) as Texture;
				
				bulletShootMode[i]		= (int)GetWeaponsData (i, dataIndex, 0);
				bulletShellMode[i]		= (int)GetWeaponsData (i, dataIndex, 1);
				bulletShootKind[i]		= (int)GetWeaponsData (i, dataIndex, 2);
				weaponShootTime[i]		= GetWeaponsData (i, dataIndex, 3);
				weaponPower[i]			= GetWeaponsData (i, dataIndex, 4);
				weaponPowerReduction[i]	= GetWeaponsData (i, dataIndex, 5);
				
				// A level of -1 is treated as 0, so an item without upgrade data reads the base
				// damage column 6.
				int level = ConstInstance.getStoreItemDataDamage (i, storeIndex);
				if (level == -1) level = 0;
				weaponDamage[i]			= GetWeaponsData (i, dataIndex, 6 + level);
				
				level = ConstInstance.getStoreItemDataMagazineCountState (i, storeIndex);
				// Only store state 2 selects the upgraded column. For example, state 2 reads
				// column 11 and any other state reads column 10.
				level = (level == 2) ? 1 : 0;
				bulletMagazineCountTotal[i]		= (int)GetWeaponsData (i, dataIndex, 10 + level);
				weaponAccuracyDeviation[i]		= (int)GetWeaponsData (i, dataIndex, 12);
				weaponAccuracyDeviationUnit[i]	= GetWeaponsData (i, dataIndex, 13);
				weaponAccuracyShakeResume[i]	= GetWeaponsData (i, dataIndex, 14);
				
				level = ConstInstance.getStoreItemDataRecoilState (i, storeIndex);
				level = (level == 2) ? 1 : 0;
				weaponRecoil[i]				= (int)GetWeaponsData (i, dataIndex, 15 + level);
				weaponRecoilResume[i]		= (int)GetWeaponsData (i, dataIndex, 17);
				crosshairExpand[i]			= (int)GetWeaponsData (i, dataIndex, 18);
				crosshairExpandResume[i]	= (int)GetWeaponsData (i, dataIndex, 19);
				bulletShootDeviation[i]		= (int)GetWeaponsData (i, dataIndex, 20);
				bulletShootCnt[i]			= (int)GetWeaponsData (i, dataIndex, 21);
				
				level = ConstInstance.getStoreItemDataReload (i, storeIndex);
				if (level == -1) level = 0;
				bulletReloadTime[i]		= GetWeaponsData (i, dataIndex, 22 + level);
				
				level = ConstInstance.getStoreItemDataLoad (i, storeIndex);
				if (level == -1) level = 0;
				bulletLoadTime[i]		= GetWeaponsData (i, dataIndex, 24 + level);
				
				isSinper[i]				= (int)GetWeaponsData (i, dataIndex, 26);
				// A table value of -1 means the weapon can never zoom. Otherwise store state 2
				// forces the scope on, state 1 forces it off, and any other state keeps the table
				// value. setAimMode enters sniper mode only when the result is 1.
				if (isSinper[i] != -1)
				{
					level = ConstInstance.getStoreItemDataSinperState (i, storeIndex);
					if (level == 2) isSinper[i] = 1;
					else if (level == 1) isSinper[i] = -1;
				}
				
				grenadeDamage[i]		= (int)GetWeaponsData (i, dataIndex, 27);
				grenadeMagazineCount[i]	= (int)GetWeaponsData (i, dataIndex, 28);
				// The mounted grenade exists only if the table allows it (not -1) and the store
				// state is 2. Otherwise -1 marks "no grenade", which updateBulletText uses to hide
				// the grenade button.
				if (grenadeMagazineCount[i] != -1)
				{
					level = ConstInstance.getStoreItemDataGrenadeState (i, storeIndex);
					if (level != 2) grenadeMagazineCount[i] = -1;
				}
				
				hitFlyPower[i]			= (int)GetWeaponsData (i, dataIndex, 29);
				animatorName[i]			= AnimatorData.getAnimatorController ((int)GetWeaponsData (i, dataIndex, 30));
				
				// A shotgun loads one shell per reload cycle, so its bulletMagazineCount (shells
				// per reload) is 1. Other weapons load the whole magazine. reloadBullet and
				// doAttack compare this with bulletMagazineCountTotal to tell the two kinds apart.
				if (animatorName[i] == "Shotgun") bulletMagazineCount[i] = 1;
				else bulletMagazineCount[i] = bulletMagazineCountTotal[i];
				
				// With shell mode 2, each shot's interval also includes the load time. For
				// example, 0.5 s plus 0.3 s gives 0.8 s between shots.
				if (bulletShellMode[i] == 2) weaponShootTime[i] = weaponShootTime[i] + bulletLoadTime[i];
			}
			bulletAutoReload[i] = false;
			weaponCoolTime[i] = 0;
		}
	}
	
	/// <summary>
	/// Hook for derived classes. showWeaponTips calls it with 3 when a tip first appears.
	/// </summary>
	public virtual void PlayOtherSound (int idx)
	{
	}

	protected bool isRepeatFire			= false;
	protected bool isReloading			= false;
	protected bool reloadInterrupt		= false;
	protected AnimatedTextureUV animatedTextureUV;
	protected bool isSniperMode			= false;
	protected bool isFlashed			= false;
	protected float flashTime			= 0.0f;

	/// <summary>
	/// Alpha levels for disabled, normal and focused weapon buttons.
	/// </summary>
	protected float WEAPON_ALPHA_DISABLED	= 0.125f;
	protected float WEAPON_ALPHA_NORMAL		= 0.25f;
	protected float WEAPON_ALPHA_FOCUS		= 0.375f;
	
	public Game_Control controlMode = Game_Control.Touch;
	public float sensitivityMax_Touch = 4;
	public float sensitivityMin_Touch = 1.2f;
	public float sensitivityMax_Relative = 4;
	public float sensitivityMin_Relative = 1.2f;
	protected int sensitivityDegree = 5;
	
	/// <summary>
	/// Interpolation ranges used to tune xplayInput from sensitivityDegree. Awake overwrites them
	/// per screen size.
	/// </summary>
	protected float sensitivityMaxKey_max = 14;
	protected float sensitivityMaxKey_min = 8;
	protected float sensitivityMinKey_max = 1.2f;
	protected float sensitivityMinKey_min = 0.8f;
	protected float sensitivityMaxStick_max = 8;
	protected float sensitivityMaxStick_min = 12;
	protected float sensitivityMinStick_max = 20;
	protected float sensitivityMinStick_min = 30;
	
	public AimControl aimCtrScript;
	public AccuracyControl accuracyCtrScript;
	public WeaponsManager weaponMgrScript;
	public LookAtControl lookAtControl;
	public ModelPlayer playerScript;
	
	protected AdjustSniperCamera sniperCameraScript;
	/// <summary>
	/// Screen-space depth of sniperDummy, captured in Awake. It is stored boxed and cast back to
	/// float wherever a screen point is turned into a world point.
	/// </summary>
	protected object sniperDummy_Z;
	/// <summary>
	/// Finger IDs for the aim finger and the button finger. -1 means none. The button finger is
	/// skipped in Update's touch loop, so pressing a button does not move the aim.
	/// </summary>
	protected int lastLeftFingerId = -1;
	protected int lastRightFingerId = -1;
	protected Rect defaultRect;
	protected Vector2 guiTouchOffset;
	protected Vector2 guiCenter;
	protected ParticleEmitter hitParticles;
	
	public LayerMask fireLayerMask;
	protected float range;
	protected float force;
	protected float damage;
	protected Vector2 aimsave = Vector2.zero;
	protected GameControlBase gameControl;
	protected ItemHandler itemHandler;
	protected ModelHP hpScript;
	protected PlayerInfo playerInfo;
	protected XperiaPlayInput xplayInput;
	
	public virtual void Awake () {

		if (Debug.isDebugBuild) Debug.Log ("InputControl Awake() : Android set sensitivity");

		// Screens wider than 960 px get a higher maximum touch sensitivity (5 instead of 3) and
		// slightly different key and stick ranges.
		if (Screen.width > 960)
		{// XXHDPI~ 1280x720 480dpi HTC One

			sensitivityMax_Touch = 5.0f;			// touch move offset  Maxmum
			sensitivityMin_Touch = 1.2f;			// touch move offset  Minmum
			sensitivityMax_Relative = 5.0f;			// touch move offset  Maxmum
			sensitivityMin_Relative = 1.2f;			// touch move offset  Minmum
			
			sensitivityMaxKey_max = 18;				// xperia play key  Maxmum move speed Maxmum
			sensitivityMaxKey_min = 10;				// xperia play key  Maxmum move speed Minmum
			sensitivityMinKey_max = 1.2f;			// xperia play key  Minmum move speed Maxmum
			sensitivityMinKey_min = 0.7f;			// xperia play key  Minmum move speed Minmum

			sensitivityMaxStick_max = 6;			// xperia play joystick Maxmum   xy-axis value ratio go Maxmum
			sensitivityMaxStick_min = 14;			// xperia play joystick Maxmum   xy-axis value ratio go Minmum
			sensitivityMinStick_max = 18;			// xperia play joystick Miinmum  xy-axis value ratio go Maxmum
			sensitivityMinStick_min = 26;			// xperia play joystick Miinmum  xy-axis value ratio go Minmum

		}
		else
		{// XHDPI~ 800x480 240dpi Samsung Galaxy S2

			sensitivityMax_Touch = 3.0f;			// touch move offset  Maxmum
			sensitivityMin_Touch = 1.2f;			// touch move offset  Minmum
			sensitivityMax_Relative = 3.0f;			// touch move offset  Maxmum
			sensitivityMin_Relative = 1.2f;			// touch move offset  Minmum
			
			sensitivityMaxKey_max = 16;				// xperia play key  Maxmum move speed Maxmum
			sensitivityMaxKey_min = 8;				// xperia play key  Maxmum move speed Minmum
			sensitivityMinKey_max = 1.2f;			// xperia play key  Minmum move speed Maxmum
			sensitivityMinKey_min = 0.6f;			// xperia play key  Minmum move speed Minmum

			sensitivityMaxStick_max = 6;			// xperia play joystick Maxmum   xy-axis value ratio go Maxmum
			sensitivityMaxStick_min = 14;			// xperia play joystick Maxmum   xy-axis value ratio go Minmum
			sensitivityMinStick_max = 20;			// xperia play joystick Miinmum  xy-axis value ratio go Maxmum
			sensitivityMinStick_min = 28;			// xperia play joystick Miinmum  xy-axis value ratio go Minmum
		}

		

		// Pixel thresholds are scaled by the screen scale factor so they cover the same portion of
		// the screen on every resolution.
		MinmumTouchMoveDistance *= ScreenParameter.getCurrentScaleX();
		MinmumRelativeMoveDistance *= ScreenParameter.getCurrentScaleX();
		
		PrecisionMinmumDistance *= ScreenParameter.getCurrentScaleX();
		PrecisionMaxmumDistance *= ScreenParameter.getCurrentScaleX();

		// Must run after the constructor has allocated the cache arrays. It fills them with an
		// off-screen sentinel position.
		resetPrecisionCache();

		weaponButtonPress = new bool[weaponButton.Length];

		animatedTextureUV = reloadAnimation.GetComponent(typeof(AnimatedTextureUV)) as AnimatedTextureUV;
		reloadAnimation.active = false;
	
		// Places sniperDummy at the centre of the screen at its current depth and keeps that
		// depth. setAimPosition later moves the dummy along the screen plane at this depth and
		// points the sniper camera at it.
		if(sniperCamera)
		{
			sniperCamera.enabled = false;
			Vector3 sniperdummypos = Camera.main.WorldToScreenPoint (sniperDummy.transform.position);
			sniperDummy_Z = sniperdummypos.z;
			sniperDummy.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, (float)sniperDummy_Z));
			sniperCameraScript = sniperCamera.GetComponent(typeof(AdjustSniperCamera)) as AdjustSniperCamera;
			SniperAnimationOffset *= ScreenParameter.getCurrentScaleX();
		}
		
		// Scaled like the other distances. It is the bottom-left corner of the touch joystick
		// rect.
		TouchRect_Offset *= ScreenParameter.getCurrentScaleX();					//= 10 * Application.scaleX
		
		guiJoystick.color = Color.white;
		
		if(aimCtrScript == null)
		{
			if (Debug.isDebugBuild) Debug.Log ("aimCtrScript is Empty!");
		} else {
			// The aim script starts at the inspector value of aimCurserPos.
			aimCtrScript.init(aimCurserPos);
		}
		if(accuracyCtrScript == null)
		{
			if (Debug.isDebugBuild) Debug.Log ("accuracyCtrScript is Empty!");
		}
		if(weaponMgrScript == null)
		{
			if (Debug.isDebugBuild) Debug.Log ("weaponMgrScript is Empty!");
		}
	}
	
	public virtual void Start () {
		
		if (Debug.isDebugBuild) Debug.Log ("InputControl Start()"); 
		
		// NGUI_Offset and NGUI_ScaleY convert screen pixels to UI local coordinates as (pixel +
		// offset) * scale, which places the screen centre at the UI origin. setAimPosition(bool)
		// applies the inverse.
		NGUI_Offset = new Vector2((float)(-Screen.width/2), (float)(-Screen.height/2));
		NGUI_ScaleX = ScreenParameter.getReverseScaleX();			// 800 / Screen.width = 800x480
		NGUI_ScaleY = ScreenParameter.getReverseScaleY();			// 480 / Screen.height = 800x480
	
		playerInfo = ConstInstance.getPlayerInfo ();
		
		// Slots 0 and 1 get their store upgrade entries written with 0 here. InitWeaponsData,
		// called below, reads those same entries to choose stat columns.
		ConstInstance.setStoreItemDataDamage (0, ConstInstance.getEquipmentIndex (0), 0);
		ConstInstance.setStoreItemDataMagazineCount (0, ConstInstance.getEquipmentIndex (0), 0);
		ConstInstance.setStoreItemDataRecoil (0, ConstInstance.getEquipmentIndex (0), 0);
		ConstInstance.setStoreItemDataReload (0, ConstInstance.getEquipmentIndex (0), 0);
		ConstInstance.setStoreItemDataLoad (0, ConstInstance.getEquipmentIndex (0), 0);
		ConstInstance.setStoreItemDataSinper (0, ConstInstance.getEquipmentIndex (0), 0);
		ConstInstance.setStoreItemDataGrenade (0, ConstInstance.getEquipmentIndex (0), 0);
		
		ConstInstance.setStoreItemDataDamage (1, ConstInstance.getEquipmentIndex (1), 0);
		ConstInstance.setStoreItemDataMagazineCount (1, ConstInstance.getEquipmentIndex (1), 0);
		ConstInstance.setStoreItemDataRecoil (1, ConstInstance.getEquipmentIndex (1), 0);
		ConstInstance.setStoreItemDataReload (1, ConstInstance.getEquipmentIndex (1), 0);
		ConstInstance.setStoreItemDataLoad (1, ConstInstance.getEquipmentIndex (1), 0);
		ConstInstance.setStoreItemDataSinper (1, ConstInstance.getEquipmentIndex (1), 0);
		ConstInstance.setStoreItemDataGrenade (1, ConstInstance.getEquipmentIndex (1), 0);

		xplayInput = null;
		
		gameControl = GetComponent(typeof(GameControlBase)) as GameControlBase;
		
		hitParticles = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
        	if (hitParticles) 
        	    hitParticles.emit = false;
		
		InitWeaponsData ();

		// Slot 3 of the equipment list holds the skill. The returned pair is type and level, and a
		// type of -1 means no skill.
		int[] saveSkillValue = LevelData.getItemDataSkillTypeLv (ConstInstance.getLevelDataEquipmentID (3));
		if (Debug.isDebugBuild) Debug.Log (" **  save_Type_Lv = " + saveSkillValue[0] + ":" + saveSkillValue[1]);
		if (saveSkillValue[0] != -1)
		{
			// The skill type is remapped to a DropItem index because Update applies the skill
			// through gameControl.hitItem, the same path used for picked-up items.
			skillType = LevelData.SkillTypeToDropItemIdx[saveSkillValue[0]];
			UISprite skillImg = weaponButton[SKILL].tweenTarget.GetComponent(typeof(UISprite)) as UISprite;
			string skillTexture = LevelData.getSkillTexture(saveSkillValue);
			skillImg.spriteName		= skillTexture;
			skillMask.spriteName	= skillTexture;
			skillValue = LevelData.getItemDataSkillDataValue (ConstInstance.getLevelDataEquipmentID (3));
			skillTime = skillValue[2];
		}
		else
		{
			weaponButton[SKILL].gameObject.active = false;
		}
		
		// setWeaponMode needs the arrays from InitWeaponsData and the playerInfo fetched above, so
		// these calls must come after them.
		setControlMode ();
		setWeaponMode ();
		showWeaponTips (false, 0);
		weaponTips.gameObject.SetActive (false);
		weaponTipsTexture.gameObject.SetActive (false);
	}
	
	protected bool isPause			= false;
	protected bool islockKey		= false;
	
	// set control mode , and fit if for device
	public virtual void setControlMode ()
	{
		// Sets up aiming for the stored control mode. The sensitivity degree is divided by 10 to
		// give a 0 to 1 ratio, and Mathf.Lerp (which clamps the ratio) turns it into
		// sensitivityValue. In Touch mode the joystick rect is the screen size divided by
		// sensitivityValue. For example, degree 5 gives ratio 0.5, sensitivity Lerp(1.2, 3.0, 0.5)
		// = 2.1, and on an 800x480 screen a rect of about 381x229 px whose touches are scaled back
		// up to the full screen.
		controlMode = ConstInstance.getControlMode();
		sensitivityDegree = ConstInstance.getControlSensitivity();
		
		if (Debug.isDebugBuild) Debug.Log ("setControlMode controlMode = " + controlMode);
		if (Debug.isDebugBuild) Debug.Log ("setControlMode sensitivityDegree = " + sensitivityDegree);
		
		if(controlMode == Game_Control.Touch)
		{
			float sensitivityValueRatio = sensitivityDegree / 10.0f;
			sensitivityValue = Mathf.Lerp(sensitivityMin_Touch, sensitivityMax_Touch, sensitivityValueRatio) ;
			
			guiJoystick_pixelInset = new Rect(TouchRect_Offset.x, TouchRect_Offset.y,
				Screen.width / sensitivityValue, Screen.height / sensitivityValue);
			
			Vector3 position_tmp_x = guiJoystick.transform.localPosition;
			// The sprite's position and scale use the vertical UI scale on both axes.
			position_tmp_x.x = (guiJoystick_pixelInset.x + NGUI_Offset.x) * NGUI_ScaleY;
			guiJoystick.transform.localPosition = position_tmp_x;
			
			Vector3 position_tmp_y = guiJoystick.transform.localPosition;
			position_tmp_y.y = (guiJoystick_pixelInset.y + NGUI_Offset.y) * NGUI_ScaleY;
			guiJoystick.transform.localPosition = position_tmp_y;
			
			Vector3 scale_tmp_width = guiJoystick.transform.localScale;
			scale_tmp_width.x = guiJoystick_pixelInset.width * NGUI_ScaleY;
			guiJoystick.transform.localScale = scale_tmp_width;
			
			Vector3 scale_tmp_height = guiJoystick.transform.localScale;
			scale_tmp_height.y = guiJoystick_pixelInset.height * NGUI_ScaleY;
			guiJoystick.transform.localScale = scale_tmp_height;
			
			if (Debug.isDebugBuild) Debug.Log ("setControlMode guiJoystick_pixelInset = " + guiJoystick_pixelInset);
			
			if (xplayInput != null)
			{
				// setting xpaly control data by current sensitivityValueRatio
				xplayInput.EndMoveSpeed = Mathf.Lerp(sensitivityMaxKey_min, sensitivityMaxKey_max, sensitivityValueRatio);
				xplayInput.MoveSpeed = Mathf.Lerp(sensitivityMinKey_min, sensitivityMinKey_max, sensitivityValueRatio);
				xplayInput.StickVectorRatioX = Mathf.Lerp(sensitivityMaxStick_min, sensitivityMaxStick_max, sensitivityValueRatio);
				// Y is given 1.5 times the X ratio. For example, an X ratio of 10 gives a Y ratio
				// of 15.
				xplayInput.StickVectorRatioY = xplayInput.StickVectorRatioX + (xplayInput.StickVectorRatioX / 2);
				xplayInput.StickVectorRatioMini = Mathf.Lerp(sensitivityMinStick_min, sensitivityMinStick_max, sensitivityValueRatio);
				
				if (Debug.isDebugBuild) Debug.Log ("setControlMode - xplayInput ");
			}
			
			// Restarts the blinking joystick hint that Update runs for the first
			// initShowTouchPanelTime seconds.
			initShowTouchPanel = true;
			touchPanelTotalTime = 0;
		}
		else		// Relative
		{
			sensitivityValue = Mathf.Lerp(sensitivityMin_Relative, sensitivityMax_Relative, sensitivityDegree / 10.0f);
			
			// Relative mode has no joystick area: the aim finger may be anywhere and only its
			// movement counts, so the rect and sprite are collapsed.
			guiJoystick_pixelInset = new Rect(0, 0, 1, 1);
			Vector3 position_tmp_x = guiJoystick.transform.localPosition;
			position_tmp_x.x = 0;
			guiJoystick.transform.localPosition = position_tmp_x;
			Vector3 position_tmp_y = guiJoystick.transform.localPosition;
			position_tmp_y.y = 0;
			guiJoystick.transform.localPosition = position_tmp_y;

			Vector3 scale_tmp_width = guiJoystick.transform.localScale;
			scale_tmp_width.x = 1;
			guiJoystick.transform.localScale = scale_tmp_width;
			Vector3 scale_tmp_height = guiJoystick.transform.localScale;
			scale_tmp_height.y = 1;
			guiJoystick.transform.localScale = scale_tmp_height;

			if (xplayInput != null)
			{
				float sensitivityValueRatio = sensitivityDegree / 10.0f;
				// setting xpaly control data by current sensitivityValueRatio
				xplayInput.EndMoveSpeed = Mathf.Lerp(sensitivityMaxKey_min, sensitivityMaxKey_max, sensitivityValueRatio);
				xplayInput.MoveSpeed = Mathf.Lerp(sensitivityMinKey_min, sensitivityMinKey_max, sensitivityValueRatio);
				xplayInput.StickVectorRatioX = Mathf.Lerp(sensitivityMaxStick_min, sensitivityMaxStick_max, sensitivityValueRatio);
				xplayInput.StickVectorRatioY = xplayInput.StickVectorRatioX + (xplayInput.StickVectorRatioX / 2);
				xplayInput.StickVectorRatioMini = Mathf.Lerp(sensitivityMinStick_min, sensitivityMinStick_max, sensitivityValueRatio);

				if (Debug.isDebugBuild) Debug.Log ("setControlMode - xplayInput ");
			}
		}
		if (Debug.isDebugBuild) Debug.Log ("setControlMode sensitivityValue = " + sensitivityValue);
		if (Debug.isDebugBuild) Debug.Log ("setControlMode guiJoystick_pixelInset = " + guiJoystick_pixelInset);
	}	

	protected float MinmumTouchMoveDistance = 0.75f;
	protected float MinmumRelativeMoveDistance = 0.75f;
	
	// 過濾手抖誤判, 若在一定時間內移動的距離低於設定值, 則直接拋棄
	protected Vector2 AccumulativeMoveDistance = Vector2.zero;
	protected Vector2 lastPosition = Vector2.zero;
	protected Vector2 lastdetaPosition = Vector2.zero;

	protected Vector2 TouchRect_Offset = new Vector2(10, 10);
	
	protected float sensitivityValue;

	/// <summary>
	/// CalcPrecisionValue maps movement over PrecisionTimePeriod seconds between these two
	/// distances to a damping factor. PrecisionEffectValue is indexed by the shake level.
	/// </summary>
	protected float PrecisionMinmumDistance = 2.0f;
	protected float PrecisionMaxmumDistance = 10.0f;
	protected float PrecisionTimePeriod = 0.05f;
	protected float[] PrecisionEffectValue = {1.0f, 0.75f, 0.5f, 0.25f};
	
	private bool showTouchPanel = true;
	private bool initShowTouchPanel = true;
	private float initShowTouchPanelTime = 3.0f;
	private float touchPanelFlashTime = 0.3f;
	private float touchPanelPassTime;
	private float touchPanelTotalTime;
	private Rect guiJoystick_pixelInset;
	
	/// <summary>
	/// Ring buffer of the last five Relative-mode touch samples (time and position).
	/// PrecisionCacheIndex is the next slot to write.
	/// </summary>
	protected int PrecisionCacheCount = 5;
	protected float[] PrecisionCacheTime;
	protected Vector2[] PrecisionCachePosition;
	protected int PrecisionCacheIndex = 0;

	//if rectagle extend a intersection
	public virtual Vector2 GetIntersection (Vector2 a, Vector2 b, Vector2 c, Vector2 d) {
		// Intersection of segments AB and CD. Vector2.zero is returned for degenerate points,
		// parallel segments, and when the crossing of the two lines lies outside either segment (a
		// product above 0 on an axis means the point is not between that segment's ends). For
		// example, A(0,10) B(10,10) C(5,5) D(5,20) give numerators 750 and -1500 over 150 and
		// -150, so the result is (5,10).
		Vector2 r = Vector2.zero;
	    if (Mathf.Abs(b.y-a.y) + Mathf.Abs(b.x-a.x) + Mathf.Abs(d.y-c.y) + Mathf.Abs(d.x-c.x) == 0)
	    {
			if (c.x-a.x + (c.y-a.y) == 0)
			{
				if (Debug.isDebugBuild) Debug.Log("ABCD是同一个点！");
			}
			else
			{
				if (Debug.isDebugBuild) Debug.Log("AB是一个点，CD是一个点，且AC不同！");
			}
		  return(r);
	    }
	    if (Mathf.Abs(b.y-a.y) + Mathf.Abs(b.x-a.x) == 0)
	    {
			if ((a.x-d.x)*(c.y-d.y)-(a.y-d.y)*(c.x-d.x) == 0)
			{
				if (Debug.isDebugBuild) Debug.Log("A、B是一个点，且在CD线段上！");
			}
			else
			{
				if (Debug.isDebugBuild) Debug.Log("A、B是一个点，且不在CD线段上！");
			}
		    return(r);
	    }
	    if (Mathf.Abs(d.y-c.y) + Mathf.Abs(d.x-c.x) == 0)
	    {
			if ((d.x-b.x)*(a.y-b.y)-(d.y-b.y)*(a.x-b.x) == 0)
			{
				if (Debug.isDebugBuild) Debug.Log("C、D是一个点，且在AB线段上！");
			}
			else
			{
				if (Debug.isDebugBuild) Debug.Log("C、D是一个点，且不在AB线段上！");
			}
		    return(r);
	    }
	
	    if ((b.y-a.y) * (c.x-d.x) - (b.x-a.x) * (c.y-d.y) == 0)
	    {
			if (Debug.isDebugBuild) Debug.Log("线段平行，无交点！");
		    return(r);
	    }
	
	    // Line-line intersection from the two direction vectors. The y formula's denominator is
	    // the negation of the x one, which keeps the signs consistent.
	    r.x = ((b.x-a.x) * (c.x-d.x) * (c.y-a.y) 
	           - c.x * (b.x-a.x) * (c.y-d.y) 
	           + a.x * (b.y-a.y) * (c.x-d.x)) 
	           / ((b.y-a.y) * (c.x-d.x) - (b.x-a.x) * (c.y-d.y));
	    r.y = ((b.y-a.y) * (c.y-d.y) * (c.x-a.x) 
	           - c.y * (b.y-a.y) * (c.x-d.x) 
	           + a.y * (b.x-a.x) * (c.y-d.y))
	           / ((b.x-a.x) * (c.y-d.y) - (b.y-a.y) * (c.x-d.x));
	    
	    if (   (r.x-a.x)*(r.x-b.x) > 0
	           || (r.x-c.x)*(r.x-d.x) > 0
	           || (r.y-a.y)*(r.y-b.y) > 0
	           || (r.y-c.y)*(r.y-d.y) > 0
	           )
	    {
			if (Debug.isDebugBuild) Debug.Log("线段相交于虚交点(" + r.x + "," + r.y + ")！");
			return(Vector2.zero);
	    }
	    else
	    {
			if (Debug.isDebugBuild) Debug.Log("线段相交于点(" + r.x + "," + r.y + ")！");
		    return(r);
	    }
	}
	
	private bool fixTouchPostion = true;
	private bool fixFullDirection = false;
	//Use PanelExtend and
	// Get Boundary point(from hart point to current touch) and fix point
	public virtual Vector2 getTouchFixPostion (Rect panel, Vector2 touchPos)
	{
		// Walks from the rect centre towards a touch outside the joystick rect and returns where
		// that line crosses the border, moved 0.1 px inward. Only the top (yMax) and right edges
		// are tested unless fixFullDirection is set, and Vector2.zero means no edge was hit. For
		// example, rect (10,10,381,228) with a touch at (600,124) misses the top (parallel) and
		// hits the right edge, giving (390.9,124).
		Vector2 guiCenter = new Vector2((panel.xMin + panel.xMax) / 2.0f , (panel.yMin + panel.yMax) / 2.0f);
		Vector2 catchPosition = new Vector2(0.0f, 0.0f);
		

		// up
		catchPosition = GetIntersection(new Vector2(panel.xMin, panel.yMax), new Vector2(panel.xMax, panel.yMax), guiCenter, touchPos);
		if (Debug.isDebugBuild) Debug.Log("getTouchFixPostion Cross UP = " + catchPosition);
		if (catchPosition != Vector2.zero)
		{
			return new Vector2(catchPosition.x,catchPosition.y - 0.1f);
		}
		// right
		catchPosition = GetIntersection(new Vector2(panel.xMax, panel.yMin), new Vector2(panel.xMax, panel.yMax), guiCenter, touchPos);
		if (Debug.isDebugBuild) Debug.Log("getTouchFixPostion Cross RIGHT = " + catchPosition);
		if (catchPosition != Vector2.zero)
		{
			return new Vector2(catchPosition.x - 0.1f,catchPosition.y);
		}
		
		{
			// bottom
			if (fixFullDirection)
			{
				catchPosition = GetIntersection(new Vector2(panel.xMin, panel.yMin), new Vector2(panel.xMax, panel.yMin), guiCenter, touchPos);
				if (Debug.isDebugBuild) Debug.Log("getTouchFixPostion Cross DOWN = " + catchPosition);
				if (catchPosition != Vector2.zero)
				{
					return new Vector2(catchPosition.x,catchPosition.y + 0.1f);
				}
				
				// left
				catchPosition = GetIntersection(new Vector2(panel.xMin, panel.yMin), new Vector2(panel.xMin, panel.yMax), guiCenter, touchPos);
				if (Debug.isDebugBuild) Debug.Log("getTouchFixPostion Cross LEFT = " + catchPosition);
				if (catchPosition != Vector2.zero)
				{
					return new Vector2(catchPosition.x + 0.1f,catchPosition.y);
				}
			}
		}
		return Vector2.zero;
	}
		
	// about weapon
	public virtual int getWeaponMode() {
		// Converts the button index to a slot. For example, WEAPON_BUTTON_B (3) gives slot 1.
		return weaponMode - WEAPON_BUTTON_A;
	}
	
	/// <summary>
	/// Refreshes the weapon buttons, ammo labels, reload button, aim mode and ballistic values for
	/// the current weaponMode. Gun buttons A and B are shown only for the active gun, or for the
	/// gun a grenade throw came from. The grenade button is only enabled or disabled, never hidden.
	/// Guns get a range of 60, their slot's damage and a force scaled by damage: damage 350 gives
	/// Lerp(200, 500, 0.5) = 350. Crosshair expansion is read for the current slot in every mode.
	/// </summary>
	public virtual void setWeaponMode() {
		
		for (int i = WEAPON_BUTTON_A ; i < WEAPON_GRENADE ; i ++)
		{
			// When weaponMode is 0, the first slot in button order that has equipment and loaded
			// ammo becomes active.
			if (weaponMode == 0 && playerInfo.EquipmentIndex[i - WEAPON_BUTTON_A] != -1 && playerInfo.bulletCurrentCount[i - WEAPON_BUTTON_A] > 0) weaponMode = i;
			
			switch (i)
			{
			case 2:
				weaponButton[i].isEnabled = ((weaponMode == WEAPON_BUTTON_A) || (weaponMode == WEAPON_BUTTON_C && lastWeaponMode == WEAPON_BUTTON_A)) ? true : false;
				weaponButton[i].gameObject.active = weaponButton[i].isEnabled;
				break;
			case 3:
				weaponButton[i].isEnabled = ((weaponMode == WEAPON_BUTTON_B) || (weaponMode == WEAPON_BUTTON_C && lastWeaponMode == WEAPON_BUTTON_B)) ? true : false;
				weaponButton[i].gameObject.active = weaponButton[i].isEnabled;
				break;
			case 4:
				weaponButton[i].isEnabled = 
					(
					canUseGrenade && 
					playerInfo.EquipmentIndex[i - WEAPON_BUTTON_A] != -1 && 
					playerInfo.bulletCurrentCount[i - WEAPON_BUTTON_A] > 0
					);
				break;
			}
			if (Debug.isDebugBuild) Debug.Log ("setWeaponMode() i=" + i + ",weaponButton[i].isEnabled=" + weaponButton[i].isEnabled);
			
			if (playerInfo.EquipmentIndex[i - WEAPON_BUTTON_A] != -1) updateBulletText (i - WEAPON_BUTTON_A);
		}

		// Label 3 (mounted grenade) follows the current gun. A reload time of -1 marks a weapon
		// that cannot reload, so the reload button is disabled.
		if (weaponMode == WEAPON_BUTTON_A || weaponMode == WEAPON_BUTTON_B)
		{
			updateBulletText (3);
			if (bulletReloadTime[weaponMode - WEAPON_BUTTON_A] == -1)
				weaponButton[WEAPON_RELOAD].isEnabled = false;
			else
				weaponButton[WEAPON_RELOAD].isEnabled = true;
		}
		else if (weaponMode == WEAPON_BUTTON_C)
		{
			weaponButton[WEAPON_RELOAD].isEnabled = false;
		}
		
		if (weaponMode == WEAPON_BUTTON_A || weaponMode == WEAPON_BUTTON_B)
		{
			int gun_index = weaponMode - WEAPON_BUTTON_A;

			range = 60.0f;
			damage = weaponDamage[gun_index];
			force = Mathf.Lerp (200.0f, 500.0f, damage / 700.0f);
			
			setAimMode ();
			
			float shootTime = weaponShootTime[gun_index];
			// checkFireMode must run before SetAimData because it sets the isRepeatFire value
			// passed in.
			checkFireMode ();
			accuracyCtrScript.SetAimData (	isRepeatFire,
											weaponAccuracyDeviation		[gun_index],
											weaponAccuracyDeviationUnit	[gun_index],
											weaponAccuracyShakeResume	[gun_index],
											weaponRecoil				[gun_index],
											2.0f,
											weaponRecoilResume			[gun_index],
											shootTime
			);
		}
		else if (weaponMode == WEAPON_BUTTON_C)
		{
			range = 36.0f;				// 芭樂擲出距離
			force = 100.0f;
			damage = weaponDamage[2];
		}

		aimCtrScript.setCrosshairExpand ((float)crosshairExpand[weaponMode - WEAPON_BUTTON_A],
		                                 (float)crosshairExpandResume[weaponMode - WEAPON_BUTTON_A]);
	}
	
	/// <summary>
	/// Switches only when asked for a slot other than the current one, and otherwise just
	/// refreshes. It always returns false.
	/// </summary>
	public virtual bool checkWeaponMode (int _kind) {
		if (weaponMode - WEAPON_BUTTON_A != _kind)
			StartCoroutine (changeWeaponMode ());
		else
			setWeaponMode ();
		return false;
	}
	
	/// <summary>
	/// Coroutine that swaps between guns A and B. From grenade mode it always goes to A. Tip 4 is
	/// shown when switching is disabled, tip 0 when the other slot is empty, and tip 1 when it has
	/// neither loaded nor reserve ammo. An ongoing reload is interrupted and awaited first, so
	/// reloadBullet cannot refill the magazine after the switch.
	/// </summary>
	public virtual IEnumerator changeWeaponMode ()
	{
		if (!canChangeWeapon)
		{
			showWeaponTips (true, 4);
			yield break;
		}
		int changeMode = (weaponMode == WEAPON_BUTTON_A) ? WEAPON_BUTTON_B : WEAPON_BUTTON_A;
		if (playerInfo.EquipmentIndex[changeMode - WEAPON_BUTTON_A] != -1)
		{
			if (playerInfo.bulletCurrentCount[changeMode - WEAPON_BUTTON_A] > 0 ||
			    playerInfo.bulletCurrentTotal[changeMode - WEAPON_BUTTON_A] > 0)
			{
				if (isReloading)
				{
					reloadInterrupt = true;
					while (isReloading)
						yield return new WaitForSeconds(Time.deltaTime);
					if (isReloading && Debug.isDebugBuild) Debug.Log ("changeWeaponMode() reloadInterrupt");
				}
				
				lastWeaponMode = weaponMode;
				weaponMode = changeMode;
				if (Debug.isDebugBuild) Debug.Log ("changeWeaponMode weaponMode = " + weaponMode);
				
				// The order matters: setWeaponMode updates the UI and stats for the new mode
				// before the change animation, and checkBullet then starts a reload if the new
				// gun's magazine is empty.
				setWeaponMode ();
				playerChangeWeapon();
				
				if (Debug.isDebugBuild) Debug.Log ("changeWeaponMode checkBullet()");
				checkBullet ();
			}
			else
			{
				if (playerInfo.bulletCurrentCount[changeMode - WEAPON_BUTTON_A] <= 0 &&
				    playerInfo.bulletCurrentTotal[changeMode - WEAPON_BUTTON_A] <= 0)
				{
					showWeaponTips (true, 1);
				}
			}
		}
		else
		{
			showWeaponTips (true, 0);
		}
	}
	
	/// <summary>
	/// Index 2 shows the thrown-grenade count and enables its button. Index 3 shows the current
	/// gun's mounted grenades and hides that button when the count is -1. Other indices show
	/// "loaded/reserve". The caller must pass a slot, not a button index.
	/// </summary>
	public virtual void updateBulletText (int idx)
	{
		if (idx == 2)
		{
			bulletText[idx].text = string.Empty + playerInfo.bulletCurrentCount[idx];
			weaponButton[WEAPON_BUTTON_A + idx].isEnabled = canUseGrenade
					&&
					playerInfo.EquipmentIndex[idx] != -1 &&
					playerInfo.bulletCurrentCount[idx] > 0;
		}
		else if (idx == 3)
		{
			if (grenadeMagazineCount[weaponMode - WEAPON_BUTTON_A] == -1)		// 此工具包無手榴彈
			{
				bulletText[idx].enabled = false;
				weaponButton[WEAPON_GRENADE].gameObject.active = false;
			}
			else
			{
				bulletText[idx].enabled = true;
				weaponButton[WEAPON_GRENADE].gameObject.active = true;
				weaponButton[WEAPON_GRENADE].isEnabled = (grenadeMagazineCount[weaponMode - WEAPON_BUTTON_A] > 0) ? true : false;
				bulletText[idx].text = string.Empty + grenadeMagazineCount[weaponMode - WEAPON_BUTTON_A];
			}
		}
		else
			bulletText[idx].text = playerInfo.bulletCurrentCount[idx] + "/" + playerInfo.bulletCurrentTotal[idx];
	}
	
	/// <summary>
	/// Shoot mode 2 means automatic. Update then keeps the fire flag set while the button is held.
	/// </summary>
	public virtual void checkFireMode () {
		isRepeatFire = (bulletShootMode[weaponMode - WEAPON_BUTTON_A] == 2) ? true : false;
	}
	
	/// <summary>
	/// The sound plays only when a tip appears, not when a visible tip is replaced. Each call
	/// restarts the display timer, so the newest tip stays visible for the full tipsShowTime.
	/// </summary>
	public virtual void showWeaponTips (bool isShow, int TipsIndex) {
		if (!isShowTips && isShow == true) PlayOtherSound(3);
		isShowTips = isShow;
		weaponTips.gameObject.SetActive (isShowTips);
		weaponTips.text = string.Empty;
		if (isShowTips)
		{
			weaponTips.text = Utility.lineWrap(weaponTipsString[(int)ConstInstance.buildLocal][TipsIndex], chars_per_Line, true);
			tipsPasstime = 0;
		}
	}
	
	
	/// <summary>
	/// Drops the aim finger and all movement tracking, and hides the joystick sprite once its intro
	/// blinking is over.
	/// </summary>
	public virtual void ResetLeft() {
		lastLeftFingerId = -1;
		AccumulativeMoveDistance = Vector2.zero;
		lastPosition = Vector2.zero;
		lastdetaPosition = Vector2.zero;
		resetPrecisionCache ();
		if (showTouchPanel && !initShowTouchPanel && guiJoystick.enabled) {
			guiJoystick.enabled = false;
		}
	}
	
	public virtual void ResetRight() {
		lastRightFingerId = -1;
	}
	
	public virtual void resetPrecisionCache () {
		for (int i=0; i<PrecisionCacheCount; i++)
		{
			PrecisionCacheTime[i] = 0.0f;
			// Positions are set to the screen size rather than zero, so a sample left over from
			// before the reset reads as a large jump.
			PrecisionCachePosition[i] = new Vector2((float)Screen.width,(float)Screen.height);
		}
		PrecisionCacheIndex = 0;
	}
	
	/// <summary>
	/// Per-frame driver. It returns immediately while paused or key-locked, so no timers advance
	/// then. Otherwise it runs the joystick hint, timers, grenade and skill countdowns, button
	/// actions, touch aiming, editor mouse input, xplayInput, tip expiry and the automatic reload
	/// check, in that order.
	/// </summary>
	public virtual void Update () {
		
		if (isPause || islockKey) return;
		
		if(controlMode == Game_Control.Touch)
		{
			// During the intro the sprite toggles each time touchPanelPassTime passes 0.3 s, and
			// that time is added to the total. After more than 3 s, about ten toggles, blinking
			// stops and the sprite is hidden.
			if (showTouchPanel && initShowTouchPanel)
			{
				if (!islockKey) touchPanelPassTime += Time.deltaTime;
				if (touchPanelTotalTime > initShowTouchPanelTime)
				{
					initShowTouchPanel = false;
					if (guiJoystick.enabled)
						guiJoystick.enabled = false;
				}
				else
				{
					if (touchPanelPassTime > touchPanelFlashTime)
					{
						touchPanelTotalTime += touchPanelPassTime;
						touchPanelPassTime = 0;
						guiJoystick.enabled = !guiJoystick.enabled;
					}
				}
			}
		}
		
		for (int i=0; i<weaponCoolTime.Length; i++)
			weaponCoolTime[i] += Time.deltaTime;

		// One second after a throw the player returns to the gun. The coroutine sets the counter
		// to -60 at once, so it starts only one time.
		if (isThrowGrenade)
		{	
			throwGrenadeModeCnt += Time.deltaTime;
			if (throwGrenadeModeCnt > 1.0f)						// 人對直升機有輻射效果, 防止開火時正好中芭樂
			{
				StartCoroutine(throwGrenadeResumeWeapon());
			}
		}
		if (isFlashed)
		{
			flashTime -= Time.deltaTime;
			if (flashTime <= 0)
			{
				isFlashed = false;
				flashTime = 0;
			}
		}
		
		// Cooldown counts down from skillTime. For example, with skillTime 5 and 2 s left, the
		// mask fill is 0.4.
		if (isSkillCD == true)
		{
			skillCDTime -= Time.deltaTime;
			if (skillCDTime <= 0)
			{
				isSkillCD = false;
				skillMask.fillAmount = 0;
			}
			else
				skillMask.fillAmount = (skillCDTime / skillTime);
		}
		
		// Only one button action runs per frame, in this priority: fire, reload, grenade throw,
		// the current weapon's button (switch), mounted grenade, skill, and weapon select in
		// Training.
		if (weaponButtonPress[WEAPON_FIRE])
		{
			if (isThrowGrenade == false) FireToAttack();
			else
			{
				// Firing while in grenade mode returns to the gun early, but only once the counter
				// is positive, so not on the same frame as the throw.
				if (throwGrenadeModeCnt > 0)				// 人對直升機有輻射效果, 防止開火時正好中芭樂
					StartCoroutine (throwGrenadeResumeWeapon());
			}
			// 不能連射就快點關Flag
			if (isRepeatFire == false) weaponButtonPress[WEAPON_FIRE] = false;
		}
		else if (weaponButtonPress[WEAPON_RELOAD])
		{
			if (isThrowGrenade == false)
			{
				ReloadToBullet();
				weaponButtonPress[WEAPON_RELOAD] = false;
			}
		}
		else if (weaponButtonPress[WEAPON_BUTTON_C])
		{
			if (canUseGrenade)
			{
				if (playerInfo.EquipmentIndex[WEAPON_BUTTON_C - WEAPON_BUTTON_A] != -1 &&
				    playerInfo.bulletCurrentCount[WEAPON_BUTTON_C - WEAPON_BUTTON_A] > 0)
				{
					if (isCanPlayerFire())
					{
						// The throw flag is cleared only when the throw is allowed, so a held
						// request is retried on later frames until the player can fire.
						ThrowGrenadeToAttack();
						weaponButtonPress[WEAPON_BUTTON_C] = false;
					}
				}
				else
				{
					showWeaponTips (true, 3);
				}
			}
			else
			{
				showWeaponTips (true, 5);
			}
		}
		else if (weaponButtonPress[weaponMode])
		{
			// Pressing the active weapon's own button requests a switch to the other gun.
			weaponButtonPress[weaponMode] = false;
			if (isThrowGrenade == false) SwitchWeaponToChange ();
		}
		else if (weaponButtonPress[WEAPON_GRENADE])
		{
			weaponButtonPress[WEAPON_GRENADE] = false;
			if (isThrowGrenade == false)
			{
				if (grenadeMagazineCount[weaponMode - WEAPON_BUTTON_A] > 0)
				GrenadeFireToAttack ();
				else showWeaponTips (true, 5);
			}
		}
		else if (weaponButtonPress[SKILL])
		{
			weaponButtonPress[SKILL] = false;
			if (isSkillCD == false)
			{
				isSkillCD = true;
				skillCDTime = skillTime;
				// The cooldown starts even when skillValue[0] is 0 and nothing is applied.
				if (skillValue[0] > 0)
					gameControl.hitItem(((DropItem)skillType), null, 0, true, skillValue[0], skillValue[1]);
			}
		}
		else if (ConstInstance.gameMode == GameMode.Training && weaponButtonPress[WEAPON_SELECT])
		{
			weaponButtonPress[WEAPON_SELECT] = false;
			gameControl.openSelectWeaponPage ();
		}
		
		int count = Input.touchCount;
		if(count == 0)
		{
			ResetLeft ();
			ResetRight ();
		}
		else
		{		
			for(int i = 0; i < count; i++)
			{
				// Only the first two touches are read.
				if (i > 1) break;			// 雙手不操作
				
				Touch touch = Input.GetTouch(i);
				
				// The finger holding a UI button (set in setButtonPress) never aims.
				if(lastRightFingerId == touch.fingerId) 
				{	
					continue;
				}
				
				if(controlMode == Game_Control.Touch)
				{
					// In Touch mode a finger becomes the aim finger only if it begins inside the
					// joystick rect. It keeps that role after sliding out.
					if(lastLeftFingerId == -1 && guiJoystick_pixelInset.Contains(touch.position) && touch.phase == TouchPhase.Began)
						lastLeftFingerId = touch.fingerId;
					
					if(lastLeftFingerId == touch.fingerId)
					{       
						if(guiJoystick_pixelInset.Contains(touch.position))
							if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
								lastPosition = touch.position;
						if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
						{
						   	if(guiJoystick_pixelInset.Contains(touch.position))
							{
								if (showTouchPanel && !initShowTouchPanel && guiJoystick.enabled) {
									guiJoystick.enabled = false;
								}
								// With a shake level above 0, the movement is accumulated and the
								// aim moves once the total passes the threshold. For example,
								// level 2 with a threshold of 0.75 px needs more than 1.5 px
								// (before screen scaling). A Began touch always moves the aim.
								if (ConstInstance.getShakeLevel() > 0)
								{
									lastdetaPosition = touch.position - lastPosition;
									lastPosition = touch.position;
									AccumulativeMoveDistance += lastdetaPosition;
									if(touch.phase == TouchPhase.Began || AccumulativeMoveDistance.magnitude > (MinmumTouchMoveDistance * ConstInstance.getShakeLevel()))
									{
										// Removing the rect offset and multiplying by the
										// sensitivity maps the small joystick rect onto the full
										// screen. For example, a touch at (200.5,124) with offset
										// (10,10) and sensitivity 2.1 aims at about (400,239).
										setAimPosition((touch.position - TouchRect_Offset) * sensitivityValue);
										AccumulativeMoveDistance = Vector2.zero;
									}
								}
								else
								{
									setAimPosition((touch.position - TouchRect_Offset) * sensitivityValue);
								}
							}
							else
							{
								if (showTouchPanel && !initShowTouchPanel && !guiJoystick.enabled) {
									guiJoystick.enabled = true;
								}
								// Outside the rect the aim is pinned to the rect border along the
								// centre-to-finger line, and the sprite is shown to mark the area.
								// A zero result from getTouchFixPostion leaves the aim where it
								// was.
								if (fixTouchPostion)
								{
									Vector2 fixAimOffset = getTouchFixPostion(guiJoystick_pixelInset, touch.position);
									if (fixAimOffset != Vector2.zero)
									{
										if (ConstInstance.getShakeLevel() > 0)
										{
											lastdetaPosition = fixAimOffset - lastPosition;
											lastPosition = fixAimOffset;
											AccumulativeMoveDistance += lastdetaPosition;
											if(touch.phase == TouchPhase.Began || AccumulativeMoveDistance.magnitude > (MinmumTouchMoveDistance * ConstInstance.getShakeLevel()))
											{
												setAimPosition((fixAimOffset - TouchRect_Offset) * sensitivityValue);
												AccumulativeMoveDistance = Vector2.zero;
											}
										}
										else
										{
											setAimPosition((fixAimOffset - TouchRect_Offset) * sensitivityValue);
										}
									}
								}
							}
						}	// touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved
						else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
							ResetLeft ();
							continue;
						}
					}	// lastLeftFingerId == touch.fingerId
				}	// ControlMode.Touch
				else
				{
					// In Relative mode the first finger anywhere becomes the aim finger.
					if(lastLeftFingerId == -1)
						lastLeftFingerId = touch.fingerId;
					
					if(lastLeftFingerId == touch.fingerId)
					{
						// Every frame of the aim finger is logged to the ring buffer, whatever its
						// phase, so CalcPrecisionValue can measure recent speed.
						PrecisionCacheTime[PrecisionCacheIndex] = Time.realtimeSinceStartup;
						PrecisionCachePosition[PrecisionCacheIndex] = touch.position;
						PrecisionCacheIndex = (PrecisionCacheIndex + 1) % PrecisionCacheCount;
						
						if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
							lastPosition = touch.position;
						
						else if (touch.phase == TouchPhase.Moved)
						{	
							lastdetaPosition = touch.position - lastPosition;
							lastPosition = touch.position;
							AccumulativeMoveDistance += lastdetaPosition;
							// Relative movement: each Moved delta is multiplied by the sensitivity
							// and the speed-based damping factor, and the result offsets the aim,
							// which setAimPosition then clamps to the screen.
							setAimPositionOffset (AccumulativeMoveDistance * sensitivityValue * CalcPrecisionValue());
							AccumulativeMoveDistance = Vector2.zero;
	
						}	// touch.phase == TouchPhase.Moved
						else if (touch.phase == TouchPhase.Ended  || touch.phase == TouchPhase.Canceled)
						{
							ResetLeft ();
							continue;
						}	// touch.phase == TouchPhase.Ended  || touch.phase == TouchPhase.Canceled
					}	// lastLeftFingerId == touch.fingerId
				}	// ControlMode.Relative	// 使用光學點移動時
			}	// count loop
		}	// count != 0		// 有手指在螢幕上
		
		// Mouse controls run only in the editor. The cursor position is the aim; left button fires
		// (held for automatic weapons), Fire2 throws a grenade, middle button fires the mounted
		// grenade, E switches and R reloads.
		switch (Application.platform)
		{
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsEditor:
		{
			Vector2 mousePosition = (Vector2)Input.mousePosition;
			if (mousePosition.x > Screen.width || mousePosition.y > Screen.height)
				break;
			setAimPosition (mousePosition);
			if (Input.GetKey(KeyCode.Mouse0))
			{
				if (isThrowGrenade == false) {
					if (isRepeatFire || (isRepeatFire == false && Input.GetKeyDown(KeyCode.Mouse0))) FireToAttack();
				}
				else
				{
					if(throwGrenadeModeCnt > 0)					// 人對直升機有輻射效果, 防止開火時正好中芭樂
						StartCoroutine (throwGrenadeResumeWeapon());
				}
			}
			else if (Input.GetButtonDown ("Fire2"))
			{
				if (isCanPlayerFire())
				{
					if (canUseGrenade)
					{
						if (playerInfo.EquipmentIndex[WEAPON_BUTTON_C - WEAPON_BUTTON_A] != -1 &&
					    	playerInfo.bulletCurrentCount[WEAPON_BUTTON_C - WEAPON_BUTTON_A] > 0)
							ThrowGrenadeToAttack();
						else
							showWeaponTips (true, 3);
					}
					else
						showWeaponTips (true, 5);
				}
			}
			else if (Input.GetKeyDown (KeyCode.Mouse2) && isThrowGrenade==false)
			{
				if (grenadeMagazineCount[weaponMode - WEAPON_BUTTON_A] > 0)
					GrenadeFireToAttack ();
				else showWeaponTips (true, 5);
			}
			if (Input.GetKeyDown (KeyCode.E) && isThrowGrenade==false) SwitchWeaponToChange();
			if (Input.GetKeyDown (KeyCode.R) && isThrowGrenade==false) ReloadToBullet();
			break;
		}
		}		// end switch (Application.platform)

		//Xperia Play key code-------------------------------------------------------------
		if (xplayInput != null)
		{
			//move aiming cursor.
			Vector2 xpStickVectorPos = xplayInput.GetLeftStickVectorPos();
			// A non-zero left-stick vector moves the aim directly. Otherwise the key states 1 and
			// 2 move it up or down and 8 and 4 move it right or left, each by MovePos.
			if(xpStickVectorPos != Vector2.zero)
			{
				setAimPositionOffset (xpStickVectorPos);
			}
			else
			{
				bool shiftStep = false;
				Vector2 ShiftVector = new Vector2();
				if (xplayInput.GetKeyState (1))
				{
					shiftStep = true;	ShiftVector.y = ShiftVector.y + xplayInput.MovePos.y;
				}
				else if (xplayInput.GetKeyState (2))
				{
					shiftStep = true;	ShiftVector.y = ShiftVector.y - xplayInput.MovePos.y;
				}
				if (xplayInput.GetKeyState (8))
				{
					shiftStep = true;	ShiftVector.x = ShiftVector.x + xplayInput.MovePos.x;
				}
				else if (xplayInput.GetKeyState (4))
				{
					shiftStep = true;	ShiftVector.x = ShiftVector.x - xplayInput.MovePos.x;
				}
				if (shiftStep)
				{
					setAimPositionOffset (ShiftVector);
				}
			}
			
			// weapon control
			if (xplayInput.GetKeyState (1024))
			{
				FireToAttack();
			}
			
			// Three different key codes all request a weapon switch.
			if(xplayInput.GetKeyState (2048)  ||
			   xplayInput.GetKeyState (128)  ||
			   xplayInput.GetKeyState (256)
			   ){
				SwitchWeaponToChange ();
			}
			if (xplayInput.GetKeyState (4096))
			{
				ReloadToBullet ();
			}
			if (xplayInput.GetKeyState (512))
			{
				if (canUseGrenade)
				{
					if (playerInfo.EquipmentIndex[WEAPON_BUTTON_C - WEAPON_BUTTON_A] != -1 &&
					    playerInfo.bulletCurrentCount[WEAPON_BUTTON_C - WEAPON_BUTTON_A] > 0)
					ThrowGrenadeToAttack();
					else
						showWeaponTips (true, 3);
				}
				else
					showWeaponTips (true, 5);
			}
		}
		//Xperia Play key code end-----------------------------------------------------------
		
		if(accuracyCtrScript)
			aimCtrScript.setOffsetPos(accuracyCtrScript.deviationAimPos);
		
		// Tips expire after tipsShowTime seconds.
		if (isShowTips) {
			tipsPasstime += Time.deltaTime;
			
			if (tipsPasstime > tipsShowTime) {
				showWeaponTips (false, 0);
			}
		}
		//檢查自動上彈
		int idx = weaponMode - WEAPON_BUTTON_A;
		// Auto reload: once flagged, a reload starts on any frame when none is running, the
		// magazine is below capacity and reserve ammo remains.
		if (!isReloading && bulletAutoReload[idx] == true &&
		    playerInfo.bulletCurrentCount[idx] < bulletMagazineCountTotal[idx] &&
		    playerInfo.bulletCurrentTotal[idx] > 0)
			StartCoroutine (reloadBullet ());

	}	// end of update()

	// 50ms的移動量修正
	public virtual float CalcPrecisionValue () {
		// Damping factor for Relative aiming, 1 when the shake filter is off. It walks back from
		// the newest sample to the first one more than 0.05 s older, then scales that movement to
		// a 0.05 s window and lerps from PrecisionEffectValue[shakeLevel] up to 1 across 2 to 10
		// px. For example, at level 2 with 6 px per window, t = (6 - 2) / 8 = 0.5 and the factor
		// is Lerp(0.5, 1, 0.5) = 0.75.
		float result = 1.0f;
		
		if (ConstInstance.getShakeLevel () > 0)
		{
			int i;
			// PrecisionCacheIndex points at the next write, so one step back is the newest sample.
			// Adding the count before the modulo keeps the index non-negative.
			int PrecisionCacheIndexTmp = ((PrecisionCacheIndex-1)+PrecisionCacheCount) % PrecisionCacheCount;
			float passTime = PrecisionCacheTime[PrecisionCacheIndexTmp];
			Vector2 movePosition = PrecisionCachePosition[PrecisionCacheIndexTmp];
			for (i=0; i<PrecisionCacheCount; i++)
			{
				PrecisionCacheIndexTmp = ((PrecisionCacheIndexTmp-1)+PrecisionCacheCount) % PrecisionCacheCount;
				if (passTime - PrecisionCacheTime[PrecisionCacheIndexTmp] > PrecisionTimePeriod)
				{
					passTime -= PrecisionCacheTime[PrecisionCacheIndexTmp];
					movePosition -= PrecisionCachePosition[PrecisionCacheIndexTmp];
					if (passTime != 0)
						movePosition = movePosition * PrecisionTimePeriod / passTime;
					else if (Debug.isDebugBuild) Debug.LogWarning ("passTime=0");
					break;
				}
			}
			// Mathf.Lerp clamps t, so slow movement gets the full damping and anything above the
			// maximum distance is undamped.
			result = Mathf.Lerp (PrecisionEffectValue[ConstInstance.getShakeLevel ()], 1.0f, (movePosition.magnitude - PrecisionMinmumDistance) / (PrecisionMaxmumDistance - PrecisionMinmumDistance));
		}
		return result;
	}
	
	/// <summary>
	/// Coroutine that refills the current gun's magazine. It exits without doing anything when the
	/// player cannot reload, in grenade mode, when another reload is running, when the magazine is
	/// full or when the reserve is empty. The wait counts real time multiplied by timeScale, so
	/// slow motion changes it like game time. reloadInterrupt, set by a switch or a shotgun shot,
	/// ends it early without adding ammo.
	/// </summary>
	public virtual IEnumerator reloadBullet ()
	{
		if (!isCanPlayerReload()) yield break;
		if (weaponMode == WEAPON_BUTTON_C) yield break;
		
		int idx = weaponMode - WEAPON_BUTTON_A;
		if (isReloading || playerInfo.bulletCurrentCount[idx] == bulletMagazineCountTotal[idx])
		{ // 如果經過重新叫彈後, 發現已經是重新整個打開彈匣, 就出現錯誤警告, 加上這行就解決
			if (isReloading && Debug.isDebugBuild) Debug.Log ("Process another reload");
			yield break;
		}
		
		if (playerInfo.bulletCurrentTotal[idx] == 0)
		{
			// 若無後備彈匣 , 則不能上彈
			yield break;
		}
		isReloading = true;
		
		if (isPlayerScript())
		{
			// Magazine weapons play the normal reload. Per-shell weapons play the shotgun reload,
			// flagged as the final shell when one more fills the magazine.
			if (bulletMagazineCountTotal[idx] == bulletMagazineCount[idx])
			{
				playerScript.aniPlayReload (bulletReloadTime[idx]);
			}
			else
			{
				playerScript.aniPlayReloadShotgun (bulletReloadTime[idx], (playerInfo.bulletCurrentCount[idx] + 1 == bulletMagazineCountTotal[idx]) ? true : false);
			}
		}
		
		animatedTextureUV.animateOnce(bulletReloadTime[idx]);
		reloadAnimation.active = true;
		
		// Cleared only now, so an interrupt requested before this point is discarded.
		reloadInterrupt = false;
		float waitTime = 0;
		float reloadTime = bulletReloadTime[idx];
		
		if (Debug.isDebugBuild) Debug.Log ("reloadTime = " + reloadTime + "   , reload realtime = " + (reloadTime / Time.timeScale) + " , idx:" + idx);
		float reloadStartRealtime = Time.realtimeSinceStartup;
		while (reloadInterrupt == false && waitTime < reloadTime)
		{
			float stepRealtime = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(Time.deltaTime);
			stepRealtime = (Time.realtimeSinceStartup - stepRealtime) * Time.timeScale;
			waitTime += stepRealtime;
		}
		if (Debug.isDebugBuild) Debug.Log ("realtime = " + (Time.realtimeSinceStartup - reloadStartRealtime));
		
		reloadAnimation.active = false;
		
		if (reloadInterrupt == true)
		{
			bulletAutoReload[idx] = false;
			isReloading = false;
			yield break;
		}
		// A magazine weapon adds what fits, limited by the reserve. For example, capacity 30, 12
		// loaded and 10 in reserve adds 10. A per-shell weapon adds one shell and stops auto
		// reload when full; otherwise Update starts the next shell.
		int fillcount = 0;
		if (bulletMagazineCountTotal[idx] == bulletMagazineCount[idx])
		{
			fillcount = Mathf.Min(bulletMagazineCountTotal[idx] - playerInfo.bulletCurrentCount[idx], playerInfo.bulletCurrentTotal[idx]);
			playerInfo.bulletCurrentCount[idx] = playerInfo.bulletCurrentCount[idx] + fillcount;
		}
		else
		{
			fillcount = Mathf.Min(bulletMagazineCount[idx], playerInfo.bulletCurrentTotal[idx]);
			playerInfo.bulletCurrentCount[idx] = playerInfo.bulletCurrentCount[idx] + fillcount;
			if (playerInfo.bulletCurrentCount[idx] == bulletMagazineCountTotal[idx])
				bulletAutoReload[idx] = false;
		}
		// Pistols and any weapon in Training do not use up reserve ammo.
		if (animatorName[weaponMode - WEAPON_BUTTON_A] != "Pistol" && ConstInstance.gameMode != GameMode.Training)
			playerInfo.bulletCurrentTotal[idx] = playerInfo.bulletCurrentTotal[idx] - fillcount;

		updateBulletText (idx);
		isReloading = false;
	}

	/// <summary>
	/// Returns true when the current slot has a loaded round. With an empty magazine it starts an
	/// auto reload if reserve remains. Otherwise it shows tip 2 and switches guns, but never from
	/// grenade mode.
	/// </summary>
	public virtual bool checkBullet ()
	{
		int idx = weaponMode - WEAPON_BUTTON_A;
		if (playerInfo.bulletCurrentCount[idx] <= 0)
		{
			if (playerInfo.bulletCurrentTotal[idx] > 0)
			{
				bulletAutoReload[idx] = true;
				StartCoroutine (reloadBullet ());
			}
			else
			{
				if (weaponMode != WEAPON_BUTTON_C)
				{
					showWeaponTips (true, 2);
					StartCoroutine (changeWeaponMode ());
				}
			}
			return false;
		}
		else
		{
			return true;
		}
	}
	
	// 如果是 SHOT GUN 且在 RELOAD 時被使用 , 則中斷 RELOAD
	public virtual IEnumerator checkReloadInterrupt (int _idx)
	{
		// A shot fired during a shotgun reload ends the reload. After the reload coroutine exits,
		// the magazine is checked again so an empty one starts reloading.
		if (animatorName[_idx] == "Shotgun")
		{
			reloadInterrupt = true;
			if (Debug.isDebugBuild) Debug.Log (" 散彈槍 - doAttack() reloadInterrupt");
			while (isReloading) yield return new WaitForSeconds(Time.deltaTime);
			checkBullet ();
		}
	}
	
	/// <summary>
	/// Performs one attack with the current weapon and returns whether it happened. It checks, in
	/// order: magazine weapons cannot fire while reloading (per-shell ones can); the shoot interval
	/// must have passed; a round must be loaded; and for guns the player must be able to fire,
	/// which the shot animation may still refuse. It then spends ammo, raycasts, updates labels and
	/// triggers any follow-up reload or switch.
	/// </summary>
	public virtual bool doAttack() {
		
		int idx = weaponMode - WEAPON_BUTTON_A;
		
		if (isReloading == true && bulletMagazineCountTotal[idx] == bulletMagazineCount[idx] && weaponMode != WEAPON_BUTTON_C) return false;
		// 如果武器冷卻時間還沒到 , 則不能射擊
		if (gameControl != null)
		{
			if (weaponCoolTime[idx] < weaponShootTime[idx]) return false;
		}
		else
		{
			if (weaponCoolTime[idx] < weaponShootTime[idx]) return false;
		}

		if (!checkBullet ()) return false;
		StartCoroutine (checkReloadInterrupt (idx));
		
		if (weaponMode != WEAPON_BUTTON_C)
		{
			if (isCanPlayerFire() || reloadInterrupt)
			{ // 能開火 或 在 reload 中斷時做一次開火
				// Shoot kinds below 4 are hitscan guns. Firing the last loaded round with reserve
				// left plays the shot with false, which differs from the other shots.
				if (bulletShootKind[idx] < 4)
					if (playerInfo.bulletCurrentCount[idx] == 1 && playerInfo.bulletCurrentTotal[idx] > 0)
					{
						if(playerScript.aniPlayShot (false) == false)
						{ // 開火對射擊動畫有影響
							return false;
						}
					}
					else
					{
						if(playerScript.aniPlayShot () == false)
						{ // 開火對射擊動畫有影響
							return false;
						}
					}
			}
			else
			{
				return false;
			}
		}
		// The interval timer restarts only after every gate has passed, so refused attempts do not
		// delay the next shot.
		weaponCoolTime[idx] = 0;

		if (playerInfo.bulletCurrentCount[idx] <= 0)
		{
			if (playerInfo.bulletCurrentTotal[idx] > 0)
			{
				StartCoroutine (reloadBullet ());
			}
			else
			{
				if (weaponMode == WEAPON_BUTTON_A)
				{ // 芭樂的判斷在 setWeaponMode(), changeWeaponMode() 函式中
					showWeaponTips (true, 2);
					StartCoroutine (changeWeaponMode ());
				}
			}
		}
		
		if(accuracyCtrScript)
			accuracyCtrScript.GetAimDeviationPos ();
		
		// Slot 2 (thrown grenade) is not decremented by useBullet.
		if (idx != 2) useBullet (idx);
		if (gameControl != null) gameControl.updateShot();
		
		int hitCount = 0;
		int killCount = 0;			// how many enemy is killed in one fire action
		int[] result = new int[2];
		
		float calcDamage = damage;
		// Power-up adds a multiple of the base damage. For example, damage 100 with a number of
		// 0.5 gives 150.
		if (gameControl.getPowerUpMode ()) calcDamage += (damage*gameControl.getPowerUpModeNumber());
		if (weaponMode == WEAPON_BUTTON_A || weaponMode == WEAPON_BUTTON_B)	// 槍
		{
			// In sniper mode shots go from the sniper view's corner, which FireOneShot shifts by
			// half the view size to its centre. Otherwise they go from the aim cursor, plus any
			// accuracy deviation.
			if (isSniperMode)
			{	// Sniper zoom camera
				aimsave.x = sniperCamera.pixelRect.x;
				aimsave.y = sniperCamera.pixelRect.y;
			}
			else
			{
				aimsave.x = aimCurserPos.x;
				aimsave.y = aimCurserPos.y;
			}
			if(accuracyCtrScript)
			{
				aimsave.x += accuracyCtrScript.hitPos.x;
				aimsave.y += accuracyCtrScript.hitPos.y;
			}
			
			int bulletShotCount = 1;
			// Pellet pattern: shot 0 hits the aim point, shots 1 to 4 are offset by the deviation
			// to the right, left, up and down, and shots from 5 on land randomly within plus or
			// minus deviation times the shot number. Multi-pellet weapons use a damage rate of 1.5
			// instead of 1.
			if (bulletShootKind[idx] < 4)
			{
				if (bulletShootCnt[idx] != -1) bulletShotCount = bulletShootCnt[idx];
				for (int s=0; s<bulletShotCount; s++)
				{
					Vector2 bulletPointVector = new Vector2(aimsave.x, aimsave.y);
					if (s>0 && s<5)
					{
						if (s == 1) bulletPointVector.x = bulletPointVector.x + bulletShootDeviation[idx];
						else if (s == 2) bulletPointVector.x = bulletPointVector.x - bulletShootDeviation[idx];
						else if (s == 3) bulletPointVector.y = bulletPointVector.y + bulletShootDeviation[idx];
						else if (s == 4) bulletPointVector.y = bulletPointVector.y - bulletShootDeviation[idx];
					}
					else if (s>4)
					{
						bulletPointVector.x = aimsave.x + UnityEngine.Random.Range (-bulletShootDeviation[idx]*s, bulletShootDeviation[idx]*s);
						bulletPointVector.y = aimsave.y + UnityEngine.Random.Range (-bulletShootDeviation[idx]*s, bulletShootDeviation[idx]*s);
					}
					
					result = FireOneShot(bulletPointVector, range, force, calcDamage, weaponPower[idx], weaponPowerReduction[idx], hitFlyPower[idx], (bulletShotCount<=1)?1.0f:1.5f);
					hitCount += result[0];
					killCount += result[1];
				}
				if (gameControl != null) gameControl.updateHit(((hitCount > 0) ? true : false));
			}
			else		// 地面射擊, 例如坦克之類
			{
				// Shoot kinds 4 and above fire a projectile through the other FireOneShot, with
				// kind 4 treated as a rocket.
				FireOneShot(range, force, calcDamage, bulletShootKind[idx] == 4, false);
				
			}
			startFireAnimation();		// 開火時有的一些動作，像是水花之類的
		}
		else if (weaponMode == WEAPON_BUTTON_C)	// 手榴彈, 空中射擊
		{
			FireOneShot(range, force, calcDamage, bulletShootKind[idx] == 4, false);
		}
		updateBulletText (idx);
		if (playerInfo.bulletCurrentCount[idx] <= 0 && playerInfo.bulletCurrentTotal[idx] > 0)
			playerScript.bodyScript.weaponFireOver ();							// 開槍後清掉全部子彈時的動畫
		
		checkBullet();
		
		aimCtrScript.setAimStability(aimCtrScript.stabilityRange);
		return true;
	}


	/// <summary>
	/// Hitscan shot returning {hits, kills}. It raycasts all colliders up to range on fireLayerMask
	/// in RaycastSorter order. A Floor hit after the first stops penetration, CharacterController
	/// hits are skipped, and each remaining hit spends the power that HitGameObject reports until
	/// none is left. A second pass over all hits clears enemy hit flags and registers item hits,
	/// playing the sound of only the first item.
	/// </summary>
	public virtual int[] FireOneShot (Vector2 fireaim, float range, float force, float damage, float power, float powerReduction, int hit_Fly_Power, float damage_rate) {
		Ray ray;
		
		// In sniper mode fireaim is the sniper view's lower-left corner, so half the view size is
		// added to aim through its centre.
		if (isSniperMode)
			ray = Camera.main.ScreenPointToRay (new Vector2 (fireaim.x + sniperCamera.pixelRect.width/2, fireaim.y + sniperCamera.pixelRect.height/2));
		else 
			ray = Camera.main.ScreenPointToRay (new Vector2 (fireaim.x, fireaim.y));
		
		float powerLeft = power;
		int[] result = new int[2];
		RaycastHit[] hits = Physics.RaycastAll (ray, range, fireLayerMask.value);
		System.Array.Sort(hits, new RaycastSorter());
		
		for (int i=0; i<hits.Length ; i++)
		{
			// A floor hit is allowed as the first hit, so a shot into the ground still applies its
			// force and damage.
			if (i > 0)
			{	// 如果子彈射在地板上 , 中斷
				GameObject hitGO = hits[i].transform.gameObject;
				if (hitGO.layer == LayerMask.NameToLayer ("Floor")) {
					break;
				}
			}
			
			if (hits[i].rigidbody)
				hits[i].rigidbody.AddForceAtPosition (force*ray.direction, hits[i].point);
			
			CharacterController playerCC = hits[i].transform.GetComponent (typeof(CharacterController)) as CharacterController;
			if (playerCC != null)
			{
				continue;
			}
			
			int[] hitResult = weaponMgrScript.HitGameObject (hits[i], (int)damage, powerLeft, powerReduction, damage_rate, 2.0f, (float)hit_Fly_Power);
			
			powerLeft -= hitResult[0];
			result[0] += hitResult[1];
			result[1] += hitResult[2];
			
			if (powerLeft <= 0)
				break;
		}
		bool itemSoundPlayed = false;
		for (int i=0; i<hits.Length; i++)
		{
			if (hits[i].transform.root.gameObject.layer == LayerMask.NameToLayer ("Enemy"))
			{	// let last enemy play 悲鳴 when bullet hit wall or floor.
				hpScript = hits[i].transform.root.transform.GetComponent(typeof(ModelHP)) as ModelHP;
				if (hpScript != null) hpScript.setIsHit(false);
			}
			else if (hits[i].transform.gameObject.layer == LayerMask.NameToLayer ("Item"))
			{
				itemHandler = hits[i].transform.GetComponent (typeof(ItemHandler)) as ItemHandler;
				if (itemHandler != null)
				{
				    gameControl.hitItem (itemHandler.setHit (), itemHandler.gameObject, itemHandler.GetMoney ());
					if (itemSoundPlayed == false)
					{
						itemSoundPlayed = true;
						AudioDynamicObject audioDynamicObj = hits[i].transform.GetComponent ("AudioDynamicObject") as AudioDynamicObject;
						audioDynamicObj.PlaySound();
					}
				}
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Projectile launch towards the first hit with a positive distance, or towards full range when
	/// nothing is hit. A thrown grenade (isrocket false) needs the grenade-throw check, and damage
	/// at or below Grenade_Damage_Min also starts a flash lasting that many seconds. Rockets and
	/// mounted grenades need the fire check. The return value is always false, and callers ignore
	/// it.
	/// </summary>
	public virtual bool FireOneShot (float range, float force, float damage, bool isrocket, bool is_gun_grenade) {
		Ray ray;
		if (isSniperMode)
			ray = Camera.main.ScreenPointToRay (new Vector2 (sniperCamera.pixelRect.x + sniperCamera.pixelRect.width/2, sniperCamera.pixelRect.y + sniperCamera.pixelRect.height/2));
		else 
			ray = Camera.main.ScreenPointToRay (new Vector2 (aimCurserPos.x, aimCurserPos.y));
		
		RaycastHit[] hits = Physics.RaycastAll (ray, range, fireLayerMask.value);
		System.Array.Sort(hits, new RaycastSorter());

		float hitDistance = 0;
		for (int i=0; i<hits.Length ; i++)
		{
			if (hits[i].distance <= 0) continue;
			hitDistance = hits[i].distance;
			break;
		}
		if (hitDistance == 0) hitDistance = range;
		
		if(isrocket == false){	// 芭樂
			if(isCanPlayerThrowGrenade()){	// 不能火箭砲近距離發射
				playerScript.aniPlayShot((int) damage, ray.GetPoint(hitDistance), isrocket);
			}else{
				return false;
			}
			if (damage <= LevelData.Grenade_Damage_Min)		// 無煙彈 else 正常
			{
				isFlashed = true;
				flashTime = damage;
			}
		}else{			// 火箭砲
			if(isCanPlayerFire())	// 不能火箭砲射出去
			{
				if (is_gun_grenade)
					playerScript.aniPlayShotGrenade((int)damage, ray.GetPoint(hitDistance));
				else
					playerScript.aniPlayShot((int) damage, ray.GetPoint(hitDistance), isrocket);
			}
			else{
				return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Takes one round from the slot. Nothing is taken in ammo-unlimited mode, or in Training for a
	/// weapon whose reload time is -1. Without a gameControl it always takes one.
	/// </summary>
	public virtual void useBullet (int _idx)
	{
		if (gameControl != null)
		{
			if (!gameControl.getAmmoUnlimitedMode () && !(ConstInstance.gameMode == GameMode.Training && bulletReloadTime[weaponMode - WEAPON_BUTTON_A] == -1))
				playerInfo.bulletCurrentCount[_idx] = playerInfo.bulletCurrentCount[_idx] - 1;
		}
		else
			playerInfo.bulletCurrentCount[_idx] = playerInfo.bulletCurrentCount[_idx] - 1;
	}

	
	
	/// <summary>
	/// Pausing hides the sniper view. ResumeAim restores it through setAimMode after unpausing,
	/// because setAimVisible does nothing while paused.
	/// </summary>
	public virtual void PauseAim () {
		Pause ();
		CloseShowAim ();		
	}
	
	public virtual void ResumeAim () {
		Resume ();
		setAimMode ();
	}
	
	public virtual void CloseShowAim() {
		if (sniperCamera != null)
			sniperCamera.enabled = false;
		if (sniperAimCurser != null)
			sniperAimCurser.enabled = false;
	}
	
	public virtual void Pause () {
		isPause = true;
	}
	
	public virtual void Resume () {
		isPause = false;
	}
	
	/// <summary>
	/// Takes an object, so the argument must be a boxed bool or the cast throws.
	/// </summary>
	public virtual void lockKey(object isLock)
	{
		islockKey = (bool) isLock;
	}
	
	
	//開火動畫(射擊、狙擊瞄準頭部降低)
	public virtual void startFireAnimation()
	{
		// In sniper mode a shot kicks the view upward by a random 0 to SniperAnimationOffset px.
		// Any earlier kick is undone first so offsets do not pile up.
		if (isSniperMode) 
		{
			if (isFireAnimation)
				stopFireAnimation();
			fireAnimationShift.y = UnityEngine.Random.Range (0.0f, SniperAnimationOffset);
			setAimPositionOffset (fireAnimationShift);
		}
		
		isFireAnimation = true;
		fireAnimationDeltaTime = 0;
	}
	
	/// <summary>
	/// Undoes whatever kick remains, so the sniper aim returns to where it was before the shot.
	/// </summary>
	public virtual void stopFireAnimation()
	{
		isFireAnimation = false;
		if (isSniperMode)
		{
			setAimPositionOffset (-fireAnimationShift);
			fireAnimationShift = Vector2.zero;
		}
	}
	
	/// <summary>
	/// Each call removes the fraction elapsed/period of the remaining kick and moves the aim back
	/// by the same amount. After fireAnimationPeriod (0.2 s) the rest is removed at once.
	/// </summary>
	public virtual void playFireAnimation()
	{
		if (isSniperMode) {
			Vector2 phase = Vector2.Lerp (Vector2.zero, fireAnimationShift, fireAnimationDeltaTime / fireAnimationPeriod);
			fireAnimationShift -= phase;
			
			fireAnimationDeltaTime += Time.deltaTime;
			if (fireAnimationDeltaTime > fireAnimationPeriod)
				stopFireAnimation();
			else
				setAimPositionOffset(-phase);
				
		} else {
			fireAnimationDeltaTime += Time.deltaTime;
			if (fireAnimationDeltaTime > fireAnimationPeriod)
				stopFireAnimation();
		}
	}
	
	protected bool isFireAnimation;
	protected float fireAnimationPeriod = 0.2f;
	protected float fireAnimationDeltaTime;
	protected float fireAnimationScale = 1.2f;
	protected Vector2 fireAnimationShift;
	protected float SniperAnimationOffset = 10.0f;

	/// <summary>
	/// Enters sniper mode when the current slot's isSinper is 1. The aim is carried over from the
	/// previous mode, and the slot's scope sprite is applied when one is set.
	/// </summary>
	public virtual void setAimMode()
	{
		bool last_isSniperMode = isSniperMode;
		isSniperMode = (isSinper[weaponMode - WEAPON_BUTTON_A] == 1) ? true : false;
		setAimVisible();
		setAimPosition(last_isSniperMode);
		if (sniperTexture[weaponMode - WEAPON_BUTTON_A] != null)
		{
			sniperAimCurser.spriteName = sniperTexture[weaponMode - WEAPON_BUTTON_A];
			sniperAimCurser_In.spriteName = sniperTexture[weaponMode - WEAPON_BUTTON_A];
		}
	}
	
	public virtual void setAimVisible()
	{	
		if(isPause)	return;
		if(sniperCamera)
		{
			sniperCamera.enabled = isSniperMode;
			sniperAimCurser.enabled = isSniperMode;
		}
		aimCtrScript.showAim(!isSniperMode);
		accuracyCtrScript.setEnable(!isSniperMode);
	}

	/// <summary>
	/// Scope sprite name per gun slot. A null entry keeps the current sprite.
	/// </summary>
	public string[] sniperTexture = new string[2];
	public Vector2 aimCurserPos;
	public Camera sniperCamera;
	public UISprite sniperAimCurser;
	public UISprite sniperAimCurser_In;
	public GameObject sniperDummy;

	private Vector2 NGUI_Offset;
	private float NGUI_ScaleX;
	private float NGUI_ScaleY;
	/// <summary>
	/// Moves the aim into the new mode. Leaving sniper mode converts the scope cursor's UI position
	/// back to screen pixels, the inverse of (pixel + offset) * scale; for example, local (0,0) at
	/// scale 1 on an 800x480 screen gives (400,240). Otherwise aimCurserPos is reapplied, except
	/// before any weapon change has happened (lastWeaponMode 0).
	/// </summary>
	public virtual void setAimPosition(bool last_isSniperMode)
	{
		if (last_isSniperMode)
		{
			if (sniperCamera)
				setAimPosition(new Vector2(sniperAimCurser.transform.localPosition.x, sniperAimCurser.transform.localPosition.y) / NGUI_ScaleY - NGUI_Offset);
		}
		else if(lastWeaponMode != 0)
		{
			setAimPosition (new Vector2 (aimCurserPos.x, aimCurserPos.y));
		}
	}

	/// <summary>
	/// Offsets from the scope cursor in sniper mode, or from aimCurserPos otherwise, then applies
	/// the result through setAimPosition, including its clamping.
	/// </summary>
	public virtual void setAimPositionOffset (Vector2 offset)
	{
		if (isSniperMode)
			setAimPosition(offset + (new Vector2(sniperAimCurser.transform.localPosition.x, sniperAimCurser.transform.localPosition.y) 
				/ NGUI_ScaleY - NGUI_Offset));
		else
			setAimPosition(offset + new Vector2 (aimCurserPos.x, aimCurserPos.y));
	}
	
	/// <summary>
	/// Applies an aim point in screen pixels. In sniper mode it is clamped so the sniper view stays
	/// on screen, the view's pixel rect is centred on it, and the scope cursor and sniperDummy
	/// follow before the sniper camera looks at the dummy. Outside sniper mode the point is clamped
	/// to the screen only in Relative mode or while the xplayInput stick or move keys are active,
	/// and it becomes aimCurserPos. Both modes then update the crosshair and the look-at target.
	/// </summary>
	public virtual void setAimPosition(Vector2 aimPivot)
	{
		if (isSniperMode)
		{
			aimPivot = fixAimPosition(aimPivot, new Rect(sniperCamera.pixelRect.width / 2, sniperCamera.pixelRect.height / 2,
				Screen.width - (sniperCamera.pixelRect.width / 2), Screen.height - (sniperCamera.pixelRect.height / 2)));
			
			Vector3 position_tmp_x = sniperAimCurser.transform.localPosition;
			position_tmp_x.x = (aimPivot.x + NGUI_Offset.x)*NGUI_ScaleY;
			sniperAimCurser.transform.localPosition = position_tmp_x;
			
			Vector3 position_tmp_y = sniperAimCurser.transform.localPosition;
			position_tmp_y.y = (aimPivot.y + NGUI_Offset.y)*NGUI_ScaleY;
			sniperAimCurser.transform.localPosition = position_tmp_y;
			
			// according Camera width position
			Rect position_Camera_tmp = sniperCamera.pixelRect;
			position_Camera_tmp.x = aimPivot.x - (sniperCamera.pixelRect.width/2);
			sniperCamera.pixelRect = position_Camera_tmp;
			
			Rect position_Camera_y = sniperCamera.pixelRect;
			position_Camera_y.y = aimPivot.y - (sniperCamera.pixelRect.height/2);
			sniperCamera.pixelRect = position_Camera_y;
			
			// to Ngui
			Vector3 worldAimPosition = Camera.main.ScreenToWorldPoint(new Vector3(aimPivot.x, aimPivot.y, (float)sniperDummy_Z));
			
			Vector3 position_tmp2_x = sniperDummy.transform.position;
			position_tmp2_x.x = worldAimPosition.x;
			sniperDummy.transform.position = position_tmp2_x;
			
			Vector3 position_tmp2_y = sniperDummy.transform.position;
			position_tmp2_y.y = worldAimPosition.y;
			sniperDummy.transform.position = position_tmp2_y;
			
			sniperCamera.transform.LookAt (sniperDummy.transform);
		}
		else
		{
			if(controlMode == Game_Control.Relative)
				aimPivot = fixAimPosition(aimPivot, new Rect(0, 0, Screen.width, Screen.height));
			else if ( xplayInput != null )
				if ( xplayInput.GetStickDownState() || xplayInput.GetMoveDirectionState() )
					aimPivot = fixAimPosition(aimPivot, new Rect(0, 0, Screen.width, Screen.height));
			
				
			aimCurserPos.x = aimPivot.x;
			aimCurserPos.y = aimPivot.y;
		}
		aimCtrScript.setPosition(aimPivot, !accuracyCtrScript.isRecoil);
		lookAtControl.updateDummyPosition(aimPivot);
	}

	
	/// <summary>
	/// The rect's width and height serve as the upper limits here, not as sizes, so callers pass
	/// maximum coordinates in those fields.
	/// </summary>
	public virtual Vector2 fixAimPosition(Vector2 aimPivot, Rect bound)
	{
		aimPivot.x = Mathf.Clamp(aimPivot.x, bound.x, bound.width);
		aimPivot.y = Mathf.Clamp(aimPivot.y, bound.y, bound.height);
		return aimPivot;
	}
	
	/// <summary>
	/// After a successful shot, a non-shell-mode-2 weapon whose magazine is now empty is flagged
	/// for auto reload, and any shot with rounds left clears the flag.
	/// </summary>
	public virtual void FireToAttack ()
	{
		if (doAttack())
		{
			int idx = weaponMode - WEAPON_BUTTON_A;
			if (playerInfo.bulletCurrentCount[idx] <= 0) {
				if (bulletShellMode[idx] != 2)				// 非連發
					bulletAutoReload[idx] = true;
			}
			else bulletAutoReload[idx] = false;
		}
	}

	/// <summary>
	/// Manual reload marks the weapon for auto reload so per-shell weapons keep loading shells. The
	/// coroutine still checks its own conditions.
	/// </summary>
	public virtual void ReloadToBullet ()
	{
		if (isCanPlayerFire())
		{
			int idx = weaponMode - WEAPON_BUTTON_A;
			if (isCanPlayerReload())
				bulletAutoReload[idx] = true;
			StartCoroutine (reloadBullet());
		}
	}

	/// <summary>
	/// Enters grenade mode on the first press, saving the gun mode, then attacks with slot 2. The
	/// counter is reset to 0 so Update returns to the gun one second after the latest throw. A
	/// negative counter means a return is in progress, and the call does nothing.
	/// </summary>
	public virtual void ThrowGrenadeToAttack ()
	{
		if (throwGrenadeModeCnt < 0) return;
	    if (isPlayerDead()) return;		// 死了習 射粗去
		if (isThrowGrenade == false)
		{
			playerChangeWeapon(2);
			isThrowGrenade = true;
			lastWeaponMode = weaponMode;
			weaponMode = WEAPON_BUTTON_C;
			setWeaponMode();
		}
	    if (isPlayerDead()) return;		// 死了習 射粗去
		if (doAttack())
		{
		}
		if (throwGrenadeModeCnt >= 0)
				throwGrenadeModeCnt = 0;
	}

	/// <summary>
	/// Restores the saved gun and its animation, then waits 0.3 s before clearing grenade mode. The
	/// counter stays at -60 during the wait so no new throw starts.
	/// </summary>
	public virtual IEnumerator throwGrenadeResumeWeapon ()
	{
		throwGrenadeModeCnt = -60;
		
		weaponMode = lastWeaponMode;
		setWeaponMode();
		playerChangeWeapon(lastWeaponMode - WEAPON_BUTTON_A);
		
		yield return new WaitForSeconds(0.3f);
		isThrowGrenade = false;
		throwGrenadeModeCnt = 0;
	}

	/// <summary>
	/// Fires the current gun's mounted grenade as a projectile. Training does not use up the count,
	/// and the count is checked here as well as by the callers.
	/// </summary>
	public virtual void GrenadeFireToAttack ()
	{
		if (isCanPlayerFire())
		{
			if (grenadeMagazineCount[weaponMode - WEAPON_BUTTON_A] > 0)
			{
				FireOneShot(range, force, (float)grenadeDamage[weaponMode - WEAPON_BUTTON_A], true, true);
				if (ConstInstance.gameMode != GameMode.Training)
				{
					grenadeMagazineCount[weaponMode - WEAPON_BUTTON_A]--;
					updateBulletText (3);
    			}
			}
		}
	}
	
	public virtual void SwitchWeaponToChange ()
	{
		StartCoroutine (changeWeaponMode ());
	}

	/// <summary>
	/// Fetches the player script from gameControl on first use. The checks below allow an action
	/// when no player script exists.
	/// </summary>
	public virtual bool isPlayerScript()
	{
		if (playerScript == null)
			playerScript = gameControl.getPlayerScript();
		return (playerScript) ? true : false;
	}
	
	
	/// <summary>
	/// Firing needs a living player, and a player script (if there is one) that allows firing.
	/// </summary>
	public virtual bool isCanPlayerFire()
	{
		return (!isPlayerDead() &&		// 自己死掉就不行噜
				(
				(!isPlayerScript()) ||
				(isPlayerScript() && playerScript.getCanFire())
				)
		);
	}

	public virtual bool isCanPlayerThrowGrenade()
	{
		return (
				(!isPlayerScript()) ||
				(isPlayerScript() && playerScript.getCanThrowGrenade())
		);
	}
	
	/// <summary>
	/// A reload time of -1 marks a weapon that never reloads.
	/// </summary>
	public virtual bool isCanPlayerReload()
	{
		if (bulletReloadTime[weaponMode - WEAPON_BUTTON_A] == -1) return false;
		return (
				(!isPlayerScript()) ||
				(isPlayerScript() && playerScript.getCanReload())
		);
	}

	/// <summary>
	/// Plays the change animation for the current slot. The overload below takes an explicit slot,
	/// such as 2 for the grenade.
	/// </summary>
	public virtual void playerChangeWeapon()
	{
		if (!isPlayerScript()) return;
		
		if (isPlayerScript())
			playerScript.aniPlayChangeWeapon (weaponMode - WEAPON_BUTTON_A);
	}
	public virtual void playerChangeWeapon(int _idx)
	{
		if (!isPlayerScript()) return;
		
		if (isPlayerScript())
			playerScript.aniPlayChangeWeapon (_idx);
	}
	
	public virtual bool isPlayerDead()
	{
		return (isPlayerScript() && playerScript.isDead);
	}

	/// <summary>
	/// UI callbacks. The button GameObject's name selects the action through setButtonPress.
	/// </summary>
	public virtual void onButtonPress (GameObject buttonGO)
	{
		if (Debug.isDebugBuild)	Debug.LogWarning ("onButtonPress = " + buttonGO.name);
		setButtonPress (buttonGO.name, true);
	}

	public virtual void onButtonRelease (GameObject buttonGO)
	{
		if (Debug.isDebugBuild)	Debug.LogWarning ("onButtonRelease = " + buttonGO.name);
		setButtonPress (buttonGO.name, false);
	}
	
	/// <summary>
	/// Ignored while paused. A matching name sets or clears that button's flag and records the
	/// pressing finger, so Update's touch loop does not use it for aiming. A release clears the
	/// finger. Unknown names change nothing.
	/// </summary>
	public virtual void setButtonPress (string name, bool isPressed)
	{
		if (isPause)	return;
		
		for (int i=0 ; i<weaponButtonName.Length ; i++)
			if (name == weaponButtonName[i])
			{
				lastRightFingerId = (isPressed == false) ? -1 : UICamera.currentTouchID;
				weaponButtonPress[i] = isPressed;
				break;
			}
	}

}
