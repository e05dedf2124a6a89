using System.Collections;
using UnityEngine;
using System;

[System.Serializable]
public class ModelPlayer : MonoBehaviour {
    public ModelBodyAnimator	bodyScript;
	public ModelAnimator 	animatorScript;

	public float				speed		=1;					// speed of character
	public float				timeCnt;

	private UnityScript.Lang.Array	timeToSetAniArray	=new UnityScript.Lang.Array();	// 타일머 컨터롤
	public bool					isReload;					// reload 중?
	public bool					isLoad;						// load 중?
	public bool					isCanFire;					// can fire 중?
	public bool					isCanThrowGrenade;			// Grenade를 던질 수 있는지 체크
    public bool					isMove;						// 움직이는 중인지 

 	private int 		 		weaponMode;     			// 무기모드 
    private float[]				reloadTime			=new float[3];	// 재 장전 시간
    private float[]				loadTime			=new float[3];	// 약실에 장전 시간
	private float[]				loadShellTime		=new float[3];
    public float[]				reloadSpeed			=new float[3];	// 재 장전 동작 실제 속도
    public float[]				loadSpeed			=new float[3];	// 약실에 장전 동작 실제 속도
    public bool[]				isShotgun			=new bool[3];	// 샷건인지..재장전 손보는 것이 다름..
	public bool[]				isFireLoad			=new bool[3];	// 장전 애니 실행 중에 장전 완료 되야 함..
	
	// 스킬 - 장전, 이동 속도
	public bool 				isAddSpeed	=false;					// 장전, 이동 속도 
	public float 				addSpeedRatio;						// 장전, 이동 속도 

	// 무기 모드 데이타 체인지
	public GameObject[] 		weaponGOs			=new GameObject[3];		// 무기 모델 배열
	public RuntimeAnimatorController[]	weaponControllers	=new RuntimeAnimatorController[3];// 무기 모드 배열
    public bool					isDead;				// 죽음..
	private	ModelHP				hpScript;		// 데미지 파아트 파티클 스크립트
	private InputControl		inputCtlScript;
	private string				characterName;
	
	// Use this for initialization
	public virtual void Start () {
		if (!bodyScript)		bodyScript		=gameObject.GetComponent<ModelBodyAnimator>();
		if (!animatorScript)	animatorScript	=gameObject.GetComponent<ModelAnimator>();
		if (!hpScript)			hpScript		=gameObject.GetComponent<ModelHP>();
	
		aniPlay ("Aim");
	}
	
	// Disable
	public virtual void OnDisable ()
    {
		timeToSetAniArray.Clear();	// 타일머 컨터롤
	}
	
	// Enable
	public virtual void OnEnable () {
		isCanFire				=false;
		isLoad					=false;
		isCanThrowGrenade		=false;
	}
	 
	// init set animator data
	public virtual void init(int _animator_data_idx){
		if (!animatorScript)	animatorScript	=gameObject.GetComponent<ModelAnimator>();
		float    reloadTimeSpeed		=0;
		float    reloadTimeMaxSpeed		=0;
		
		if (isShotgun[weaponMode])
		{
			reloadTimeSpeed			=AnimatorData.getTimeReload(_animator_data_idx)-reloadTime[weaponMode];
			reloadTimeMaxSpeed		=AnimatorData.getTimeReload(_animator_data_idx)-AnimatorData.getTimeReloadMax(_animator_data_idx);
		}else{
			// A non-shotgun reload includes chambering, so both the base and the max times add the
			// load time.
			reloadTimeSpeed			=AnimatorData.getTimeReload(_animator_data_idx)+AnimatorData.getTimeLoad(_animator_data_idx)-reloadTime[weaponMode];
			reloadTimeMaxSpeed		=AnimatorData.getTimeReload(_animator_data_idx)+AnimatorData.getTimeLoad(_animator_data_idx)-AnimatorData.getTimeReloadMax(_animator_data_idx)-AnimatorData.getTimeLoadMax(_animator_data_idx);
		}
		// Speed is the ratio of the time left after the weapon's own reload time to the time left
		// at the fastest reload. Example: base 2.0, weapon 1.0, max 1.5 gives (2.0-1.0)/(2.0-1.5)
		// = 2.0. If the max time equals the base time the divisor is zero and the speed becomes
		// infinite or NaN.
		reloadSpeed[weaponMode]	=reloadTimeSpeed/reloadTimeMaxSpeed;
		animatorScript.SetReloadSpeed(reloadSpeed[weaponMode]);		// reload speed를 넣어 준다.
		
		initLoadSpeed(_animator_data_idx,weaponMode);
		
		isReload 	=false;
		isLoad		=false;
	}
	
	// load Speed init
	public virtual void initLoadSpeed(int _animator_data_idx, int _weaponMode){
		float  loadTimeSpeed			=0;
		float  loadTimeMaxSpeed			=0;
		
		// The boost ratio scales only the weapon's load time, and only for modes other than 2.
		// Example: base 1.2, load 0.8, ratio 0.5 gives 1.2-0.4 = 0.8 on top.
		loadTimeSpeed		=AnimatorData.getTimeLoad(_animator_data_idx)-((isAddSpeed && _weaponMode != 2) ? loadTime[_weaponMode]*addSpeedRatio : loadTime[_weaponMode] );
		loadTimeMaxSpeed	=AnimatorData.getTimeLoad(_animator_data_idx)-AnimatorData.getTimeLoadMax(_animator_data_idx);
		// Example: 0.8 over a max span of 1.2-0.6 = 0.6 gives a load speed of about 1.33.
		loadSpeed[_weaponMode] 		=loadTimeSpeed/loadTimeMaxSpeed;
		if (_weaponMode == weaponMode)	animatorScript.SetLoadSpeed(loadSpeed[_weaponMode]);		// load speed를 넣어 준다.
	}

	// Update is called once per frame
	public virtual void Update () {
		// The index steps back after a removal, so the entry after a removed one is counted in the
		// same frame. Entries added while the loop runs are reached in the same pass.
		for (int i=0;i<timeToSetAniArray.length;i++){		// 설정된 타이머 처리
			TimeToSetAnimator	timeToSetAnimatorTimer		=timeToSetAniArray[i] as TimeToSetAnimator;
			timeToSetAnimatorTimer.timeCnt		=timeToSetAnimatorTimer.timeCnt+Time.deltaTime;		// 시간 카운트 시작
			if (timeToSetAnimatorTimer.timeCnt >= timeToSetAnimatorTimer.time){
				if (timeToSetAnimatorTimer.doName != string.Empty) {
					aniPlay (timeToSetAnimatorTimer.doName);		// 동작이 있으면 동작으로
					// Mode 2 adds its round only when a delayed Load action actually plays.
					if (weaponMode == 2 && timeToSetAnimatorTimer.doName == "Load" && bodyScript)		bodyScript.weaponAddBullet();	// 약실 넣기
				}
				if (timeToSetAnimatorTimer.name == "Reload" || timeToSetAnimatorTimer.name == "Reload Shotgun")			isReload		=false;
				else if (timeToSetAnimatorTimer.name == "Load")	isLoad		=false;
				else if (timeToSetAnimatorTimer.name == "FireLoad"){		// Sniper 장전 후 로드 하는 동작 실행......
					animatorScript.Play ("Load", true, false);
					timeToSetAniArray.Add(new TimeToSetAnimator("Load", (!isAddSpeed) ? loadTime[weaponMode] : loadTime[weaponMode]*addSpeedRatio,string.Empty,DO_KIND.Nothing));
					timeToSetAniArray.Add(new TimeToSetAnimator(string.Empty, (!isAddSpeed) ? loadShellTime[weaponMode] : loadShellTime[weaponMode]*addSpeedRatio,string.Empty,DO_KIND.FireLoad));
				}

				if (timeToSetAnimatorTimer.doKind == DO_KIND.Fire){		// 발사
					// All three keys must be present, or the shot is dropped without a message.
					// Damage and IsRocket go through ToString and Parse, so they need to hold int
					// and bool text.
					if (timeToSetAnimatorTimer.ht.ContainsKey("Damage") && timeToSetAnimatorTimer.ht.ContainsKey("IsRocket") && timeToSetAnimatorTimer.ht.ContainsKey("Pos"))
						bodyScript.weaponFire(int.Parse(timeToSetAnimatorTimer.ht["Damage"].ToString()),(Vector3)timeToSetAnimatorTimer.ht["Pos"],bool.Parse(timeToSetAnimatorTimer.ht["IsRocket"].ToString()));
				// 수류탄 던지기
				}else if (timeToSetAnimatorTimer.doKind == DO_KIND.FireGrenade){		// 수류탄 발사
					if (timeToSetAnimatorTimer.ht.ContainsKey("Damage") && timeToSetAnimatorTimer.ht.ContainsKey("IsRocket") && timeToSetAnimatorTimer.ht.ContainsKey("Pos"))
					{
						bodyScript.weaponFire(int.Parse(timeToSetAnimatorTimer.ht["Damage"].ToString()),(Vector3)timeToSetAnimatorTimer.ht["Pos"],bool.Parse(timeToSetAnimatorTimer.ht["IsRocket"].ToString()));

						// A grenade shot queues a Load animation 0.15 s later and uses bullets of
						// mode 2 through the input script. setInputCtlScript must be called first,
						// or this line throws.
						setAnimatorTime(string.Empty,0.15f,"Load");
						inputCtlScript.useBullet(2);
					}
				}else if (timeToSetAnimatorTimer.doKind == DO_KIND.FireRocket){		// rocket 발사
					if (timeToSetAnimatorTimer.ht.ContainsKey("Damage") && timeToSetAnimatorTimer.ht.ContainsKey("IsRocket") && timeToSetAnimatorTimer.ht.ContainsKey("Pos"))
						bodyScript.weaponFire(int.Parse(timeToSetAnimatorTimer.ht["Damage"].ToString()),(Vector3)timeToSetAnimatorTimer.ht["Pos"],bool.Parse(timeToSetAnimatorTimer.ht["IsRocket"].ToString()));
				}else if (timeToSetAnimatorTimer.doKind == DO_KIND.FireLanuch){		// lanuch 발사
					if (timeToSetAnimatorTimer.ht.ContainsKey("Damage") && timeToSetAnimatorTimer.ht.ContainsKey("Pos"))
						bodyScript.weaponFire(int.Parse(timeToSetAnimatorTimer.ht["Damage"].ToString()),(Vector3)timeToSetAnimatorTimer.ht["Pos"]);
				}else if (timeToSetAnimatorTimer.doKind == DO_KIND.FireLoad){		// sniper 약실 넣기
					bodyScript.weaponOutShell();
				}
				timeToSetAnimatorTimer	=null;
				timeToSetAniArray.RemoveAt(i);
				i--;
			}
		}
		// timeCnt is reset by every aniPlay and setAnimatorTime call, so it measures the time
		// since the last animation change.
		timeCnt								=timeCnt+Time.deltaTime;

		isCanFire				=animatorScript.getCanFire();
		isCanThrowGrenade		=animatorScript.getCanThrowGrenade();
	}
	
	// Input Script를 setting 한다.
	public virtual void setInputCtlScript(InputControl _input_script){
		inputCtlScript	=_input_script;	
	}
	
	// _name상태로 ..할 동작을 setting
	public virtual void setAnimatorTime(string _name, float _time,string _doName){
		setAnimatorTime(_name, _time ,_doName , DO_KIND.Nothing);
	}
	
	// _name상태로 ..할 동작을 setting
	public virtual void setAnimatorTime(string _name, float _time,string _doName, DO_KIND _kind ){
		// An empty name queues a delayed action without playing anything now.
		if (_name != string.Empty)	aniPlay (_name);
		timeToSetAniArray.Add(new TimeToSetAnimator(_name, _time, _doName, _kind));	
		timeCnt=0;
	}
	
	// _name상태로 ..할 동작을 setting
	public virtual void setAnimatorTime(string _name, float _time,string _doName, DO_KIND _kind, Hashtable _ht){
		if (_name != string.Empty)	aniPlay (_name);
		timeToSetAniArray.Add(new TimeToSetAnimator(_name, _time, _doName, _kind, _ht));	
		timeCnt=0;
	}
	
	// set Speed
	public virtual void setSpeed(float _speed){
		speed=_speed;
		if (animatorScript) animatorScript.SetSpeed(speed);
	}
	
	// 애니메이션 실행
	public virtual void aniPlay(string _name) {
		// Speed applies only during a reload. Otherwise the animation plays at 1, and because
		// setSpeed stores the value, speed is overwritten by each call.
		aniPlay(_name, (!isReload)? 1 : speed);
	}
	
	// 애니메이션 실행
	public virtual void aniPlay(string _name, float _speed) {
		animatorScript.Play (_name);
		setSpeed(_speed);
		timeCnt=0;
	}
	
	// 무기 발사 - Sniper 사냥..
	public virtual bool aniPlayShot() {
		return	aniPlayShot(isFireLoad[weaponMode]);
	}
	
	public virtual bool aniPlayShot(bool is_load) {		// is_load == true - 장전
		aniPlay ("Shot");
		if (is_load){
			// Snipers chamber 0.2 s after the shot. Until the Load timer fires, isLoad blocks
			// reloading through getCanReload.
			timeToSetAniArray.Add(new TimeToSetAnimator("FireLoad", 0.2f,string.Empty,DO_KIND.Nothing));
			isLoad		=true;
		}
		// body에서 실행 -> 무기 파일을 이동해야함..
		return	bodyScript.weaponFire();
	}
	
	// 무기 발사 - 로캣 . 그라나데 로캣 - DATA 셋팅만...
 	public virtual void aniPlayShot(int _damage, Vector3 _pos, bool is_rocket) {
		Hashtable	value			=new Hashtable();
		value.Add("Damage", _damage);
		value.Add("IsRocket", is_rocket);
		value.Add("Pos", _pos);
		
		// A rocket fires 0.1 s after the Shot animation. A grenade first adds its round and a
		// glow, then fires at 0.3 s.
		if (is_rocket)
			setAnimatorTime("Shot", 0.1f,string.Empty,DO_KIND.FireRocket, value);		// 바로 발사
		else{
			// 탄창 넣기 - 그라나대 - 탄창 없애기
			if (bodyScript)bodyScript.weaponAddBullet();
            if (bodyScript) bodyScript.weaponReadyFire(); //Grenade - throw 전에 무기 발광
			setAnimatorTime("Shot", 0.3f,string.Empty,DO_KIND.FireGrenade, value);	// 0.3초 후에 발사  - 그라나대  - Shot - > Loaod	
		}
		
	}

	// 무기 발사 - 로캣 . 그라나데 로캣 - DATA 셋팅만...
 	public virtual void aniPlayShotGrenade(int _damage, Vector3 _pos) {
		Hashtable	value			=new Hashtable();
		value.Add("Damage", _damage);
		value.Add("Pos", _pos);

		setAnimatorTime("Lanuch", 0.01f ,string.Empty,DO_KIND.FireLanuch ,value);		// 바로 발사

	}

	// 무기 재장전 - 애니메이션 실행
	public virtual void aniPlayReload(float _time) {
		aniPlay ("Reload");
		animatorScript.SetReloadSpeed(reloadSpeed[weaponMode]);	
		isReload		=true;
		// The extra 0.05 s lets the animation finish before isReload is cleared.
		timeToSetAniArray.Add(new TimeToSetAnimator("Reload",_time+0.05f,string.Empty,DO_KIND.Nothing));
	}
	
	// 무기 재장전(샷건) - 애니메이션 실행
	public virtual void aniPlayReloadShotgun(float _time, bool last_bullet) {
		aniPlay ("Reload Shotgun");
		animatorScript.SetReloadSpeed(reloadSpeed[weaponMode]);	
		isReload		=true;
		// Only the last shell queues Load, so chambering follows the final shell alone.
		timeToSetAniArray.Add(new TimeToSetAnimator("Reload Shotgun",_time+0.05f ,(!last_bullet)? string.Empty :"Load" ,DO_KIND.Nothing));
	}
	
	// 캐릭터 다침 처리
	public virtual void aniPlayHurt() {	
		if (hpScript)	hpScript.createHitPointParticle();	// 데미지 파아트 파아틀 생성
		// A hurt animation never cuts into an animation that blocks firing or hurting. The hit
		// particle is created either way.
		if (animatorScript.getCanHurt() && animatorScript.getCanFire()){
			if (UnityEngine.Random.Range(0, 2) == 0)
				aniPlay("Hurt2");
			else
				aniPlay("Hurt1");
		}
	}
	
	// helmet - hurt 처리
	public virtual void aniPlayHelmet() {	
		if (hpScript)	hpScript.createHelmetPointParticle();	// 데미지 파아트 파아틀 생성
	}
	
	// 무기 바꾸기
	public virtual void aniPlayChangeWeapon(int _kind) {
		// The first time, the current model and controller are taken from the body and animator,
		// so the slots cannot be null below.
		if (weaponGOs[weaponMode] == null && bodyScript){
			GameObject[] _go_ar	=bodyScript.getWeaponGO();
			if (_go_ar[0]) weaponGOs[weaponMode]	=_go_ar[0];
		}
		if (weaponControllers[weaponMode] == null && animatorScript)
			weaponControllers[weaponMode]	=animatorScript.getController();

		// If both modes share one controller, mode 2's controller is assigned first. This forces
		// the animator to register the change when the same controller is set again.
		if 	(weaponControllers[weaponMode] == weaponControllers[_kind] && animatorScript)	// 바꾸려는 무기와 현재의 무기 컨러롤 동일...
			animatorScript.setController(weaponControllers[2]);
						
		weaponGOs[weaponMode].SetActive (false);
		weaponMode	=_kind;
		weaponGOs[weaponMode].SetActive (true);
		if (bodyScript) bodyScript.setRighrWeaponGO(weaponGOs[weaponMode]);
		if (animatorScript){
			animatorScript.setController(weaponControllers[weaponMode]);
			// In training, slots below 2 use the shop trial item instead of the saved equipment.
			int	equipID				=(ConstInstance.gameMode != GameMode.Training)? ConstInstance.getLevelDataEquipmentID(weaponMode) : ConstInstance.getLevelDataEquipmentID(weaponMode,(weaponMode >= 2)? ConstInstance.getLevelDataEquipmentID(weaponMode) : ConstInstance.GunShopTryItemIndex[weaponMode]);
			int _animator_idx	=LevelData.getWeaponAnimatorDataIndex(weaponMode,equipID);
			
			animatorScript.initAnimatorData(AnimatorData.getAnimatorData(_animator_idx),_animator_idx);	// render 및 동작 data 설정
			// Only training recomputes the timings and speeds. Otherwise the stored speeds are
			// reused, and the load speed is recomputed only if a boost is active.
			if (ConstInstance.gameMode == GameMode.Training){
				int		_itemIdx		=(weaponMode >= 2)? ConstInstance.getEquipmentIndex(weaponMode) : ConstInstance.GunShopTryItemIndex[weaponMode];
				
				setIsShotgun(_kind,LevelData.getWeaponIsShotgun(_kind,equipID));						// shortgun...
				setIsFireLoad(_kind,LevelData.getWeaponIsFireLoad(_kind,equipID));					// fireload...
				setReloadTime(_kind, LevelData.getWeaponReloadTime(_kind,equipID,ConstInstance.getStoreItemDataReload(_kind, _itemIdx)));// reload time data setting
				setLoadTime(_kind, LevelData.getWeaponLoadTime(_kind,equipID,ConstInstance.getStoreItemDataLoad(_kind, _itemIdx)));		// load time data setting
				init(_animator_idx);
			}else{
				if (isAddSpeed)	initLoadSpeed(_animator_idx,weaponMode);

				isReload 	=false;
				isLoad		=false;
			}
			animatorScript.SetReloadSpeed(reloadSpeed[weaponMode]);		// reload speed를 넣어 준다.
			animatorScript.SetLoadSpeed(loadSpeed[weaponMode]);			// load speed를 넣어 준다.
		}
		// Pending timers belong to the old weapon, so they are dropped before the change animation
		// plays.
		timeToSetAniArray.Clear();	// setting한 timer 삭제
		aniPlayChangeWeapon();
	}
	
	// 무기 바꾸기
	public virtual void aniPlayChangeWeapon() {
		if (bodyScript)
		{
			AudioSource		_audio_sourceScript	=bodyScript.getAudioSource2();
			if (_audio_sourceScript)	_audio_sourceScript.Stop();
		}
		if (animatorScript){
			if (isMove)
				aniPlay ("Run Player");
			else
				aniPlay ("Aim");
			// Mode 2 plays no Change animation.
			if (weaponMode < 2)	aniPlay ("Change");
		}else{
			if (isMove)
				setAnimatorTime(string.Empty, 0.1f, "Run Player");
			else
				setAnimatorTime(string.Empty, 0.1f, "Aim");
			if (weaponMode < 2)		setAnimatorTime(string.Empty,0.1f,"Change");
        }
    }
	
	// 캐릭터 죽음 처리
	public virtual void aniPlayDead() {
		aniPlay ((UnityEngine.Random.Range(0, 2) == 0)? "Die2" : "Die1");
		isDead			=true;
	}
	
	// 무기 발사 가능 한부ㄴ
	public virtual bool getCanFire() {
		return isCanFire;
	}
	
	// Grenade를 던질 수 있는지 체크
	public virtual bool getCanThrowGrenade() {
 		return isCanThrowGrenade;
	}
	
	// 무기 재장전 가능한지 체크
	public virtual bool getCanReload() {		// Reload부터 체크
		return !isLoad;
	}
	
	// 이동 상태 설정
	public virtual void setMoveState(bool is_set) {
		isMove	=is_set;
		if (animatorScript){
			if (isMove)
				aniPlay ("Run Player");
			else
				aniPlay ("Aim");
		}
	}
	
	// 무기 모드
	public virtual void setWeaponMode(int weapon_mode) {
		weaponMode			=weapon_mode;
	}

	public virtual int getWeaponMode() {
		return weaponMode;
	}
	
	public virtual void setWeaponGOs(GameObject _go1, GameObject _go2, GameObject _go3) {
		weaponGOs[0]	=_go1;
		weaponGOs[1]	=_go2;
		weaponGOs[2]	=_go3;
	}

	public virtual GameObject getWeaponGOs(int _idx) {
		return (_idx >= weaponGOs.Length)? null : weaponGOs[_idx];
	}
	
	public virtual GameObject getWeaponGOs() {
		return getWeaponGOs(weaponMode);
	}

	public virtual void setReloadTime(float _time) {
		// -1 marks a missing data value. It is logged and treated as 0, so the full base time
		// counts as speed-up.
		if (_time == -1)	{
			Debug.LogError (" *** setReloadTime -  _time : "+_time+"  is Error");
			_time		=0;
		}
		reloadTime[weaponMode]	= _time;
	}
	
	public virtual void setReloadTime(int _mode, float _time) {
		if (_time == -1)	{
			Debug.LogError (" *** setReloadTime -  _time : "+_time+"  is Error");
			_time		=0;
		}
		reloadTime[_mode]	= _time;
	}

	// 무기별 장약 넣기 시간 설정
	public virtual void setLoadTime(float _time) {
		if (_time == -1)	{
			Debug.LogError (" *** setLoadTime -  _time : "+_time+"  is Error");
			_time		=0;
		}
		loadTime[weaponMode]		= _time;
		// The shell is ejected at half the load time.
		loadShellTime[weaponMode]	= _time/2;
	}
	
	public virtual void setLoadTime(int _mode, float _time) {
		if (_time == -1)	{
			Debug.LogError (" *** setLoadTime -  _time : "+_time+"  is Error");
			_time		=0;
		}
		loadTime[_mode]		= _time;
		loadShellTime[_mode]	= _time/2;
	}
	
	// 샷건인지..재장전 손보는 것이 다름..
	public virtual void setIsShotgun(bool y_n) {		
		this.isShotgun[weaponMode]	= y_n;
	}
	
	// 샷건인지..재장전 손보는 것이 다름..
	public virtual void setIsShotgun(int _mode, bool y_n) {
		this.isShotgun[_mode]	= y_n;
	}
	
	// 장전 애니 실행 중에 장전 완료 되야 함..
	public virtual void setIsFireLoad(bool y_n) {		
		this.isFireLoad[weaponMode]	= y_n;
	}
	
	// 장전 애니 실행 중에 장전 완료 되야 함..
	public virtual void setIsFireLoad(int _mode, bool y_n) {
		this.isFireLoad[_mode]	= y_n;
	}

	// 장전 속도 설정
	public virtual void setAddSpeed(float _ration) {		
		this.addSpeedRatio		= _ration;
		// The load speeds are recomputed only when the boost first turns on, and only for modes 0
		// and 1 with shot mode 0. Later calls change only the ratio, so they leave the current
		// speeds unchanged.
		if (!isAddSpeed){
			isAddSpeed	=true;
			for (int i=0;i<2;i++){ 
				int			idx			=ConstInstance.getLevelDataEquipmentID(i);
				if (LevelData.getWeaponShotMode(i,idx) == 0)
				{
					int			_animator_idx	=LevelData.getWeaponAnimatorDataIndex(i,idx);
					initLoadSpeed(_animator_idx, i);	// load speed reset
				}
			}
		}
		isAddSpeed		=true;
	}
	
	// 장전 속도 설정
	public virtual void closeAddSpeed() {
		// The ratio is cleared before the recompute, so the speeds go back to the unboosted
		// values.
		isAddSpeed			=false;
		addSpeedRatio		=0;
		for (int i=0;i<2;i++){ 
			int			idx			=ConstInstance.getLevelDataEquipmentID(i);
			if (LevelData.getWeaponShotMode(i,idx) == 0)
			{
				int			_animator_idx	=LevelData.getWeaponAnimatorDataIndex(i,idx);
				initLoadSpeed(_animator_idx, i);	// load speed reset
			}
		}
	}
	
	public virtual void setCharacterName(string _name) {
		characterName=_name;
	}

	public virtual bool setAnimatorControllerAndWeapon(int equip_kind,int equip_idx,int store_item_idx){
		setAnimatorController(equip_kind,equip_idx,store_item_idx);
		setWeapon(equip_kind,equip_idx,store_item_idx);
		// Unused assets are freed after both loads, so the controller and model they replaced are
		// released.
		Resources.UnloadUnusedAssets();
		// Returns true when the changed slot is not the one in use.
		return (weaponMode == equip_kind)? false : true;
	}

	// skin 변경
	public virtual void setAnimatorController(int equip_kind,int equip_idx,int store_item_idx){
		RuntimeAnimatorController		_loader	=null;
		string							_name	=LevelData.getWeaponAnimatorDataControllerName(characterName, equip_kind, equip_idx);
		
		if (weaponControllers[weaponMode] == null && animatorScript)
			weaponControllers[weaponMode]	=animatorScript.getController();

		// The same controller on the current slot is not reloaded. On other slots it is always
		// loaded again.
		if (equip_kind == weaponMode && weaponControllers[equip_kind].name == _name)	return;
		
		_loader							=(RuntimeAnimatorController)Resources.Load (_name);
		weaponControllers[equip_kind]	=_loader;
	}

	// 무기 변경
	public virtual void setWeapon(int equip_kind,int equip_idx,int store_item_idx){
		GameObject[]	_go_ar;
		if (weaponGOs[weaponMode] == null && bodyScript){
			_go_ar	=bodyScript.getWeaponGO();
			if (_go_ar[0]) weaponGOs[weaponMode]	=_go_ar[0];
		}
		
		string			_name	=LevelData.getItemDataPrefabName(equip_kind, equip_idx);
		// The prefab name is compared with the instance name, which is set below to match, so
		// re-equipping the same weapon is skipped.
		if (equip_kind == weaponMode && weaponGOs[equip_kind].name == _name)	return;
		
		GameObject 	_go		=null;
		GameObject _loader	=Resources.Load (bodyScript.gunResPath+_name,typeof(GameObject)) as GameObject;
		_go					=(GameObject)UnityEngine.Object.Instantiate(_loader);
		
		_go.name			=_name;
		
		// The rigidbody is removed so the held weapon does not fall under physics.
		if (_go.rigidbody)		UnityEngine.Object.Destroy(_go.rigidbody);
		
		ModelWeaponBase		_wScript	=_go.GetComponent<ModelWeaponBase>();
		
		_wScript.setModelBodyScript(bodyScript);

		ModelWeapon 		wScript 	=_go.GetComponent<ModelWeapon>();
		if (wScript){		
			int[]				_moduleLv	=new int[4];
			_moduleLv[0]					=ConstInstance.getStoreItemDataSinperState(equip_kind, store_item_idx);	// 망원경
			_moduleLv[1]					=ConstInstance.getStoreItemDataRecoilState(equip_kind, store_item_idx);	// 그립
			_moduleLv[2]					=ConstInstance.getStoreItemDataGrenadeState(equip_kind, store_item_idx);	// 유탄
			_moduleLv[3]					=ConstInstance.getStoreItemDataMagazineCountState(equip_kind, store_item_idx);	// 탄창 수
			// Only module state 2 counts as fitted (level 1). Every other state becomes 0.
			for (int i=0;i<4;i++)	if (_moduleLv[i]	==	2)	_moduleLv[i]	=1;	else _moduleLv[i]	=0;
			wScript.moduleLv				=_moduleLv;
			wScript.init();
			_wScript.delAllCollider();
		}
		
		// The old model in this slot is destroyed before the new one replaces it.
		UnityEngine.Object.Destroy(weaponGOs[equip_kind]);
		weaponGOs[equip_kind]	=_go;
		
		if (equip_kind == weaponMode){		// 현재 무기
			if (bodyScript) bodyScript.setRighrWeaponGO(weaponGOs[weaponMode]);
			if (animatorScript){
				animatorScript.setController(weaponControllers[weaponMode]);
				int			_animator_idx	=LevelData.getWeaponAnimatorDataIndex(weaponMode,equip_idx);
				animatorScript.initAnimatorData(AnimatorData.getAnimatorData(_animator_idx),_animator_idx);	// render 및 동작 data 설정
				setIsShotgun(equip_kind,LevelData.getWeaponIsShotgun(equip_kind,equip_idx));						// shortgun...
				setIsFireLoad(equip_kind,LevelData.getWeaponIsFireLoad(equip_kind,equip_idx));					// fireload...
				setReloadTime(equip_kind, LevelData.getWeaponReloadTime(equip_kind,equip_idx,ConstInstance.getStoreItemDataReload(equip_kind, store_item_idx)));// reload time data setting
				setLoadTime(equip_kind, LevelData.getWeaponLoadTime(equip_kind,equip_idx,ConstInstance.getStoreItemDataLoad(equip_kind, store_item_idx)));		// load time data setting
				
				// init uses weaponMode, which equals equip_kind here, so it reads the times set
				// just above.
				init(_animator_idx);
			}
			
			isReload 	=false;
			isLoad		=false;
			
			timeToSetAniArray.Clear();	// setting한 timer 삭제
		}else
			_go.SetActive (false);
	}
 
}
