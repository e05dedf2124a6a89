/*
 * Creates empty marker objects on a character model at positions listed in static tables. Each
 * table entry names a bone, a local offset and Euler angles; addHitPoint finds the named bones
 * among the model's transforms and parents a marker under each, while addHelmetPoint parents all
 * of its markers to the model root. Both return the created transforms in a UnityScript Array, and
 * the string overloads only choose the table index.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HitPointData
{
	/// <summary>
	/// Matched against Transform names under the model; pos and rotation become the marker's local
	/// position and Euler angles.
	/// </summary>
	public string bipName;
	public Vector3 pos;
	public Vector3 rotation;

	public HitPointData(string _name, Vector3 _pos, Vector3 _rot)
	{
		bipName = _name;
		pos = _pos;
		rotation = _rot;
	}
}

[System.Serializable]//編集中オブジェクト隠す用に。
public class ModelHit : MonoBehaviour
{
	public ModelHit()
	{}
	
	//Modelの背にあるパーティクルの場所
	[NonSerialized]
	public static HitPointData[] HitCharacter01 =	new HitPointData[]{
			new HitPointData ("Bip001 Spine1"		, new Vector3(-0.2f , -0.15f, 0.08f), new Vector3(385, -35, 261) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.2f , 0.2f, -0.2f), new Vector3(317, 232, 28) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.1f , 0.05f, 0.15f), new Vector3(385, -19, 277) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.5f , 0.24f, -0.03f), new Vector3(-55, -450, 2) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.47f, 0.19f, -0.2f), new Vector3(295, 560, 67) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.47f, -0.18f, 0.21f), new Vector3(327, -13, 275) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.38f, 0.23f, 0.1f), new Vector3(293, 270, 0) ),
			
			new HitPointData ("Bip001 L UpperArm"	, new Vector3(0.03f , -0.01f, 0.06f), new Vector3(394, -19, 11) ),
			new HitPointData ("Bip001 L UpperArm"	, new Vector3(-0.12f , 0f, 0.05f), new Vector3(381, -18, 9) ),
			new HitPointData ("Bip001 L Forearm"	, new Vector3(-0.08f , -0.01f, 0.05f), new Vector3(368, -25, 346) )
			};
	/// <summary>
	/// Entries for one bone sit next to each other, which lets addHitPoint reuse its last bone
	/// lookup. Angles outside 0 to 360 are accepted, as Quaternion.Euler handles any value.
	/// </summary>
	[NonSerialized]
	public static HitPointData[] HitCharacter09 =	new HitPointData[]{
			new HitPointData ("Bip001 Spine1"		, new Vector3(-0.24f , -0.14f, 0.18f), new Vector3(31, 325, 77) ),
			new HitPointData ("Bip001 Spine1"		, new Vector3(-0.1f , -0.1f, 0.23f), new Vector3(27, 321, 94) ),
			new HitPointData ("Bip001 Spine1"		, new Vector3(-0.23f , 0.15f, -0.07f), new Vector3(310, 312, 122) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.45f , 0.07f, 0.22f), new Vector3(318, 321, 122) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.16f , 0.11f, 0.24f), new Vector3(314, 325, 121) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.53f , 0.05f, -0.04f), new Vector3(304, 269, 180) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.32f , 0.04f, -0.35f), new Vector3(322, 199, 58) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.08f , 0.25f, -0.14f), new Vector3(299, 200, 248) ),
			new HitPointData ("Bip001 L UpperArm"	, new Vector3(-0.1f , 0.03f, 0.03f), new Vector3(9, 359, 203) ),
			new HitPointData ("Bip001 L Forearm"	, new Vector3(-0.06f , 0.03f, 0.05f), new Vector3(2, 324, 172) )
			};
	[NonSerialized]
	public static HitPointData[] HitCharacter10 =	new HitPointData[]{
			new HitPointData ("Bip001 Spine1"		, new Vector3(-0.23f , -0.23f, 0.24f), new Vector3(16, 321, 89) ),
			new HitPointData ("Bip001 Spine1"		, new Vector3(-0.28f , 0.29f, 0.14f), new Vector3(-47, 293, 135) ),
			new HitPointData ("Bip001 Spine1"		, new Vector3(-0.25f , 0.25f, -0.23f), new Vector3(-53, 288, 147) ),
			new HitPointData ("Bip001 L UpperArm"	, new Vector3(-0.03f , 0f, 0.06f), new Vector3(17, 11, -164) ),
			new HitPointData ("Bip001 L Forearm"	, new Vector3(-0.05f , -0.07f, 0f), new Vector3(27, 346, 158) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.03f , 0.05f, 0.23f), new Vector3(308, 323, 123) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.15f , -0.03f, -0.21f), new Vector3(326, 215, 244) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.24f , 0f, 0f), new Vector3(310, 270, 180) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.17f , 0.05f, 0.14f), new Vector3(305, 295, 152) )
			};

	[NonSerialized]
	public static HitPointData[] HitHostage01vip =	new HitPointData[]{
			new HitPointData ("Bip001 L Thigh"		, new Vector3(-0.22f , 0.03f, -0.08f), new Vector3(348, 183, 56) ),
			new HitPointData ("Bip001 Spine"		, new Vector3(0.02f , -0.13f, 0.06f), new Vector3(54, 325, 75) ),
			new HitPointData ("Bip001 Spine1"		, new Vector3(-0.08f , 0.12f, 0.09f), new Vector3(310, 298, 159) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.4f , 0.15f, -0.19f), new Vector3(342, 333, 100) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.05f , 0.18f, 0.16f), new Vector3(333, 346, 101) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.25f , 0.06f, 0.2f), new Vector3(346, 357, 100) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.45f , -0.13f, 0.19f), new Vector3(38, 331, 85) ),
			new HitPointData ("Bip001 Head"			, new Vector3(-0.12f , -0.2f, 0.18f), new Vector3(42, 343, 90) ),
			new HitPointData ("Bip001 L UpperArm"	, new Vector3(-0.03f , 0f, 0.06f), new Vector3(33, 30, 291) ),
			new HitPointData ("Bip001 L Forearm"	, new Vector3(-0.1f , -0.01f, 0.05f), new Vector3(33, 14, 281) )
			};


	/// <summary>
	/// The order here sets the indices that addHitPoint(string) maps names to, so reordering
	/// changes which model gets which table.
	/// </summary>
	[NonSerialized]
	public static HitPointData[][] HitPointList = new HitPointData[][]{
		HitCharacter01
		, HitCharacter09
		, HitCharacter10
		, HitHostage01vip
	};
	
	public static UnityScript.Lang.Array addHitPoint(GameObject _go, string _name)
	{
		int kind = 0;
		// E.g. character_10 gives index 2, HitCharacter10; any unknown name falls back to 0,
		// HitCharacter01.
		if(_name == "character_09")		{kind = 1;}
		else if(_name == "character_10"){kind = 2;}
		else if(_name == "hostage_01_vip")	{kind = 3;}
		else							{kind = 0;}
		
		return  addHitPoint(_go, kind);
	}
	
	/// <summary>
	/// A kind outside 0 to 3 throws an IndexOutOfRangeException on the table lookup.
	/// </summary>
	public static UnityScript.Lang.Array addHitPoint(GameObject _go, int _kind)
	{
		UnityScript.Lang.Array retPosition = new UnityScript.Lang.Array();
		// The list holds the model's own transform and its active descendants, taken before any
		// marker is added, so new markers are never matched.
		Transform[] bipList = _go.GetComponentsInChildren<Transform>();
		HitPointData hitPoint;
		int n = 0;
		int m = 0;
		Transform targ = null;

		string bipName = "";	//最後に一致したボーン名
		int bipPos = 0;	//ボーンのインデックス
		
		HitPointData[] pointList = HitPointList[_kind];
		for (n = 0; n < pointList.Length; n++) {
			hitPoint = pointList[n];
			
			// The else belongs to the inner if: when the entry names the same bone as the previous
			// match, the stored index is reused without a scan; a different bone clears the cache
			// and falls through to the scan.
			if(bipName!="")
			if(hitPoint.bipName == bipName){
				retPosition.Add(createGameObject(bipList[bipPos], hitPoint.pos, hitPoint.rotation, "_HitPoint"));
				continue;
			}else{
				bipName="";
				bipPos=0;
			}
			
			// A linear scan where the first transform with the name wins; if none matches, the
			// entry is skipped, so fewer markers than entries can come back.
			for (m = 0; m < bipList.Length; m++) {
				targ = bipList[m];
				if (targ.name == hitPoint.bipName) {
					retPosition.Add(createGameObject(targ, hitPoint.pos, hitPoint.rotation, "_HitPoint"));
					bipName= targ.name;
					bipPos=m;
					break;
				}
			}
		}
		
		return retPosition;
	}

	[NonSerialized]//TestScriptより
	public static HitPointData[] HelmetCommon =	new HitPointData[]{//helmet位置は、実測値を入れたので、本物の頭にあわせなければならない
				new HitPointData (""		, new Vector3(0.88f,1.05f,1.11f), new Vector3()	)
				, new HitPointData (""		, new Vector3(0.21f,1.52f,0.86f), new Vector3()	)
				, new HitPointData (""		, new Vector3(1.36f,1.51f,0.87f), new Vector3()	)
				, new HitPointData (""		, new Vector3(-0.87f,1.28f,0.9f), new Vector3()	)
				, new HitPointData (""		, new Vector3(-0.39f,0.91f,1.07f), new Vector3()	)
				, new HitPointData (""		, new Vector3(0.78f,1.77f,0.63f), new Vector3()	)
			};
	
	
	[NonSerialized]
	public static HitPointData[][] HelmetPointList = new HitPointData[][]{
		HelmetCommon
	};
	// Modelの頭頂あたりから判定用Rayを出すTransformタグつきゲームオブジェクトを生成して返す。
	public static UnityScript.Lang.Array addHelmetPoint(GameObject _go, string _name)
	{
		// The name is ignored; every model uses the single helmet table.
		return  addHelmetPoint(_go, 0);
	}
	
	public static UnityScript.Lang.Array addHelmetPoint(GameObject _go, int _kind)
	{
		UnityScript.Lang.Array retPosition = new UnityScript.Lang.Array();
		HitPointData hitPoint;
		int n = 0;
		Transform targ = null;
		
		// All helmet markers hang under the root transform with zero rotation, so their offsets
		// are relative to the model's root.
		HitPointData[] pointList = HelmetPointList[_kind];
		for (; n < pointList.Length; n++) {
			hitPoint = pointList[n];
			targ = _go.transform;
			retPosition.Add(createGameObject(targ, hitPoint.pos, hitPoint.rotation, "_HelmetPoint"));
		}
		
		return retPosition;
	}

	public static Transform createGameObject(Transform _tf, Vector3 _pos, Vector3 _rot, string _tail_name)
	{
		// The marker is named after its parent plus the suffix, e.g. Bip001 Head_HitPoint.
		GameObject obj = new GameObject(_tf.name + _tail_name);
		Transform tf = obj.transform;
		// Parenting comes first so the following local position and rotation are relative to the
		// bone.
		tf.parent = _tf;
		tf.localPosition = _pos;
		tf.localRotation = Quaternion.Euler(_rot);
		
		return tf;
	}
	
}
