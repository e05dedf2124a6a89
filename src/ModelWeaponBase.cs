/*
 * Holds what every weapon model shares: damage values, pickup and drop physics, delayed
 * self-destruction and sound playback. Every Play*Sound overload ends in PlaySound. For a player
 * body it reuses audio sources cached on the body, so a weapon picked up later plays through the
 * same sources. Fire and launch sounds go to the first source, reload, load and ready sounds to
 * the second, and FireOver uses a third. Many action methods here are empty hooks that subclasses
 * such as ModelWeapon override.
 */
using UnityEngine;

[System.Serializable]
public class ModelWeaponBase : MonoBehaviour {
	/// <summary>
	/// Delay in seconds passed to Destroy by Die and destroySelf.
	/// </summary>
	public float 			removeTime = 3;								//一定時間後に消去
	protected float 		removeTimeCnt = -1;							//削除用カウント
	
	//音用
	public AudioClip[] 		fireClips;									//発射音
	public AudioClip[] 		reloadClips;								//リロード音
	public AudioClip[] 		loadClips;									//装填音
	public AudioClip[] 		readyClips;									//構え音
	public AudioClip 		launchClip;									//発射音
	public ModelBodyAnimator 	modelBodyScript;							//ボディ用
	public AudioSource 		myAudioSource1;								//オーディオ元用
	public AudioSource 		myAudioSource2;								//オーディオ元用
	public AudioSource 		myAudioSource3;								//オーディオ元用
	
	public Collider[]	allCollider;									//コライダー

	public int damage       = 100;												//平常時のダメージ
	public int damageEnemy  = 100;												//敵のダメージ
	public Transform target;													//狙われているターゲット
	public float timeToFire;													//発射時間
	public float timeToFireCnt;													//発射時間カウント
    
	private float reloadTime	= 0;											//リロード時間
	private float loadTime		= 0;											//装填時間
	/// <summary>
	/// Also used as the pitch of ready sounds in PlayReadySound.
	/// </summary>
	public float readySpeed		= 1;											//構え時間
    
	public bool isFireOverSound = false;											//発射後再生フラグ

//	迫撃砲の弾速(スピードが関係します)
//	1,15,40,100,400
	public int ThrowSpeed = 15;
	//ダメージ設定
	public virtual void setWDamage (int _damage){
		damage = _damage;
	}
	
	public virtual int getWDamage (){
		return damage;
	}
	
	//敵用ダメージ設定
	public virtual void setWDamageEnemy (int _damage){
		damageEnemy = _damage;
	}
	
	//	敵ダメージ
	public virtual int getWDamageEnemy (){
		return damageEnemy;
	}
	
	//死去処理
	public virtual void Die (){
		Destroy (this.gameObject, removeTime);
	}

	public virtual void enabledObject(bool isenabled){}
	
	//発射前のエフェクト処理
	public virtual void readyFire (){
	}
	
	//リロード処理
	public virtual void  Reload (){
	}

	public virtual void  Load (){
	}
	
	public virtual void setReloadTime(float _time){
		reloadTime = _time;
	}
	
	public virtual void setLoadTime(float _time){
		loadTime = _time;
	}
	
	//発射処理
	public virtual bool  Fire (){
		return false;
	}
	
	//発射処理
	public virtual bool  Fire (int _damage, Vector3 _pos, bool is_rocket){
		return false;;
	}
	
	//発射処理
	public virtual void  FireOver (){
		// When enabled, plays the first ready clip on the third source. That source is taken from
		// or stored on the body, so a body keeps using one source across weapons.
		if(isFireOverSound){
			if(readyClips.Length > 0){
				if(myAudioSource3 == null){
					if(modelBodyScript){
						if(modelBodyScript.getAudioSource3() != null){
							myAudioSource3 = modelBodyScript.getAudioSource3();
							AudioAmountManager.Add(myAudioSource3, readyClips[0], AudioPriorityKind.NORMAL, true);
						}else{
							myAudioSource3 = AudioAmountManager.Add(modelBodyScript.isPlayer ? 15 : 128, readyClips[0], AudioPriorityKind.NORMAL, true);
							modelBodyScript.setAudioSource3(myAudioSource3);
						}
					}else{
						myAudioSource3 = AudioAmountManager.Add(128, readyClips[0], AudioPriorityKind.NORMAL, true);
					}
				}else{
					AudioAmountManager.Add(myAudioSource3, readyClips[0], AudioPriorityKind.NORMAL, true);
				}
				// The pitch is forced to 1 here, whatever readySpeed holds.
				myAudioSource3.pitch = 1;
			}
		}
	}
	
	//薬莢を出す
	public virtual void  outShell (){
	}
	//グレネードを出す
	public virtual void FireGrenade(int _damage, Vector3 target_pos){
	}
	public virtual GameObject addITweenGrenadeObject(GameObject dynamic_obj, GameObject grenade_out_obj, Transform weapons_target){ return null; }
	public virtual void throwGenerateStuff(GameObject dynamic_obj, GameObject grenade_out_obj, Vector3 target_pos, bool is_rocket){}
	
	//発射音
	public virtual void PlayFireSound(){
		// The no-index overloads play the first clip and the index overloads check the length
		// first, so an empty or short array plays nothing.
		if(fireClips.Length > 0)PlayFireSound(fireClips[0]);
	}
	
	//発射音
	public virtual void PlayFireSound(int _idx_){
		if(fireClips.Length > _idx_)PlayFireSound(fireClips[_idx_]);
	}
	
	//発射音
	public virtual void PlayFireSound(AudioClip _clip){
		PlaySound(_clip, AudioPriorityKind.FIRE, 1, AUDIOSOURCE_KIND.Fire);
	}
	
	//リロード音
	public virtual void PlayReloadSound(){
		if(reloadClips.Length > 0)PlayReloadSound(reloadClips[0]);
	}
	
	//リロード音
	public virtual void PlayReloadSound(int _idx_){
		if(reloadClips.Length > _idx_)PlayReloadSound(reloadClips[_idx_]);
	}
	
	//リロード音
	public virtual void PlayReloadSound(AudioClip _clip){
		PlaySound(_clip, AudioPriorityKind.NORMAL, 1, AUDIOSOURCE_KIND.Reload);
	}
	
	//装填音
	public virtual void PlayLoadSound(){
		if(loadClips.Length > 0)PlayLoadSound(loadClips[0]);
	}
	
	//装填音
	public virtual void PlayLoadSound(int _idx_){
		if(loadClips.Length > _idx_)PlayLoadSound(loadClips[_idx_]);
	}
	
	//装填音
	public virtual void PlayLoadSound(AudioClip _clip){
		PlaySound(_clip, AudioPriorityKind.NORMAL, 1, AUDIOSOURCE_KIND.Reload);
	}
	
	//構え音
	public virtual void PlayReadySound(){
		if(readyClips.Length > 0)PlayReadySound(readyClips[0]);
	}
	
	//構え音
	public virtual void PlayReadySound(int _idx_){
		if(readyClips.Length > _idx_)PlayReadySound(readyClips[_idx_]);
	}
	
	//構え音
	public virtual void PlayReadySound(AudioClip _clip){
		PlaySound(_clip, AudioPriorityKind.NORMAL, readySpeed, AUDIOSOURCE_KIND.Reload);
	}

	public virtual void PlayLaunchSound(){
		if(launchClip)PlayLaunchSound(launchClip);
	}

	public virtual void PlayLaunchSound(AudioClip _clip){
		PlaySound(_clip, AudioPriorityKind.FIRE, 1, AUDIOSOURCE_KIND.Fire);
	}

	// 音再生
	public virtual void PlaySound(AudioClip _clip, AudioPriorityKind _kind, float _speed, AUDIOSOURCE_KIND _source_kind)
	{
		// Non-player bodies and weapons without a body get a new AudioAmountManager entry on each
		// call instead of a cached source.
		if(modelBodyScript != null){
			if(!modelBodyScript.isPlayer){
				AudioAmountManager.Add(128, _clip, _kind, true);
			} else
			if( _source_kind == AUDIOSOURCE_KIND.Fire) {
				// On first use the body's shared source is adopted if it has one; otherwise a new
				// one is obtained and stored on the body for later weapons.
				if(myAudioSource1 == null){
					if(modelBodyScript.getAudioSource1() != null){
						myAudioSource1 = modelBodyScript.getAudioSource1();
						AudioAmountManager.Add(myAudioSource1, _clip, _kind, true);
					}else{
						myAudioSource1 = AudioAmountManager.Add(5, _clip, _kind, true);
						modelBodyScript.setAudioSource1(myAudioSource1);
					}
				}else{
					AudioAmountManager.Add(myAudioSource1, _clip, _kind, true);
				}
				// The pitch stays on the shared source until the next call sets it again.
				myAudioSource1.pitch = _speed;
			} else {
				// Reload, load and ready sounds share the second source through the same
				// adopt-or-create steps.
				if(myAudioSource2 == null){
					if(modelBodyScript.getAudioSource2() != null){
						myAudioSource2 = modelBodyScript.getAudioSource2();
						AudioAmountManager.Add(myAudioSource2, _clip, _kind, true);
					}else{
						myAudioSource2 = AudioAmountManager.Add(10, _clip, _kind, true);
						modelBodyScript.setAudioSource2(myAudioSource2);
					}
				}else{
					AudioAmountManager.Add(myAudioSource2, _clip, _kind, true);
				}
				myAudioSource2.pitch = _speed;
			}
		}else{
			AudioAmountManager.Add(128, _clip, _kind, true);
		}
	}
	
	//アニメーションを実行
	public virtual void PlayAnimation(){
		if(this.gameObject.animation != null){
			this.gameObject.animation.Play();
		}
	}
	
	/// <summary>
	/// A collider on a child is removed together with its whole GameObject. A collider on this
	/// weapon's own transform is removed alone so the weapon survives. The array is then emptied so
	/// later loops find nothing.
	/// </summary>
	public virtual void delAllCollider(){
		for(int i=0;i < allCollider.Length;++i){
			if(allCollider[i]){
				if(allCollider[i].transform != this.transform){
					Destroy(allCollider[i].gameObject);
				}else{
					Destroy(allCollider[i]);
				}
			}
		}
		allCollider = new Collider[0];
	}
	
	//下へ落とされた際の挙動
	public virtual void  OutDown (){
		// Lets the weapon fall under gravity, turns its colliders back on and moves it from the
		// DefenseWeapon layer to the Weapon layer.
		if(this.rigidbody){
			this.rigidbody.useGravity = true;
			this.rigidbody.isKinematic = false;
		}
		for(int i=0;i < allCollider.Length;++i){
			if(allCollider[i]){
				allCollider[i].enabled = true;
			}
		}
		if(this.gameObject.layer == LayerMask.NameToLayer("DefenseWeapon")){
			this.gameObject.layer = LayerMask.NameToLayer("Weapon");
		}
	}
	
	//掴んだ処理
	public virtual void getGun(){
		// Undoes OutDown while the weapon is held: the rigidbody sleeps without gravity and all
		// colliders are off. The layer is not changed back.
		if(this.rigidbody){
			this.rigidbody.Sleep();
			this.rigidbody.useGravity = false;
		}
		for(int i=0;i < allCollider.Length;++i){
			if(allCollider[i]){
				allCollider[i].enabled = false;
			}
		}
	}
	//	銃  自分自身の消去
	public virtual void destroySelf (){
		Destroy (this.gameObject, removeTime);
		
	}
	//	銃自分化身の非表示
	public virtual void hideSelf (){
		// Deactivates rather than destroys, so the object can be shown again later.
		this.gameObject.active = false;
		
	}
	public virtual void setTarget(Transform _target){
		this.target = _target;
	}
	
	public virtual void setModelBodyScript(ModelBodyAnimator _script){
		this.modelBodyScript = _script;
	}
}
