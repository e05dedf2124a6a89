/*
 * Drives a gun model. Awake gathers the per-kind attachment prefab lists, and Start builds the
 * attachments once through init and swaps the muzzle effect prefabs by effect level. Fire plays
 * the shot sound, the muzzle particles and the shell ejection. The muffler level decides both the
 * fire clip and which muzzle effect prefab and mount are used. The muzzle effect is created on
 * first use and reused on later shots, while grenades are spawned separately through FireGrenade.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ModelWeapon : ModelWeaponBase {
	/// <summary>
	/// Index into isDefault, moduleLv and goModule; Max is the array size, not a module.
	/// </summary>
	public enum ModuleKind{
		Scope,
		Muffier,
		Grenade,
		Magazine,
		Max,
	}
	
	/// <summary>
	/// Per kind, true makes moduleLv a direct index into that kind's prefab list, so level 0 gives
	/// the first prefab. False means level 0 has no attachment and level n uses prefab n-1.
	/// </summary>
	public bool[] isDefault         = new bool[(int)ModuleKind.Max];
	public int[] moduleLv           = new int[(int)ModuleKind.Max];
	public Transform dummyGunFire 	= null;							//銃のエフェクト出現位置
	public Transform dummyGunFire2 	= null;							//生成のエフェクト出現位置
	public Transform dummyShell 	= null;							//薬莢出現位置
	public Transform dummyGrenade 	= null;							//グレネード出現位置
	public GameObject goGrenade;
	public GameObject goGunFire 	= null;							//銃のエフェクトオブジェクト
	public GameObject goGunFire2 	= null;							//生成のエフェクトオブジェクト
	public GameObject goShell 		= null;							//薬莢オブジェクト

	public GameObject[] goModScope;
	public GameObject[] goModMuffier;
	public GameObject[] goModGrenade;
	public GameObject[] goModMagazine;
	/// <summary>
	/// Filled in Awake from the four inspector arrays in ModuleKind order, so init must not run
	/// before Awake.
	/// </summary>
	public Array[] goModule = new Array[(int)ModuleKind.Max];

	private GameObject dynamicGunFire    = null ;						//弾道エフェクト動的生成用
	public float dynamicGunFireTime 	= 0.1f;						//弾道エフェクト時間
	private float dynamicGunFireTimes   = 0 ;							//弾道エフェクト時間カウント
	private float gunFireRotationZ      = 0 ;							//弾道エフェクト回転値記憶用

	public Vector3 shellVForce 			= new Vector3(0, 0, 10);
	public bool		isInit				= false;							//初期化フラグ
	public bool		isOutShell			= true;							//弾発射フラグ

	/// <summary>
	/// Holds the attachments spawned by init; each later init destroys them and empties the list
	/// before rebuilding.
	/// </summary>
	public Array moduleArray = new Array();
	
	virtual public void  Awake (){
		goModule[(int)ModuleKind.Scope] = new Array(goModScope);
		goModule[(int)ModuleKind.Muffier] = new Array(goModMuffier);
		goModule[(int)ModuleKind.Grenade] = new Array(goModGrenade);
		goModule[(int)ModuleKind.Magazine] = new Array(goModMagazine);
	}
	
	virtual public void  Start (){
		if(!isInit){
			isInit = true;
			init();
		}

		Effect_Level level = ConstInstance.getEffectLevel();
		// The suffix is "_low" only at High level; at any other level the check below is skipped
		// and nothing is swapped.
		string lowSuffix = level != Effect_Level.High ? string.Empty : "_low";

		if (lowSuffix != string.Empty) {
			string nameCheck = null;
			if(goGunFire) {
				nameCheck = goGunFire.name.Replace(lowSuffix, string.Empty);
				// If the name held the suffix, the prefab without it is loaded instead, for
				// example Fire_low becomes Prefab/particles/WeaponEffect/Fire; a failed load
				// leaves the field null.
				if(nameCheck != goGunFire.name) goGunFire = Resources.Load("Prefab/particles/WeaponEffect/" + nameCheck) as GameObject;
			}
			
			if(goGunFire2) {
				nameCheck = goGunFire2.name.Replace(lowSuffix, string.Empty);
				if(nameCheck != goGunFire2.name) goGunFire2 = Resources.Load("Prefab/particles/WeaponEffect/" + nameCheck) as GameObject;
			}
		}
	}
	
	public virtual void init(){
		int i=0;
		GameObject go = null;
		int cnt = moduleArray.length;
		if(cnt > 0){
			// Pops and destroys from the front so no attachment from a previous build stays
			// parented under the weapon.
			while(moduleArray.length > 0){
				go = moduleArray[0] as GameObject;
				moduleArray.RemoveAt(0);
				Destroy(go);
			}
			moduleArray.Clear();
		}
		for(i=0;i<moduleLv.Length;++i){
			if(isDefault[i]){
				// With isDefault true, moduleLv 2 spawns goModule[i][2]; a level at or past the
				// list length spawns nothing.
				if(moduleLv[i] < goModule[i].length){
					go = Instantiate (goModule[i][moduleLv[i]] as Object) as GameObject;
					// The attachment is snapped onto the weapon's origin, so any offset must come
					// from the prefab itself.
					go.transform.parent = this.transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					go.name = "Module"+i+"_"+moduleLv[i];
					moduleArray.Add(go);
				}
			}else{
				// With isDefault false, moduleLv 2 spawns goModule[i][1], named Module{i}_1, and
				// level 0 spawns nothing.
				if(moduleLv[i] > 0){
					int lv = moduleLv[i]-1;
					if(lv < goModule[i].length){
						go = Instantiate (goModule[i][lv] as Object) as GameObject;
						go.transform.parent = this.transform;
						go.transform.localPosition = Vector3.zero;
						go.transform.localRotation = Quaternion.identity;
						go.name = "Module"+i+"_"+lv;
						moduleArray.Add(go);
					}
				}
			}
		}
	}

	//ゲームの処理
	public virtual void  Update (){
	}
	
	public override void  Reload (){
		PlayReloadSound();
	}

	public override void  Load (){
		PlayLoadSound();
	}
	
	//発射処理
	public override bool  Fire (){
		// Any muffler level picks the second fire clip; PlayFireSound(1) plays nothing if there
		// are fewer than two clips.
		if(moduleLv[(int)ModuleKind.Muffier] > 0){
			PlayFireSound(1);
		}else{
			PlayFireSound();
		}
		if(goGunFire){
			gunFireParticle();
		}
		
		if(isOutShell){
			outShell();
		}
		
		return true;
	}
	
	//薬莢を出す
	public override void  outShell (){
		if(goShell && dummyShell){
			GameObject go = null ;
			Vector3 force = new Vector3();
			// A shell is spawned only when both global checks allow it; otherwise this shot ejects
			// nothing.
			if(ShellAmountManager.getDistanceCanAdd(this.transform.position.z) && VRParticleMax.getCanMakeEnemyPar()) {
				go = Instantiate (goShell , dummyShell.position, dummyShell.rotation) as GameObject;
				if(shellVForce.x < 0){
					force = new Vector3(-shellVForce.x + Random.Range(0, 5), shellVForce.y, shellVForce.z);
				}else{
					force = new Vector3(-shellVForce.x + Random.Range(0, 5), shellVForce.y, shellVForce.z);
				}
				// Force is in the shell's local space, with 0 to 4 extra units on x from the
				// integer Random.Range.
				go.GetComponent<Rigidbody>().AddRelativeForce(force);

				go.GetComponent<Rigidbody>().AddRelativeTorque(0, 100, 0);

				ShellAmountManager.Add(go);
			}
		}else if(Debug.isDebugBuild){
			Debug.LogError(this.gameObject.name + " *シェルがないか、ダミーからのポジションが設定されていません");
		}
	}
	
	//グレネードを出す
	public override void FireGrenade(int _damage, Vector3 target_pos){
		
		GameObject go =null;
		
		// Without a mount the position falls back to the origin, but then no grenade is spawned
		// because the next check also needs dummyGrenade.
		Vector3 pos = dummyGrenade ? dummyGrenade.transform.position : Vector3.zero;
		
		if(goGrenade && dummyGrenade){
			go = Instantiate (goGrenade , pos, dummyGrenade.rotation ) as GameObject;
		}
		if(go != null){
			#region //グレネードの弾道を直接指定する場合
			
			Transform[] transforms = go.GetComponentsInChildren<Transform>();
			
			// Every child is moved as well, so the whole grenade sits on the PlayerWeapon layer.
			for(int i=0;i < transforms.Length;++i)transforms[i].gameObject.layer = LayerMask.NameToLayer("PlayerWeapon");
			
			go.transform.LookAt(target_pos);
			
			Grenade_Remover script = go.GetComponentInChildren (typeof(Grenade_Remover)) as Grenade_Remover;
			if(script != null){
				
				script.SetRocket(true);
				script.SetUseITween(false);
				
				//キャラに当たり判定できます。
				script.SetbombDamage(_damage);
				script.SetbombEnemyDamage(_damage);
				script.SetOnlyHitPlayer(false);
				Rigidbody body = go.GetComponentInChildren (typeof(Rigidbody)) as Rigidbody;
				// The aim direction gets a small upward lift and is scaled by ThrowSpeed: with
				// ThrowSpeed 15, a level aim gives 15 along the aim and 0.45 up.
				body.velocity=((target_pos-pos).normalized +new Vector3(0,0.03f,0)) * ThrowSpeed ;
				
			}else if(Debug.isDebugBuild){
				Debug.LogError(" *Grenade_Remover Script is Empty !");
			}
			#endregion
		}
		
		// The launch sound plays even when no grenade was spawned.
		PlayLaunchSound();
	}

	//弾道エフェクト動的生成
	public virtual void  gunFire (){
		// Same lazy creation as gunFireParticle; the instance is parented to its mount so it
		// follows the weapon.
		if (dynamicGunFire == null) {
			if(moduleLv[(int)ModuleKind.Muffier] > 0){
				if(goGunFire2 && dummyGunFire2){
					dynamicGunFire = Instantiate(goGunFire2, dummyGunFire2.position , dummyGunFire2.rotation) as GameObject;
					dynamicGunFire.transform.parent = dummyGunFire2 ;
				}else if(Debug.isDebugBuild){
					Debug.LogError("goGunFire2 is Empty!");
				}
			}else{
				if(goGunFire && dummyGunFire){
					dynamicGunFire = Instantiate(goGunFire, dummyGunFire.position , dummyGunFire.rotation) as GameObject;
					dynamicGunFire.transform.parent = dummyGunFire ;
				}else if(Debug.isDebugBuild){
					Debug.LogError("goGunFire is Empty!");
				}
			}
		} 
		dynamicGunFire.active = true;

		// Rotate is relative, so each call turns the effect by a further 45, 90 and so on degrees
		// about z; the counter goes back to 0 once it reaches 360.
		gunFireRotationZ+=45;
		if(gunFireRotationZ >= 360){
			gunFireRotationZ = 0;
		}
		dynamicGunFire.transform.Rotate (new Vector3 (0,0,gunFireRotationZ));
		dynamicGunFireTimes = 0;
	}
	
	public virtual void  gunFireParticle (){
		if (dynamicGunFire == null) {
			if(moduleLv[(int)ModuleKind.Muffier] > 0){
				if(goGunFire2 && dummyGunFire2){
					dynamicGunFire = Instantiate(goGunFire2, dummyGunFire2.position , dummyGunFire2.rotation) as GameObject;
					dynamicGunFire.transform.parent = dummyGunFire2 ;
				}else if(Debug.isDebugBuild){
					Debug.LogError("goGunFire2 is Empty!");
				}
			}else{
				if(goGunFire && dummyGunFire){
					dynamicGunFire = Instantiate(goGunFire, dummyGunFire.position , dummyGunFire.rotation) as GameObject;
					dynamicGunFire.transform.parent = dummyGunFire ;
				}else if(Debug.isDebugBuild){
					Debug.LogError("goGunFire is Empty!");
				}
			}
		} 
		
		// Stops here when neither prefab and mount pair is set, so no particles play.
		if (dynamicGunFire == null) return;
		ParticleSystem[] objs = dynamicGunFire.GetComponentsInChildren<ParticleSystem >();
		for(int i=0;i < objs.Length;++i)
			if(objs[i] != null)
				objs[i].Play();
	}
	
	//下へ落とされた際の挙動
	public override void  OutDown (){
		// Restores physics and colliders through the base first, then schedules removal after
		// removeTime seconds.
		base.OutDown();
		destroySelf();
	}
}
