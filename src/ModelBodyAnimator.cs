/*
 * Drives a character body at runtime. init builds the model parts and materials once, loads
 * weapons into the hands and sets player layers; Start calls it and then makes the root collider
 * ignore the hit and head colliders. SetWeaponName must run before init to get weapons, and Update
 * moves weapons between hand dummies when ModelAnimator's gunChangeHand flag asks for it. The
 * weapon methods forward to the right and left ModelWeaponBase scripts kept by LoadWeapons,
 * skipping a hand without one. Ragdoll, death, revival, head-hurt and hand-dummy methods switch
 * colliders, physics and animation between the standing and fallen states.
 */
using UnityEngine;

[System.Serializable]
public class ModelBodyAnimator : MonoBehaviour
{
	public int kind = 0;
	/// <summary>
	/// Selects the modelObj entry built by init; a value at or past modelObj.Length builds no
	/// parts.
	/// </summary>
	public int index = 0;
	/// <summary>
	/// One index shared by the head, equipment and body material arrays; init checks it only
	/// against bodyMaterials.
	/// </summary>
	public int textutrIndex = 0;
	public GameObject headObj = null;
	public MyModels[] modelObj = null ;
	public MyHandWeapon rHandObj = null;
	public MyHandWeapon lHandObj = null;

	/// <summary>
	/// Decides which hands LoadWeapons fills and which getWeaponGO returns; SetWeaponName
	/// overwrites it from which weapon names are empty.
	/// </summary>
	public HandKind handKind = HandKind.Right; 
	/// <summary>
	/// Set only by SetWeaponName; init loads weapons only when it is true.
	/// </summary>
	protected bool useWeapon = false;
	[HideInInspector] public string gunResPath = "prefab/weapons/";
	/// <summary>
	/// init resets this to 0.
	/// </summary>
	public int useWeaponIdx = 0;
	[HideInInspector] public string gunRightResName = "weapon_m4a1";
	[HideInInspector] public string gunLeftResName = "weapon_m4a1";
	/// <summary>
	/// Copy of handKind taken at the end of SetWeaponName.
	/// </summary>
	HandKind gunHandKind = HandKind.Right; 

	public bool isPlayer = false;
	/// <summary>
	/// Null entries in this array and ragdollCollider are skipped by setRagdollEnable.
	/// </summary>
	[HideInInspector] public Rigidbody[] ragdollRigidbody = null;
	[HideInInspector] public Collider[] ragdollCollider = null;
	/// <summary>
	/// Body hit collider; players get it on the Player layer and then lose it through
	/// delAllCollider, and setRagdollEnable turns it off while ragdolled.
	/// </summary>
	public Collider hitCollider = null; 
	public Collider npcCollider = null;
	/// <summary>
	/// When true and the root has a collider, Start makes physics ignore contacts between the root
	/// collider and the hit and head colliders.
	/// </summary>
	public bool isIgnoreSelfCollider = false;

	CharacterController characterController;
	ModelAnimator animatorScript;
	AIAnimation_Base animationScript;
	[HideInInspector] public ModelWeaponBase lWeaponScript;
	[HideInInspector] public ModelWeaponBase rWeaponScript;

	/// <summary>
	/// Guards init so later calls do nothing; getBigHeadSize also uses it to return -1 or 0.
	/// </summary>
	[HideInInspector] public bool isInit = false ;
	/// <summary>
	/// When set, the next Update moves the object back to initPos and deactivates it, then clears
	/// the flag so this happens once.
	/// </summary>
	[HideInInspector] public bool isInitCloseSelf = false ; 
	[HideInInspector] public Vector3 initPos = Vector3.zero;

	/// <summary>
	/// LoadWeapons passes these to a new weapon only when both are nonzero; setDamageHP stores them
	/// and also pushes them to weapons already loaded.
	/// </summary>
	public float levelDataDamage = 0;
	[HideInInspector] public float levelDataHP = 0;

	public AudioSource myAudioSource1 = null ;
	public AudioSource myAudioSource2 = null ;
	public AudioSource myAudioSource3 = null ;

	//--------------------------------------------------------------
	// AWAKE
	//--------------------------------------------------------------
	public virtual void Awake() 
	{
		// Either lookup may find nothing; several methods below fetch ModelAnimator again on
		// demand.
		characterController = (CharacterController)GetComponent("CharacterController");
		animatorScript = (ModelAnimator)GetComponent("ModelAnimator");
	}

	//--------------------------------------------------------------
	// START
	//--------------------------------------------------------------
	public virtual void Start() 
	{
		// init runs first so headObj refers to the spawned head part before its collider is used.
		init();
		if(isIgnoreSelfCollider && gameObject.collider)
		{
			if(hitCollider)
			{
				Physics.IgnoreCollision(hitCollider,gameObject.collider);
			}
			if(headObj)
			{
				if(headObj.collider)
				{
					Physics.IgnoreCollision(headObj.collider,gameObject.collider);
				}
			}
		}
		
	}

	//--------------------------------------------------------------
	// スターtのさい一度だけ行いたい初期設定
	//--------------------------------------------------------------
	public virtual void init()
	{
		//最初に行う初期設定
		if(!isInit)
		{
			// Set before any work so a second call skips everything, even if the first one failed
			// partway.
			isInit = true ; 
			if(index < modelObj.Length)
			{
				//インデックスで指定されているモデルデータを取得する
				MyModels models = modelObj[index];
				
				//もしテキスチャインデックスがボディテクスチャの数を越えていたら０にする
				if(textutrIndex >= models.bodyMaterials.Length)
				{
					if(Debug.isDebugBuild)
						Debug.LogError(" name :"+gameObject.name+" ,textutrIndex : "+textutrIndex+" is over of size");
					textutrIndex = 0;
				}
				
				for(int i = 0; i < models.obj.Length; i++)
				{
					GameObject go = (GameObject)Instantiate(models.obj[i].go);
					go.transform.parent = models.obj[i].dummy ;
					go.transform.localPosition = Vector3.zero ;
					go.transform.localRotation = Quaternion.identity ;
					
					// Same split as in ModelBody: a part whose text before the first underscore
					// contains Head becomes headObj, and the rest take equipment materials.
					string[] s = go.name.ToString().Split("_"[0]);
					if(s.Length > 0)
					{
						//オブジェクトの名前が「Head」の場合はヘッドマテリアルを付ける
						if(s[0].Contains("Head"))
						{
							headObj = go;
							// Assigning sharedMaterial sets the material asset directly without
							// making a per-renderer copy.
							if(headObj.renderer.sharedMaterial != models.headMaterials[textutrIndex])
								headObj.renderer.sharedMaterial = models.headMaterials[textutrIndex];
						}else{
							//装備を付ける
							if(models.equipMaterials.Length > 0)
							{
								if(go.renderer.sharedMaterial != models.equipMaterials[textutrIndex])
									go.renderer.sharedMaterial = models.equipMaterials[textutrIndex];
							}
						}
					}
				}
				
				//ボディーに対応したマテリアル（テクスチャ）を付ける
				if(models.bodyRender.renderer.sharedMaterial != models.bodyMaterials[textutrIndex])
					models.bodyRender.renderer.sharedMaterial = models.bodyMaterials[textutrIndex];
			}
			
			// Reset on each first init; init itself does not read it afterwards.
			useWeaponIdx = 0;

			//武器を付ける場合
			if(useWeapon)
			{
				// Uses the names stored by SetWeaponName, and LoadWeapons skips any hand whose
				// name is empty.
				LoadWeapons(gunResPath,gunRightResName,gunLeftResName);
			}
			if(isPlayer)
			{
				// Root, hit collider and head all move to the Player layer, so hitCollider and
				// headObj must be set for a player; the hit and head colliders are then destroyed.
				gameObject.layer = LayerMask.NameToLayer("Player");
				hitCollider.gameObject.layer = LayerMask.NameToLayer("Player");
				headObj.layer = LayerMask.NameToLayer("Player");
				delAllCollider();
			}
		}
	}
	
	
	//--------------------------------------------------------------
	// UPDATE
	//--------------------------------------------------------------
	public virtual void Update() 
	{
		if(isInitCloseSelf)
		{
			// Restores the stored position before deactivating so the object reappears there when
			// activated again.
			transform.localPosition = initPos ;
			gameObject.SetActive(false);
			isInitCloseSelf = false;
		}
		
		//銃を持ち変える場合
		gunChangeHand();
		
		//銃を戻す場合
		gunReturnHand();
	}

	//====================================================================================
	//再び立ち上がったら呼ぶ処理
	//====================================================================================
	public virtual void playAgain()
	{
		// Reparents the weapons to their own hand dummies, undoing a swap or a drop from setDead,
		// and clears the head texture offset.
		resumeWeaponGODummy();
		setHeadHurt(false);
	}

	//--------------------------------------------------------------
	// ゲームオブジェクトの名前設定
	//--------------------------------------------------------------
	public virtual void SetWeaponName(string _path, string _weaponnameR) 
	{
		// With a non-empty right name and an empty left name this yields HandKind.Right.
		SetWeaponName(_path,_weaponnameR,string.Empty);

	}
	//--------------------------------------------------------------
	// ゲームオブジェクトの名前設定
	//--------------------------------------------------------------
	public virtual void SetWeaponName(string _path, string _weaponnameR, string _weaponnameL) 
	{
		gunResPath = _path;
		gunRightResName = _weaponnameR;
		gunLeftResName = _weaponnameL;
		useWeapon = true;
		// An empty right name gives Left even when the left name is also empty; otherwise an empty
		// left name gives Right, and both set gives TwoHand, e.g. (weapon_m4a1, empty) gives
		// Right.
		if(_weaponnameR == string.Empty)
		{
			handKind = HandKind.Left;
		}else if(_weaponnameL == string.Empty){
			handKind = HandKind.Right;
		}else{
			handKind = HandKind.TwoHand;
		}
		gunHandKind = handKind;
	}


	//--------------------------------------------------------------
	// 指定パスの武器をインスタンス化する
	//--------------------------------------------------------------
	public virtual void LoadWeapons(string _path, string _weaponnameR, string _weaponnameL)
	{
		string req = null;
		GameObject go = null ;
		GameObject prefab = null ;

		// A hand is loaded only when its name is non-empty and handKind includes that hand.
		if(_weaponnameR != string.Empty)
		{
		// リソースの呼び出し
		req = _path+_weaponnameR;
		prefab = (GameObject)Resources.Load(req,typeof(GameObject));
		
		//右手か両手の場合
		if( handKind == HandKind.Right || handKind == HandKind.TwoHand )
		{		
			rHandObj.weaponObj.go = prefab ;
			
			// 武器をインスタンス化
			go = (GameObject)Instantiate(prefab);
			// Naming the copy after the resource removes the (Clone) suffix that Instantiate adds.
			go.name = _weaponnameR;
			
			// ボーンにオブジェクトのトランスフォームを合わせて親子付け
			go.transform.parent = rHandObj.weaponObj.dummy ;
			// 合わせて調整
			go.transform.localPosition = Vector3.zero ;
			go.transform.localRotation = Quaternion.identity ;
			
			rHandObj.dynamicWeaponObj = go;
			rWeaponScript = go.GetComponent<ModelWeaponBase>();
			rWeaponScript.setModelBodyScript(this);
			// Damage values are set only when both level values are nonzero; otherwise this method
			// leaves the weapon's values alone.
			if(levelDataDamage != 0 && levelDataHP != 0 && rWeaponScript != null)
			{
				rWeaponScript.setWDamage((int)levelDataDamage);
				rWeaponScript.setWDamageEnemy((int)levelDataHP);
			}
			if(isPlayer)
			{
					ModelWeapon mw = go.GetComponent<ModelWeapon>()	;
					// Module levels come from the first four weaponsDataLv entries: a level of 2
					// turns a module on (1), any other level off (0), e.g. {2,1,0,2} gives
					// {1,0,0,1}. A non-empty array therefore needs at least four entries.
					if(mw && weaponsDataLv.Length > 0)
					{	
						int[] moduleLv = new int[4];
						for(int r = 0; r < 4; r++)
						{
							if(weaponsDataLv[r] == 2)
								moduleLv[r] = 1;
							else
								moduleLv[r] = 0;
						}
						mw.moduleLv = moduleLv;
					}

					// A player's right-hand weapon loses its rigidbody and colliders, so it
					// follows the hand without physics.
					if(go.rigidbody)
						Destroy(go.rigidbody);

					if(rWeaponScript)
						rWeaponScript.delAllCollider();
			}

		}
		}

		if(_weaponnameL != string.Empty)
		{
		// リソースの呼び出し
		req = _path+_weaponnameL;
		prefab = (GameObject)Resources.Load(req,typeof(GameObject));
		
		if( handKind == HandKind.Left || handKind == HandKind.TwoHand )
		{
			lHandObj.weaponObj.go = prefab ;
			
			// 武器をインスタンス化
			go = (GameObject)Instantiate(prefab);
			go.name = _weaponnameL;
			
			// ボーンにオブジェクトのトランスフォームを合わせて親子付け
			go.transform.parent = lHandObj.weaponObj.dummy ;
			// 合わせて調整
			go.transform.localPosition = Vector3.zero ;
			go.transform.localRotation = Quaternion.identity ;
			// The left copy is also forced to unit local scale under its dummy.
			go.transform.localScale = Vector3.one;
			
			lHandObj.dynamicWeaponObj = go;
			lWeaponScript = go.GetComponent<ModelWeaponBase>();
			lWeaponScript.setModelBodyScript(this);
			if(levelDataDamage != 0 && levelDataHP != 0 && lWeaponScript != null)
			{
				lWeaponScript.setWDamage((int)levelDataDamage);
				lWeaponScript.setWDamageEnemy((int)levelDataHP);
			}
		}
		}
	}

	
	//--------------------------------------------------------------
	// モデルをインデックスにて指定
	//--------------------------------------------------------------
	public virtual void SetModelIndex(int model_idx, int texture_idx, int animator_idx) 
	{
		index = model_idx;
		textutrIndex = texture_idx;
		// -1 leaves the animator untouched; any other index applies that AnimatorData right away
		// rather than at init.
		if(animator_idx != -1)
		{
			if(!animatorScript)
				animatorScript = GetComponent<ModelAnimator>();
			if(animatorScript)
				animatorScript.initAnimatorData(AnimatorData.getAnimatorData(animator_idx), animator_idx);
		}
	}

	//--------------------------------------------------------------
	//アニメーションコントローラーのセット
	//--------------------------------------------------------------
	public virtual void setAnimatorController(RuntimeAnimatorController _controller)
	{
		// Fetched here because Awake may not have run yet.
		if(!animatorScript)
			animatorScript = GetComponent<ModelAnimator>();
		if(animatorScript)
			animatorScript.setController(_controller);
	}

	//--------------------------------------------------------------
	// 関節剛体の有効設定
	//--------------------------------------------------------------
	public virtual void setRagdollEnable(bool _enable)
	{
		// Enabling gives the limb bodies gravity and non-kinematic physics and turns their
		// colliders on, while the character controller, hit, head and NPC colliders and the
		// animator go off; false reverses every setting.
		for(int i=0 ; i<ragdollRigidbody.Length ; i++)
		{
			if(ragdollRigidbody[i])
			{
				ragdollRigidbody[i].useGravity = _enable ;
				ragdollRigidbody[i].isKinematic = !_enable ;
			}
		}

		for(int i=0 ; i<ragdollCollider.Length ; i++)
		{
			if(ragdollCollider[i])
			{
				ragdollCollider[i].enabled = _enable ;
			}
		}

		if(characterController != null)	characterController.enabled = !_enable ;

		if(hitCollider){hitCollider.enabled = !_enable ;}
		if(headObj.collider){headObj.collider.enabled = !_enable ;}
		if(npcCollider){npcCollider.enabled = !_enable ;}

		if(animatorScript) animatorScript.setAnimatorEnabled(!_enable);
	}

	//--------------------------------------------------------------
	// 装備しているWeaponのゲームオブジェクトを取得
	//--------------------------------------------------------------
	public virtual GameObject[] getWeaponGO()
	{
		GameObject[] go = null;
		int idx = 0;
		// Two slots for TwoHand (right first) and one otherwise; a slot holds null if that hand
		// has no spawned weapon.
		if(handKind == HandKind.TwoHand)
		{
			go = new GameObject[2];
		}else{
			go = new GameObject[1];
		}

		if( handKind == HandKind.Right || handKind == HandKind.TwoHand )
		{	
			go[idx++] = rHandObj.dynamicWeaponObj;
		}
		if( handKind == HandKind.Left || handKind == HandKind.TwoHand )
		{
			go[idx++] = lHandObj.dynamicWeaponObj;
		}

		return go;
	}
	/// <summary>
	/// Installs an existing object as the right-hand weapon, takes its ModelWeaponBase and snaps it
	/// to the right dummy when handKind includes the right hand.
	/// </summary>
	public virtual void setRighrWeaponGO(GameObject weapon_go)
	{
		rHandObj.dynamicWeaponObj = weapon_go;

		rWeaponScript = rHandObj.dynamicWeaponObj.GetComponent<ModelWeaponBase>();
		resumeWeaponGODummy();
	}

	//--------------------------------------------------------------
	// 装備している武器を元の持ち位置にしてください
	//--------------------------------------------------------------
	public virtual void resumeWeaponGODummy()
	{
		// A hand is reset only when it has a weapon script and handKind includes it, and its
		// weapon returns to the dummy's origin with no local rotation.
		GameObject go = null;
		if(rWeaponScript)
		{
			if( handKind == HandKind.Right || handKind == HandKind.TwoHand )
			{	
				go = rHandObj.dynamicWeaponObj;
				go.transform.parent = rHandObj.weaponObj.dummy;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
			}
		}
		if(lWeaponScript)
		{
			if( handKind == HandKind.Left || handKind == HandKind.TwoHand )
			{
				go = lHandObj.dynamicWeaponObj;
				go.transform.parent = lHandObj.weaponObj.dummy;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
			}
		}
	}

	//--------------------------------------------------------------
	// gunChangeHand == 1の場合に持ち変えを行います
	//--------------------------------------------------------------
	public virtual void gunChangeHand()
	{
		//銃を持ち変える場合
		if(animatorScript && animatorScript.gunChangeHand == 1)
		{
			// State 1 means swap requested and 2 means swapped. Setting 2 first makes the swap run
			// once instead of every frame. The weapon sits at the new hand's dummy, as on return.
			animatorScript.gunChangeHand = 2;
			GameObject go = null;
			// A right-hand weapon moves to the left dummy and a left-hand one to the right;
			// TwoHand matches neither branch, so nothing moves but the state still becomes 2.
			if(handKind == HandKind.Right)
			{
				go = rHandObj.dynamicWeaponObj;
				go.transform.parent = lHandObj.weaponObj.dummy;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
			}
			if(handKind == HandKind.Left)
			{
				go = lHandObj.dynamicWeaponObj;
				go.transform.parent = rHandObj.weaponObj.dummy;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
			}
		}
	}

	//--------------------------------------------------------------
	// gunChangeHand == 3の場合に元に戻します
	//--------------------------------------------------------------
	public virtual void gunReturnHand()
	{
		// State 3 asks for the return; after reparenting, ModelAnimator resets its swap data, so
		// this also runs only once.
		if(animatorScript && animatorScript.gunChangeHand == 3)
		{
			GameObject go = null;
			if(handKind == HandKind.Right)
			{
				go = rHandObj.dynamicWeaponObj;
				go.transform.parent = rHandObj.weaponObj.dummy;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
			}
			if(handKind == HandKind.Left)
			{
				go = lHandObj.dynamicWeaponObj;
				go.transform.parent = lHandObj.weaponObj.dummy;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
			}
			animatorScript.initGunChangeHandData();
		}
	}


	//--------------------------------------------------------------
	// 攻撃力とＨＰの設定
	//--------------------------------------------------------------
	public virtual void setDamageHP(float _damage, float _hp) 
	{
		// Stored for weapons loaded later and applied now to loaded ones; both floats are
		// truncated to int, e.g. 12.9 becomes 12.
		levelDataDamage = _damage;
		levelDataHP = _hp;
		if(rWeaponScript != null)
		{
			rWeaponScript.setWDamage((int)_damage);
			rWeaponScript.setWDamageEnemy((int)_hp);
		}
		if(lWeaponScript != null)
		{
			lWeaponScript.setWDamage((int)_damage);
			lWeaponScript.setWDamageEnemy((int)_hp);
		}
	}

	//--------------------------------------------------------------
	// 銃、弾、移動の速さ、地面設置位置を変更するためにセット
	//--------------------------------------------------------------
	public virtual void setAnimatorDataIdx(int _idx)
	{
		if(animatorScript == null)
			animatorScript = GetComponent<ModelAnimator>();
		animatorScript.setAnimatorDataIdx(_idx);
	}


	//--------------------------------------------------------------
	// 当たり処理削除
	//--------------------------------------------------------------
	public virtual void delAllCollider()
	{
		// Destroy removes the components at the end of the current frame, not at once.
		if(hitCollider)		Destroy(hitCollider);
		if(headObj)
		{
			if(headObj.collider)
				Destroy(headObj.collider);
		}
	}


	//--------------------------------------------------------------
	// 武器と弾の設定をセットする
	//--------------------------------------------------------------
	int WeaponDataIdxSniper = 0;
	int WeaponDataIdxRecoil = 1 ;
	int WeaponDataIdxGrenade = 2 ;
	int WeaponDataIdxMagazine = 3 ;
	/// <summary>
	/// Levels copied in by setWeaponsDataLv; LoadWeapons reads four of them for a player's weapon
	/// modules.
	/// </summary>
	public int[] weaponsDataLv = null ;

	public virtual void setWeaponsDataLv(int[] _lvs)
	{
		// Copies the values, so later changes to the caller's array don't reach the stored levels.
		weaponsDataLv = new int[_lvs.Length];
		for(int i=0 ; i<_lvs.Length ; i++)
		{
			weaponsDataLv[i] = _lvs[i];
		}
	}
	public virtual bool weaponFireR()
	{
		// True only when a right weapon script exists and its Fire returns true.
		return rWeaponScript != null && rWeaponScript.Fire();
	}
	public virtual bool weaponFireL()
	{
		return lWeaponScript != null && lWeaponScript.Fire();
	}
	public virtual bool weaponFire()
	{
		bool b = false;
		// Each side is called before the ||, so both hands fire; writing b || weaponFireL() would
		// skip the left once b is true.
		b = weaponFireR() || b ;
		b = weaponFireL() || b ;
		return b;
	}
	
	/// <summary>
	/// Overload that passes damage, a position and a rocket flag through to each weapon's Fire.
	/// </summary>
	public virtual void weaponFireR(int _damage, Vector3 _pos, bool is_rocket)
	{
		if(rWeaponScript != null)
			rWeaponScript.Fire(_damage, _pos, is_rocket);
	}
	public virtual void weaponFireL(int _damage, Vector3 _pos, bool is_rocket)
	{
		if(lWeaponScript != null)
			lWeaponScript.Fire(_damage, _pos, is_rocket);
	}
	public virtual void weaponFire(int _damage, Vector3 _pos, bool is_rocket)
	{
		weaponFireR(_damage, _pos, is_rocket);
		weaponFireL(_damage, _pos, is_rocket);
	}
	/// <summary>
	/// The two-argument overloads call FireGrenade instead of Fire.
	/// </summary>
	public virtual void weaponFireR(int _damage, Vector3 _pos)
	{
		
		if(rWeaponScript != null)
			rWeaponScript.FireGrenade(_damage, _pos);
	}
	public virtual void weaponFireL(int _damage, Vector3 _pos)
	{
		
		if(lWeaponScript != null)
			lWeaponScript.FireGrenade(_damage, _pos);
	}
	public virtual void weaponFire(int _damage, Vector3 _pos)
	{
		weaponFireR(_damage, _pos);
		weaponFireL(_damage, _pos);
	}
	
	public virtual void weaponFireOverR()
	{
		if(rWeaponScript != null)
			rWeaponScript.FireOver() ;
	}

	public virtual void weaponFireOverL()
	{
		if(lWeaponScript != null)
			lWeaponScript.FireOver() ;
	}
	public virtual void weaponFireOver()
	{
		weaponFireOverR();
		weaponFireOverL();
	}
	

	public virtual void weaponOutShellR()
	{
		if(rWeaponScript != null)
			rWeaponScript.outShell() ;
	}
	
	public virtual void weaponOutShellL()
	{
		if(lWeaponScript != null)
			lWeaponScript.outShell() ;
	}
	public virtual void weaponOutShell()
	{
		weaponOutShellR();
		weaponOutShellL();
	}

	/// <summary>
	/// Reloads every hand that has a weapon script.
	/// </summary>
	public virtual void weaponReload()
	{
		if(rWeaponScript != null)
			rWeaponScript.Reload() ;
		if(lWeaponScript != null)
			lWeaponScript.Reload() ;
	}
	
	public virtual void weaponLoad()
	{
		if(rWeaponScript != null)
			rWeaponScript.Load() ;
		if(lWeaponScript != null)
			lWeaponScript.Load() ;
	}

	public virtual void weaponSetReloadTime(float _time)
	{
		if(rWeaponScript != null)
			rWeaponScript.setReloadTime(_time);
		if(lWeaponScript != null)
			lWeaponScript.setReloadTime(_time);
	}
	public virtual void weaponSetLoadTime(float _time)
	{
		if(rWeaponScript != null)
			rWeaponScript.setLoadTime(_time);
		if(lWeaponScript != null)
			lWeaponScript.setLoadTime(_time);
	}

	public virtual void weaponReadyFireR()
	{
		if(rWeaponScript != null)
			rWeaponScript.readyFire();
	}

	public virtual void weaponReadyFireL()
	{
		if(lWeaponScript != null)
			lWeaponScript.readyFire();
	}
	public virtual void weaponReadyFire()
	{
		weaponReadyFireR();
		weaponReadyFireL();
	}


	public virtual void weaponAddBulletR()
	{
		if(rWeaponScript != null)
			rWeaponScript.enabledObject(true);
	}
	public virtual void weaponAddBulletL()
	{
		if(lWeaponScript != null)
			lWeaponScript.enabledObject(true);
	}
	public virtual void weaponAddBullet()
	{
		weaponAddBulletR();
		weaponAddBulletL();
	}

	public virtual void weaponSetTargetR(Transform _target)
	{
		if(rWeaponScript != null)
			rWeaponScript.setTarget(_target);
	}
	public virtual void weaponSetTargetL(Transform _target)
	{
		if(lWeaponScript != null)
			lWeaponScript.setTarget(_target);
	}
	/// <summary>
	/// Sets the same target on both weapons through weaponSetTargetR and weaponSetTargetL.
	/// </summary>
	public virtual void weaponAddBullet(Transform _target)
	{
		weaponSetTargetR(_target);
		weaponSetTargetL(_target);
	}

	//--------------------------------------------------------------
	// 死んだ時に武器を手から外して落とす
	//--------------------------------------------------------------
	public virtual  void setDead()
	{
		// Each held weapon is unparented so it stays in the world, then its ModelWeaponBase
		// handles the drop; playAgain reattaches it through resumeWeaponGODummy.
		GameObject[] go = getWeaponGO();
		if(go != null)
		{
			for(int i = 0; i < go.Length; i++)
			{
				if(go[i])
				{
					go[i].transform.parent = null;
					ModelWeaponBase mwb = go[i].GetComponent<ModelWeaponBase>();
					mwb.OutDown();
				}
			}
		}
	}

	//--------------------------------------------------------------
	// 死んだ場合のアニメーション
	//--------------------------------------------------------------
	public virtual void setDeadAnimator()
	{
		// Fetched on demand, since Awake does not look up AIAnimation_Base.
		if(animationScript == null)
			animationScript = GetComponent<AIAnimation_Base>();
		if(animationScript)
			animationScript.playDeath();
	}

	//--------------------------------------------------------------
	// 再び立ち上がった場合のアニメーション
	//--------------------------------------------------------------
	public virtual void setRrevivalAnimator()
	{
		// Plays Die Over first and then Aim on ModelAnimator.
		animatorScript.Play("Die Over", true);	
		animatorScript.Play("Aim");	
	}

	public virtual void setHeadHurt(bool _enabled)
	{
		// Shifts the head's main texture by half its width when true and back to 0 when false;
		// using material gives this head its own material instance.
		if(headObj)
			headObj.renderer.material.SetTextureOffset("_MainTex",new Vector2(_enabled ? 0.5f : 0, 0));

		if(headObj)
		{
			//false のときは呼ばない。なぜなら、headHurtをオンにして playDead()して対応しているから
			if(_enabled)
			{
				if(animationScript == null)
					animationScript = GetComponent<AIAnimation_Base>();
				// The hurt animation plays only when ModelAnimator reports that firing is allowed.
				if(animationScript && animatorScript && animatorScript.getCanFire())
					animationScript.playHurt();
			}
		}
	}

	public virtual bool setBigHeadSize(float _bgs)
	{
		if(headObj != null)
		{
			// Uniform scale on the head, e.g. 2 doubles it on every axis; returns false when there
			// is no head.
			headObj.transform.localScale = new Vector3(_bgs, _bgs, _bgs);
			return true;
		}
		return false;
	}

	public virtual float getBigHeadSize()
	{
		if(headObj != null)
		{
			return headObj.transform.localScale.x;
		}
		// Without a head this returns -1 after init and 0 before it, which lets a caller tell a
		// headless model from one not yet built.
		return isInit ? -1 : 0;
	}


	//--------------------------------------------------------------
	// 右手のダミーにオブジェクトを付け外しする
	//--------------------------------------------------------------
	public virtual void setObjectToRightHandDummy(Transform _tf, bool _enabled)
	{
		if(_tf != null)
		{
			// The two-argument overloads pass is_init false, so the object keeps its world pose
			// when attached.
			setObjectToHandDummy(_tf, _enabled, rHandObj, false);
		}
	}

	//--------------------------------------------------------------
	// 右手のダミーにオブジェクトを付け外しする
	//--------------------------------------------------------------
	public virtual void setObjectToRightHandDummy(Transform _tf, bool _enabled, bool is_init)
	{
		if(_tf != null)
		{
			setObjectToHandDummy(_tf, _enabled, rHandObj, is_init);
		}
	}

	//--------------------------------------------------------------
	// 左手のダミーにオブジェクトを付け外しする
	//--------------------------------------------------------------
	public virtual void setObjectToLeftHandDummy(Transform _tf, bool _enabled)
	{
		if(_tf != null)
		{
			setObjectToHandDummy(_tf, _enabled, lHandObj, false);
		}
	}
	
	//--------------------------------------------------------------
	// 左手のダミーにオブジェクトを付け外しする
	//--------------------------------------------------------------
	public virtual void setObjectToLeftHandDummy(Transform _tf, bool _enabled, bool is_init)
	{
		if(_tf != null)
		{
			setObjectToHandDummy(_tf, _enabled, lHandObj, is_init);
		}
	}

	//--------------------------------------------------------------
	// 手のダミーにオブジェクトを付け外しする
	//--------------------------------------------------------------
	public virtual void setObjectToHandDummy(Transform _tf, bool _enabled, MyHandWeapon _handObj, bool is_init)
	{
		if(_tf != null)
		{
			if(_enabled)
			{
				ColliderSet cs = null ;
				
				// The attached object is expected to carry its own ModelBodyAnimator; its hit
				// collider and head each get a ColliderSet that points back to the object.
				ModelBodyAnimator mc =_tf.gameObject.GetComponent<ModelBodyAnimator>();
				if(mc.hitCollider != null)
				{
					cs = mc.hitCollider.gameObject.AddComponent<ColliderSet>();
					cs.myScriptTF = _tf ;
				}
				if(mc.headObj != null)
				{
					cs = mc.headObj.AddComponent<ColliderSet>();
					cs.myScriptTF = _tf ;
				}
				_tf.parent = _handObj.weaponObj.dummy;

				// Setting parent keeps the world pose; is_init snaps the object to the dummy's
				// origin with no local rotation.
				if(is_init)
				{
					_tf.transform.localPosition = Vector3.zero;
					_tf.transform.localRotation = Quaternion.identity;
				}
			}else{
				// Detaching only unparents; the ColliderSet components added when attaching stay
				// in place.
				_tf.parent = null;
			}
		}
	}

	//--------------------------------------------------------------
	// AudioSource
	//--------------------------------------------------------------
	public virtual void setAudioSource1(AudioSource _as){myAudioSource1 = _as;}
	public virtual AudioSource getAudioSource1(){return myAudioSource1;}
	public virtual void setAudioSource2(AudioSource _as){myAudioSource2 = _as;}
	public virtual AudioSource getAudioSource2(){return myAudioSource2;}
	public virtual void setAudioSource3(AudioSource _as){myAudioSource3 = _as;}
	public virtual AudioSource getAudioSource3(){return myAudioSource3;}
}
