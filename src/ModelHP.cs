/*
 * Keeps a character's hit points and reacts to damage. applyDamage lowers hp, adds to an interrupt
 * total and marks the character hurt; once hp falls below 0.5 it stores the hit's force data, runs
 * dead or the range-target path, and reports the kill to the game controller. dead spawns the
 * optional explosion, hands the force data to the ragdoll's ModelDead and plays a death voice.
 * Update runs the hurt, big-head and post-death destroy timers, and bodyScript, cached in Awake,
 * is used by many of these steps.
 */
using UnityEngine;

[System.Serializable]
public class ModelHP : MonoBehaviour
{
	public float hp = 100;

	public int attackPower = 100;
	
	/// <summary>
	/// The lookup is by type name and may find nothing, so later uses check bodyScript, and
	/// setDamageHP retries it.
	/// </summary>
	public virtual void  Awake ( ){
		bodyScript = GetComponent ("ModelBodyAnimator") as ModelBodyAnimator;
	}
	
	public bool isHurt = false;	//攻撃を受けているかどうか
	public float hurtTime = 0.3f;	//何秒やられているか
	private float hurtTimeCnt;
	
	//BIGHEADを使う人用()
	public bool isBigHeadMode = false;
	public float bigHeadTime = 10.0f;
	public float bigHeadTimeCnt;
	public float originalBigHeadSize = 0f;
	
	private Effect_Level effectLevel;
	
	public virtual void Start (){
		hurtTimeCnt = hurtTime;
		effectLevel = ConstInstance.getEffectLevel ();
		if(explosionObject){
			// The suffix is "_low" only at High effect level; it is then stripped and the prefab
			// reloaded from Resources, e.g. a prefab named X_low becomes
			// Prefab/particles/WeaponEffect/X. At other levels nothing changes.
			string lowSuffix = (effectLevel != Effect_Level.High)? "" : "_low";
			if(lowSuffix!=""){
				string highName = explosionObject.name.Replace(lowSuffix,"");
				if(highName!=explosionObject.name){
					explosionObject = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/"+highName);
				}
			}
		}
	}
	
	public virtual void Update ()
	{
		if (isHurt) {//攻撃を受けていたら
			
			// isHit is cleared on every frame of the hurt phase, so getIsHit reports a hit only
			// until the next Update after setHurt.
			isHit = false;
			
			hurtTimeCnt += Time.deltaTime;
			if (hurtTimeCnt > hurtTime) {
				hurtTimeCnt = hurtTime;
				isHurt = false;
				if(bodyScript)
					bodyScript.setHeadHurt(false);
			}
		}
		// The original head size is read once and the head scaled by 1.5; -1 from getBigHeadSize
		// cancels the mode. When the time runs out the stored size is restored, and it is kept, so
		// later activations reuse it instead of reading it again.
		if (isBigHeadMode) {//BIGHEADTIME
			
			bigHeadTimeCnt += Time.deltaTime;
			
			if (bigHeadTimeCnt < bigHeadTime) {
				if ( originalBigHeadSize == 0 && bodyScript && bodyScript.headObj ) {
					//head大
					originalBigHeadSize = bodyScript.getBigHeadSize();
					if ( originalBigHeadSize > 0) {
						bodyScript.setBigHeadSize ( originalBigHeadSize*1.5f );
					} else if (originalBigHeadSize == -1) {
						isBigHeadMode = false;
					}
				}
				
			} else {
				bigHeadTimeCnt = 0;
				isBigHeadMode = false;
				//head戻
				if(bodyScript)
					bodyScript.setBigHeadSize( originalBigHeadSize );			
			}
		}

		
		
		// dead sets this flag, so an object kept for its death animation is destroyed after
		// timeToDestroy (3 seconds).
		if ( isDead ){
			
			timeToDestoryCnt +=Time.deltaTime;
			
			if ( timeToDestoryCnt > timeToDestroy){
				Destroy(this.gameObject);
			}
		}
	}

	public virtual void setDamageHP (float _damage, float _hp)
	{
		// Overwrites the stored attack power (truncated to int) and hp, then forwards both to the
		// body animator.
		attackPower = (int)_damage;
		hp = _hp;

		if (bodyScript == null) {
			bodyScript = GetComponent ("ModelBodyAnimator") as ModelBodyAnimator;
		}
		if(bodyScript){
			bodyScript.setDamageHP (_damage, _hp);
		}
	}

	public virtual float getHP ()
	{
		return hp;
	}

	public virtual void setHP (float _hp)
	{
		hp = _hp;
	}

	
	private bool isHit = false;
	
	public virtual bool getIsHit(){
		return isHit;
	}
	
	public virtual  void setIsHit (bool isset){
		isHit = isset;
	}

	public virtual void setWeaponDamage (float damage)
	{
		attackPower = (int)damage;
	}

	public virtual int getWeaponDamage ()
	{
		return attackPower;	
	}

	public virtual bool applyDamage ( float damage , bool updateKill , HurtKind hurt_kind) 
	{
		// Uses the force data and hit-fly flag last stored by the setters or by an earlier kill.
		return applyDamage( damage , updateKill , hurt_kind , forcePower, forceRadius, forcePosition ,isHitFly );
	}
	
	public virtual bool applyDamage ( float damage , bool updateKill , HurtKind hurt_kind, float force_power, float force_radius, Vector3 force_pos , bool is_hit_fly )
	{
        // Anything below 0.5 counts as dead: later hits only clamp hp to 0 and return false, so
        // only the killing call returns true. Example: hp 30 hit for 29.6 leaves 0.4 and kills.
        if (hp < 0.5) {
			if(UnityEngine.Debug.isDebugBuild)
				Debug.Log( this.name + "** applyDamage HP <= 0 ");
            hp = 0;
            return false;
        }
		if (hp >= 1 && UnityEngine.Debug.isDebugBuild ) {
			Debug.Log( this.name + "** applyDamage HP : " + hp + " , damage : " + damage);
        }
		hp -= damage;
		
		// Call Interrupt for AI
		damageCount += damage;
		// The total builds up across calls until resetInterruptCount; with interruptCount 500,
		// five hits of 100 raise the flag.
		if (damageCount >= interruptCount){
			isInterrupt = true;
		}
		// FXパーティクル出現用
		setHurt();
		
		
        if (hp < 0.5) {
			
			//ラグドール4点から死体をだす
			forcePower = force_power;
			// The force data is stored before dead runs, because dead passes it on to
			// ModelDead.forceEffect.
			forceRadius = force_radius;
			forcePosition = force_pos;
			hurtKind = hurt_kind;
			isHitFly = is_hit_fly;
			
            hp = 0;
			// Targets on the RangeTarget layer play TargetDead and are removed after timeToDestroy
			// instead of going through dead.
			if(gameObject.layer == LayerMask.NameToLayer("RangeTarget")){
				if(transform.animation){transform.animation.Play("TargetDead");}
				Destroy(this.gameObject , timeToDestroy );
			}else{
				dead();
        	}
			// The kill report is given gun-or-headshot, headshot, whether the AI is flashed, and
			// whether the kind is one of the five explosive kinds that ModelDead also treats as
			// explosions.
			if( aiScript == null ) { aiScript = GetComponent ("AI_Base") as AI_Base; } 	

			// 撃った武器の種類、ヘッドショットかどうか、確保済みの敵をフラッシュグレネードで行動不能にしていた場合、を引数で渡してゲームコントロールクラスのkill～を呼び出す
			ConstInstance.GCB().killNpc( gameObject, updateKill, hurtKind == HurtKind.Gun || hurtKind == HurtKind.HeadShot, hurtKind == HurtKind.HeadShot,
											((aiScript && aiScript.isFlashed)? true : false), hurtKind == HurtKind.MGL || hurtKind == HurtKind.LowExplosion || hurtKind == HurtKind.BucketBomb
											||hurtKind == HurtKind.GrenadeBomb || hurtKind == HurtKind.OilBomb );

            // hp was just set to 0, so this returns true.
            return (hp < 0.5);
        }

        return false;
	}

	/// <summary>
	/// Shorter path: it spawns a hit particle, stores no force data, skips the range-target check
	/// and reports the kill with fixed flags.
	/// </summary>
	public virtual bool applyDamage (float damage)
	{
		if (hp < 0.5) {
			if(UnityEngine.Debug.isDebugBuild)
				Debug.Log( this.name + "** applyDamage HP <= 0 ");
			hp = 0;
			return false;
		}
		if (hp >= 1 && UnityEngine.Debug.isDebugBuild ) {
			Debug.Log( this.name + "** applyDamage HP : " + hp + " , damage : " + damage);
		}
		
		//パーティクル Hit
		createHitPointParticle();
		
		hp -= damage;
		
		// Call Interrupt for AI
		damageCount += damage;
		if (damageCount >= interruptCount){
			isInterrupt = true;
		}
		// FXパーティクル出現用
		setHurt();
		
		if (hp < 0.5) {
			hp = 0;
			dead();
			if( aiScript == null ) { aiScript = GetComponent ("AI_Base") as AI_Base; } 	
			
			ConstInstance.GCB().killNpc( gameObject, false, true, false, false, false );

			return (hp < 0.5);
		}

		return false;
		
	}
	
	//インタラプト判定用（一定クリア判定で精算）
	//インタラプト判定基準値
	public float interruptCount = 500;
	
	//現在のダメージ値
	private float damageCount;
	
	//インタラプト発生フラグ
	private bool isInterrupt = false;
	
	//ダメージ値とインタラプトフラグのリセットするファンクション
	public virtual void resetInterruptCount (){
		// Clears the damage total and the flag together, so the next interrupt needs a fresh
		// interruptCount of damage.
		damageCount = 0;
		isInterrupt = false;
	}
	
	//インタラプトがいきてるかどうか返すファンクション
	public virtual bool getIsInterrupt () {
		return isInterrupt;
	}
	
	public virtual void setForcePower ( float power ){forcePower = power;}
	public virtual void setForceRadius ( float radius ){forceRadius = radius;}
	public virtual void setForcePosition ( Vector3 position ){forcePosition = position;}
	
	//パーティクル判定用
	private float forcePower;
	private float forceRadius;
	private Vector3 forcePosition;
	
	
	private HurtKind hurtKind = HurtKind.Gun;
	private bool isHitFly;
	public virtual void setIsForceDead ( int isforce){ hurtKind = (HurtKind)isforce;}
		
	/// <summary>
	/// Starts the hurt phase: isHurt and isHit are set, and Update ends it once the counter passes
	/// hurtTime.
	/// </summary>
	public virtual void setHurt(){
		isHurt = true;
        hurtTimeCnt = -Time.deltaTime;	//モーション遷移中はNENTIMEが0.02づつ動くので、そのずれを補正
		isHit = true;
        if (bodyScript) bodyScript.setHeadHurt(true);
		
		if( aiScript == null ) { aiScript = GetComponent ("AI_Base") as AI_Base; } 
		// The exact type is compared, so a subclass of AI_VIP does not get do_HIT.
		if( aiScript != null && aiScript.GetType() == typeof(AI_VIP) ) {
			(aiScript as AI_VIP).do_HIT();
		}

	}
	

	/// <summary>
	/// Restarts the timer and captures the head size at most once; -1 aborts. If scaling fails, the
	/// stored size goes back to 0 so Update tries again.
	/// </summary>
	public virtual void setBigHeadMode (float time){
		bigHeadTime = time;
		bigHeadTimeCnt = 0;
		isBigHeadMode = true;
		
		if ( originalBigHeadSize == 0 && bodyScript ) {
			originalBigHeadSize = bodyScript.getBigHeadSize();
			if (originalBigHeadSize == -1) {
				isBigHeadMode = false;
				return;
			}
		}
		if ( originalBigHeadSize > 0 ) {
			if ( !bodyScript.setBigHeadSize(originalBigHeadSize * 1.5f)) {
				originalBigHeadSize = 0;
			}
		}
		
		Debug.Log(" name:" + transform.name + " ,originalBigHeadSize:" + originalBigHeadSize);
	}
	
	private ModelBodyAnimator bodyScript;
	
	private bool isDead = false;
	//3秒後にpublic GameObject gameObject; を破壊
	private float timeToDestroy = 3.0f;
	private float timeToDestoryCnt = 0.0f;
	
	//計算に使用
	private AI_Base aiScript;

	public bool isPerformDeath = true;
	public GameObject deadObject;
	private ModelDead deadScript;
	public GameObject explosionObject;
	
	//死亡時はここを通る
	public virtual void dead ()
	{
		// The timer restart lets Update destroy an object that survives this call because it plays
		// a death animation.
		isDead = true;
		timeToDestoryCnt = 0;
		
		//仕様変更 爆発させる
		if(explosionObject){
			// The explosion's damage is the current attackPower, i.e. the last value given to
			// setDamageHP or setWeaponDamage.
			GameObject explosion = (GameObject)Instantiate(explosionObject);
			Boom_Remover bmr = explosion.transform.GetComponent ("Boom_Remover") as Boom_Remover;
			if(bmr!=null){
			bmr.SetbombDamage((float)attackPower);
			bmr.SetbombEnemyDamage((float)attackPower);
			}
			if(explosion!=null){
				explosion.transform.position=transform.position;
				
				BombEffectAmountManager.Add(explosion);
			}
		}
		
		// Three outcomes: swap to the ragdoll object, play the death animation with the object
		// kept, or destroy the object straight away.
		if (isPerformDeath) {
			if (deadObject) {
			//ragDoll用にアニメーターを止め、ラグドールを発生させる
			bodyScript.setDead ();
			//prefab位置、角度を設定させる
			deadScript = deadObject.GetComponent<ModelDead> ();
			if (deadScript) {
				deadScript.isHitFly = isHitFly;
				// A ragdoll that is already active has run its Start and is marked dead; an inactive
				// one is not, or its first Start would see isDead and push it a second time.
				deadScript.isDead = deadObject.active;
				// The ragdoll is activated and posed bone by bone before the push, so forces land
				// on bodies that match the living pose.
				RecursiveDeepActivation (transform, deadObject.transform);
				
				//force加算
				deadScript.forceEffect (forcePower, forceRadius, forcePosition, (int)hurtKind);

			}

			// Destroy takes effect only after the current frame, so the AI and voice steps below
			// still run.
			Destroy (gameObject);//自身のオブジェクトを破壊
			} else {	//敵死亡アニメ使う場合
				bodyScript.setDeadAnimator ();
			}
		} else {//ラグドールを使用しない
			Destroy (gameObject);
		}
		if(aiScript) aiScript.do_DEAD();
		
		// 敵死亡ボイスを再生する
		if( AudioAmountManager.canPlayEnemyDeadSound() || bodyScript.isPlayer ){
			// A death voice plays when the shared budget allows it, or always for the player, and
			// the use is then recorded.
			AudioDynamicObject voice_dobj = (AudioDynamicObject)GetComponent("AudioDynamicObject");
			if( voice_dobj != null ){
				AudioSource target_audio = bodyScript.getAudioSource1();
				if( target_audio )
					voice_dobj.PlaySound( target_audio );
				else
					voice_dobj.PlaySound();
				AudioAmountManager.setUsePlayEnemyDeadSound();
			}
		}

	}
	
	
	//HPSampleChara用
	//死んだ時点で、再度呼ばれると、アニメ関係が死ぬのでbodyScript.setRrevivalAnimator();を呼ぶ
	public virtual void  hideSelf (){
		// Deactivates the object and resets animator, hit and death state so it can be shown
		// again; hp is not restored.
		this.gameObject.active = false;
		bodyScript.setRrevivalAnimator();
		isHit = false;
		isDead = false;
		timeToDestoryCnt = 0;
	}
	
	//物体の位置を指定するスクリプトを追加
	public virtual void RecursiveDeepActivation (Transform src, Transform dst)
	{
		// Children are matched by name among the source's direct children; a child without a match
		// is neither posed nor activated by this call.
		dst.gameObject.active = true;
		dst.position = src.position;
		dst.rotation = src.rotation;
		foreach (Transform d in dst) {
			Transform s = src.Find (d.name);

			if (s) {
				RecursiveDeepActivation (s, d);
			}
		}

	}
	
	
	public Transform[] hitPointTF;
	public GameObject hitParticle;
	public EFFECTKIND hitEffectKind;
	public virtual void createHitPointParticle ()
	{
		if (hitPointTF.Length == 0 || hitParticle == null) return;
		// Random.Range with ints excludes the upper bound, so the index is always a valid element
		// of hitPointTF.
		int index = Random.Range (0, hitPointTF.Length);

		EffectAmountManager.addObject((int)hitEffectKind , hitParticle, hitPointTF[index].position, hitPointTF[index].rotation);
	}
	
	public Transform[] helmetPointTF;
	public GameObject helmetParticle;
	public virtual void createHelmetPointParticle ()
	{
		if (helmetPointTF.Length == 0 || helmetParticle == null) return;
		int index = Random.Range (0, helmetPointTF.Length);
		// Same pattern as the hit particle, but the effect kind is always Carom_Smoke.
		EffectAmountManager.addObject((int)EFFECTKIND.Carom_Smoke , helmetParticle, helmetPointTF[index].position, helmetPointTF[index].rotation);
	}

}
