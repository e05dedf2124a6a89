/*
 * Builds a character's visible model when Start runs. Start takes the MyModels entry at index and
 * pulls textutrIndex back into range of the body materials. It then spawns each part prefab under
 * its dummy transform and gives the head, equipment and body the material at that texture index.
 * If a weapon was requested, it attaches one last. SetModelIndex and SetWeaponName only store
 * values, so they take effect only when called before Start. LoadWeapons loads a prefab from
 * Resources by path plus name and parents a copy at the hand dummy chosen by handKind.
 */
using UnityEngine;

[System.Serializable]
public class ModelBody : MonoBehaviour
{
	public int kind = 0;
	/// <summary>
	/// Selects the modelObj entry used in Start; a value at or past modelObj.Length skips model
	/// building entirely, including material setup.
	/// </summary>
	public int index = 0;
	/// <summary>
	/// One index shared by the head, equipment and body material arrays; Start checks it only
	/// against bodyMaterials, so the head and equipment arrays need at least as many entries.
	/// </summary>
	public int textutrIndex = 0;
	/// <summary>
	/// Set in Start to the spawned part whose name starts with Head; stays null when no part
	/// matches.
	/// </summary>
	[HideInInspector] public GameObject headObj = null;
	public MyModels[] modelObj = new MyModels[1];
	public MyHandWeapon rHandObj = null;
	public MyHandWeapon lHandObj = null;

	/// <summary>
	/// Private and never reassigned in this class, so LoadWeapons fills the right hand only.
	/// </summary>
	HandKind handKind = HandKind.Right;

	/// <summary>
	/// Start calls LoadWeapons only when this is true, and SetWeaponName is what sets it here.
	/// </summary>
	[HideInInspector] public bool useWeapon = false;
	[HideInInspector] public string gunResPath = "prefab/weapons/";
	[HideInInspector] public string gunResName = "weapon_m4a1";

	[HideInInspector] public ModelAnimation animationScript ;


	//--------------------------------------------------------------
	// AWAKE
	//--------------------------------------------------------------
	public virtual void Awake() 
	{
		// Keeps a reference assigned in the Inspector and looks up the sibling ModelAnimation
		// component only when none is set.
		if(animationScript == null)
			animationScript = (ModelAnimation)transform.GetComponent(typeof(ModelAnimation));
	}

	//--------------------------------------------------------------
	// START
	//--------------------------------------------------------------
	public virtual void Start() 
	{
		if(index < modelObj.Length)
		{
			//インデックスで指定されているモデルデータを取得する
			MyModels models = modelObj[index];

			//もしテキスチャインデックスがボディテクスチャの数を越えていたら０にする
			if(textutrIndex >= models.bodyMaterials.Length)
			{
				if(Debug.isDebugBuild)
					Debug.LogError(" textutrIndex : "+textutrIndex+" is over of size");
				// Falling back to 0 keeps the lookups below in range, e.g. textutrIndex 3 with two
				// body materials becomes 0.
				textutrIndex = 0;
			}
			
			for(int i = 0; i < models.obj.Length; i++)
			{
				// Each part is copied from its prefab and snapped to its dummy's origin with no
				// local rotation, so the dummy transform alone places it.
				GameObject go = (GameObject)Instantiate(models.obj[i].go);
				go.transform.parent = models.obj[i].dummy ;
				go.transform.localPosition = Vector3.zero ;
				go.transform.localRotation = Quaternion.identity ;

				// Splits on the first character of "_", so a spawned "Head_01(Clone)" gives "Head"
				// as s[0]; any other part takes the equipment material.
				string[] s = go.name.ToString().Split("_"[0]);
				if(s.Length > 0)
				{
					//オブジェクトの名前が「Head」の場合はヘッドマテリアルを付ける
					if(s[0].Contains("Head"))
					{
						headObj = go;
						// Assigning renderer.material gives this renderer its own material
						// instance, so the change stays local to this object.
						if(headObj.renderer.material != models.headMaterials[textutrIndex])
							headObj.renderer.material = models.headMaterials[textutrIndex];
					}else{
						//装備を付ける
						if(models.equipMaterials.Length > 0)
						{
							if(go.renderer.material != models.equipMaterials[textutrIndex])
								go.renderer.material = models.equipMaterials[textutrIndex];
						}
					}
				}
			}

			//ボディーに対応したマテリアル（テクスチャ）を付ける
			if(models.bodyRender.renderer.material != models.bodyMaterials[textutrIndex])
				models.bodyRender.renderer.material = models.bodyMaterials[textutrIndex];
		}

		//武器を付ける場合
		if(useWeapon)
		{
			// Runs after the model parts exist and uses the path and name from SetWeaponName or
			// the field defaults.
			LoadWeapons(gunResPath,gunResName);
		}
	}
	
	//--------------------------------------------------------------
	// UPDATE
	//--------------------------------------------------------------
	public virtual void Update() 
	{
	
	}
	
	//--------------------------------------------------------------
	// ゲームオブジェクトの名前設定
	//--------------------------------------------------------------
	public virtual void SetWeaponName(string _path, string _weaponname, string _dynamicAniName) 
	{
		// Only stores the values; the weapon itself is created in Start, so calls made after Start
		// do not spawn anything.
		gunResPath = _path;
		gunResName = _weaponname;
		useWeapon = true;

		// Forwarded only when Awake found or was given a ModelAnimation.
		if(animationScript != null)
			animationScript.SetDynamicAnimationName(_dynamicAniName);
	}

	//--------------------------------------------------------------
	// 指定パスの武器をインスタンス化する
	//--------------------------------------------------------------
	public virtual void LoadWeapons(string _path, string _weaponname)
	{
		// リソースの呼び出し
		string req = _path+_weaponname;
		// Resources.Load returns null when no asset exists at path plus name, e.g.
		// prefab/weapons/weapon_m4a1 with the defaults.
		GameObject go = (GameObject)Resources.Load(req,typeof(GameObject));

		//右手か両手の場合
		if( handKind == HandKind.Right || handKind == HandKind.TwoHand )
		{		
			// After this, weaponObj.go holds the prefab while dynamicWeaponObj below holds the
			// spawned copy.
			rHandObj.weaponObj.go = go ;

			// 武器をインスタンス化
			go = (GameObject)Instantiate(rHandObj.weaponObj.go);
			
			// ボーンにオブジェクトのトランスフォームを合わせて親子付け
			go.transform.parent = rHandObj.weaponObj.dummy ;
			// 合わせて調整
			go.transform.localPosition = Vector3.zero ;
			go.transform.localRotation = Quaternion.identity ;
		
			rHandObj.dynamicWeaponObj = go;
		}

		if( handKind == HandKind.Left || handKind == HandKind.TwoHand )
		{
			lHandObj.weaponObj.go = go ;
			
			// 武器をインスタンス化
			go = (GameObject)Instantiate(lHandObj.weaponObj.go);
			
			// ボーンにオブジェクトのトランスフォームを合わせて親子付け
			go.transform.parent = lHandObj.weaponObj.dummy ;
			// 合わせて調整
			go.transform.localPosition = Vector3.zero ;
			go.transform.localRotation = Quaternion.identity ;

			lHandObj.dynamicWeaponObj = go;
		}
	}

	//--------------------------------------------------------------
	// モデルをインデックスにて指定
	//--------------------------------------------------------------
	public virtual void SetModelIndex(int model_idx, int texture_idx) 
	{
		// Read by Start, so this must be called before Start to change the model.
		index = model_idx;
		textutrIndex = texture_idx;
	}
}
