/*
 * Resolves what a weapon raycast hit, spawns a particle effect chosen by the surface's tag,
 * applies distance-scaled damage to enemies, hostages and range targets through ModelHP, and can
 * leave a bullet-mark decal. It also launches thrown or rocket objects. Awake loads the particle
 * prefabs at a quality read from ConstInstance and passes each to EffectAmountManager.addObject
 * under an integer id, and HitGameObject spawns through the same ids. The per-material open flags
 * only gate spawning. timerToCreateDecal is counted down in Update and reset by HitGameObject,
 * which keeps bullet marks spaced apart.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponsManager : MonoBehaviour
{
	/// <summary>
	/// Each open flag gates only the spawning of its material's particle in HitGameObject. The tag
	/// still sets the reduce value, and for hard surfaces the decal type, even when the flag is
	/// false. All start true except openBulletMarkEffect, which defaults to false, so no bullet
	/// marks appear until SetOpenBulletMarkEffect(true) is called.
	/// </summary>
	public bool openWoodEffect = true;
	public bool openMetalEffect = true;
	public bool openConcreteEffect = true;
	public bool openBloodEffect = true;
	public bool openSnowEffect = true;
	public bool openClothEffect = true;
	public bool openGrassEffect = true;
	public bool openRoofEffect = true;
	public bool openStrawEffect = true;
	public bool openTreeEffect = true;
	public bool openWaterEffect = true;
	public bool openLeafEffect = true;
	public bool openDustEffect = true;
	public bool openBambooEffect = true;
	public bool openHelmetEffect = true;
	public bool openPowerUpEffect = true;
	public bool openMedicEffect = true;
	public bool openBulletMarkEffect;

	/// <summary>
	/// Whatever the Inspector assigns to these prefab fields is replaced in Awake by
	/// Resources.Load, which yields null for a missing asset. A null prefab makes HitGameObject
	/// skip both the effect and the decal type for that tag.
	/// </summary>
	public GameObject woodParticle;
	public GameObject metalParticle;
	public GameObject concreteParticle;
	public GameObject bloodParticle;
	public GameObject snowParticle;
	public GameObject clothParticle;
	public GameObject grassParticle;
	public GameObject roofParticle;
	public GameObject strawParticle;
	public GameObject treeParticle;
	public GameObject waterParticle;
	public GameObject leafParticle;
	public GameObject dustParticle;
	public GameObject bambooParticle;
	public GameObject helmetParticle;
	public GameObject powerUpParticle;
	public GameObject medicParticle;
	/// <summary>
	/// Read once in Awake. Only High selects the full prefabs; any other level loads the "_low"
	/// variants.
	/// </summary>
	private Effect_Level effectLevel;

	public GameObject bulletMark;

	/// <summary>
	/// Only element 0 is used, by ThrowWeapson, as the prefab to spawn.
	/// </summary>
	public GameObject[] GenerateStuffObject;

	/// <summary>
	/// Base launch speed for ThrowWeapson. Rockets fly at exactly this speed; thrown objects get it
	/// plus a height bonus.
	/// </summary>
	public float ThrowStuffSpeed = 20F;

	/// <summary>
	/// Update subtracts frame time from this value, and a decal may only be made while it is
	/// negative; making one sets it to 0.02 seconds. It starts at 0 and the check is 0 &lt;= timer,
	/// so no decal appears until Update has run at least once.
	/// </summary>
	private float timerToCreateDecal;

	/// <summary>
	/// Sets the seventeen particle flags at once. openBulletMarkEffect is left unchanged and must
	/// be set through SetOpenBulletMarkEffect.
	/// </summary>
	public virtual void SetOpenAllEffect(bool isopen)
	{
		SetOpenWoodEffect(isopen);
		SetOpenMetalEffect(isopen);
		SetOpenConcreteEffect(isopen);
		SetOpenBloodEffect(isopen);
		SetOpenSnowEffect(isopen);
		SetOpenClothEffect(isopen);
		SetOpenGrassEffect(isopen);
		SetOpenRoofEffect(isopen);
		SetOpenStrawEffect(isopen);
		SetOpenTreeEffect(isopen);
		SetOpenWaterEffect(isopen);
		SetOpenLeafEffect(isopen);
		SetOpenDustEffect(isopen);
		SetOpenBambooEffect(isopen);
		SetOpenHelmetEffect(isopen);
		SetOpenPowerUpEffect(isopen);
		SetOpenMedicEffect(isopen);
	}

	public virtual void SetOpenWoodEffect(bool isopen)
	{
		openWoodEffect = isopen;
	}

	public virtual void SetOpenMetalEffect(bool isopen)
	{
		openMetalEffect = isopen;
	}

	public virtual void SetOpenConcreteEffect(bool isopen)
	{
		openConcreteEffect = isopen;
	}

	public virtual void SetOpenBloodEffect(bool isopen)
	{
		openBloodEffect = isopen;
	}

	public virtual void SetOpenBulletMarkEffect(bool isopen)
	{
		openBulletMarkEffect = isopen;
	}

	public virtual void SetOpenSnowEffect(bool isopen)
	{
		openSnowEffect = isopen;
	}

	public virtual void SetOpenClothEffect(bool isopen)
	{
		openClothEffect = isopen;
	}

	public virtual void SetOpenGrassEffect(bool isopen)
	{
		openGrassEffect = isopen;
	}

	public virtual void SetOpenRoofEffect(bool isopen)
	{
		openRoofEffect = isopen;
	}

	public virtual void SetOpenStrawEffect(bool isopen)
	{
		openStrawEffect = isopen;
	}

	public virtual void SetOpenTreeEffect(bool isopen)
	{
		openTreeEffect = isopen;
	}

	public virtual void SetOpenWaterEffect(bool isopen)
	{
		openWaterEffect = isopen;
	}

	public virtual void SetOpenLeafEffect(bool isopen)
	{
		openLeafEffect = isopen;
	}

	public virtual void SetOpenDustEffect(bool isopen)
	{
		openDustEffect = isopen;
	}

	public virtual void SetOpenBambooEffect(bool isopen)
	{
		openBambooEffect = isopen;
	}

	public virtual void SetOpenHelmetEffect(bool isopen)
	{
		openHelmetEffect = isopen;
	}

	public virtual void SetOpenPowerUpEffect(bool isopen)
	{
		openPowerUpEffect = isopen;
	}

	public virtual void SetOpenMedicEffect(bool isopen)
	{
		openMedicEffect = isopen;
	}

	/// <summary>
	/// Maps a surface tag to its particle prefab. Only the fourteen material tags are recognised;
	/// any other tag falls back to bloodParticle. The helmet, power-up and medic prefabs can be
	/// reached only through the EFFECTKIND overload.
	/// </summary>
	public virtual GameObject getParticleGO(string tag_name)
	{
		GameObject ret = bloodParticle;
		if (tag_name == "Tag_Wood")
		{
			ret = woodParticle;
		}
		else if (tag_name == "Tag_Metal")
		{
			ret = metalParticle;
		}
		else if (tag_name == "Tag_Concrete")
		{
			ret = concreteParticle;
		}
		else if (tag_name == "Tag_Snow")
		{
			ret = snowParticle;
		}
		else if (tag_name == "Tag_Blood")
		{
			ret = bloodParticle;
		}
		else if (tag_name == "Tag_Cloth")
		{
			ret = clothParticle;
		}
		else if (tag_name == "Tag_Grass")
		{
			ret = grassParticle;
		}
		else if (tag_name == "Tag_Roof")
		{
			ret = roofParticle;
		}
		else if (tag_name == "Tag_Straw")
		{
			ret = strawParticle;
		}
		else if (tag_name == "Tag_Tree")
		{
			ret = treeParticle;
		}
		else if (tag_name == "Tag_Water")
		{
			ret = waterParticle;
		}
		else if (tag_name == "Tag_Leaf")
		{
			ret = leafParticle;
		}
		else if (tag_name == "Tag_Dust")
		{
			ret = dustParticle;
		}
		else if (tag_name == "Tag_Bamboo")
		{
			ret = bambooParticle;
		}
		
		return ret;
	}

	/// <summary>
	/// Enum counterpart covering all seventeen prefabs. Any EFFECTKIND value without a branch
	/// returns bloodParticle.
	/// </summary>
	public virtual GameObject getParticleGO(EFFECTKIND _kind)
	{
		GameObject ret = bloodParticle;
		if (_kind == EFFECTKIND.Wood)
		{
			ret = woodParticle;
		}
		else if (_kind == EFFECTKIND.Metal)
		{
			ret = metalParticle;
		}
		else if (_kind == EFFECTKIND.Concrete)
		{
			ret = concreteParticle;
		}
		else if (_kind == EFFECTKIND.Snow)
		{
			ret = snowParticle;
		}
		else if (_kind == EFFECTKIND.Blood)
		{
			ret = bloodParticle;
		}
		else if (_kind == EFFECTKIND.Cloth)
		{
			ret = clothParticle;
		}
		else if (_kind == EFFECTKIND.Grass)
		{
			ret = grassParticle;
		}
		else if (_kind == EFFECTKIND.Roof)
		{
			ret = roofParticle;
		}
		else if (_kind == EFFECTKIND.Straw)
		{
			ret = strawParticle;
		}
		else if (_kind == EFFECTKIND.Tree)
		{
			ret = treeParticle;
		}
		else if (_kind == EFFECTKIND.Water)
		{
			ret = waterParticle;
		}
		else if (_kind == EFFECTKIND.Leaf)
		{
			ret = leafParticle;
		}
		else if (_kind == EFFECTKIND.Dust)
		{
			ret = dustParticle;
		}
		else if (_kind == EFFECTKIND.Bamboo)
		{
			ret = bambooParticle;
		}
		else if (_kind == EFFECTKIND.Helmet)
		{
			ret = helmetParticle;
		}
		else if (_kind == EFFECTKIND.PowerUp)
		{
			ret = powerUpParticle;
		}
		else if (_kind == EFFECTKIND.Medic)
		{
			ret = medicParticle;
		}
		
		return ret;
	}

	/// <summary>
	/// Fills 19 slots by casting 0 to 18 to EFFECTKIND, so slot i holds the prefab for the enum
	/// member whose numeric value is i. Any number with no matching branch yields bloodParticle, so
	/// the slot order follows the enum's numbering, not the order of the fields here.
	/// </summary>
	public virtual GameObject[] getParticleGOs()
	{
		GameObject[] ret = new GameObject[19];
		for (int i = 0;i < 19; i++)
		{
			ret[i] = getParticleGO((EFFECTKIND)i);
		}
		return ret;
	}

	/// <summary>
	/// The default here is Metal, unlike the blood fallback of getParticleGO, so an unknown tag
	/// maps to the metal kind. Helmet, PowerUp and Medic are never returned.
	/// </summary>
	public virtual EFFECTKIND getParticleEffectKind(string tag_name)
	{
		EFFECTKIND ret = EFFECTKIND.Metal;
		if (tag_name == "Tag_Wood")
		{
			ret = EFFECTKIND.Wood;
		}
		else if (tag_name == "Tag_Metal")
		{
			ret = EFFECTKIND.Metal;
		}
		else if (tag_name == "Tag_Concrete")
		{
			ret = EFFECTKIND.Concrete;
		}
		else if (tag_name == "Tag_Snow")
		{
			ret = EFFECTKIND.Snow;
		}
		else if (tag_name == "Tag_Blood")
		{
			ret = EFFECTKIND.Blood;
		}
		else if (tag_name == "Tag_Cloth")
		{
			ret = EFFECTKIND.Cloth;
		}
		else if (tag_name == "Tag_Grass")
		{
			ret = EFFECTKIND.Grass;
		}
		else if (tag_name == "Tag_Roof")
		{
			ret = EFFECTKIND.Roof;
		}
		else if (tag_name == "Tag_Straw")
		{
			ret = EFFECTKIND.Straw;
		}
		else if (tag_name == "Tag_Tree")
		{
			ret = EFFECTKIND.Tree;
		}
		else if (tag_name == "Tag_Water")
		{
			ret = EFFECTKIND.Water;
		}
		else if (tag_name == "Tag_Leaf")
		{
			ret = EFFECTKIND.Leaf;
		}
		else if (tag_name == "Tag_Dust")
		{
			ret = EFFECTKIND.Dust;
		}
		else if (tag_name == "Tag_Bamboo")
		{
			ret = EFFECTKIND.Bamboo;
		}

		return ret;
	}

	/// <summary>
	/// Gives the per-tag number that HitGameObject keeps as retreduce and returns in slot 0 for
	/// non-enemy hits. Unknown tags get 50, and so does Tag_Blood, which has no branch here;
	/// Tag_Stop returns 30000. object.Equals with a string argument compares by value.
	/// </summary>
	public virtual int GetColliderReduce(System.Object tag_name)
	{
		int ret = 50;
		if (object.Equals(tag_name, "Tag_Wood"))
		{
			ret = 50;
		}
		else if (object.Equals(tag_name, "Tag_Metal"))
		{
			ret = 100;
		}
		else if (object.Equals(tag_name, "Tag_Concrete"))
		{
			ret = 100;
		}
		else if (object.Equals(tag_name, "Tag_Snow"))
		{
			ret = 50;
		}
		else if (object.Equals(tag_name, "Tag_Cloth"))
		{
			ret = 10;
		}
		else if (object.Equals(tag_name, "Tag_Grass"))
		{
			ret = 10;
		}
		else if (object.Equals(tag_name, "Tag_Roof"))
		{
			ret = 50;
		}
		else if (object.Equals(tag_name, "Tag_Straw"))
		{
			ret = 30;
		}
		else if (object.Equals(tag_name, "Tag_Tree"))
		{
			ret = 50;
		}
		else if (object.Equals(tag_name, "Tag_Water"))
		{
			ret = 30;
		}
		else if (object.Equals(tag_name, "Tag_Leaf"))
		{
			ret = 30;
		}
		else if (object.Equals(tag_name, "Tag_Stop"))
		{
			ret = 30000;
		}
		else if (object.Equals(tag_name, "Tag_Dust"))
		{
			ret = 80;
		}
		else if (object.Equals(tag_name, "Tag_Bamboo"))
		{
			ret = 60;
		}
		
		return ret;
	}

	/// <summary>
	/// Handles one raycast hit and returns an int[3] that starts as zeros. Slot 0 holds the final
	/// retreduce value, or 103 for a zero-HP living target. Slot 1 is 1 for damaged enemies,
	/// zero-HP targets, stage weapons, items and dead objects, and 0 for damaged hostages and range
	/// targets. Slot 2 becomes 1 when applyDamage returns true on a non-forced hit. The returns
	/// before the tag step leave all three at zero.
	/// </summary>
	public virtual int[] HitGameObject(RaycastHit hit, int damage, float kinetic, float kinetic_reduction, float damage_rate, float head_damage_rate, float hit_fly_pow)
	{
		ModelHP hp = null;
		HitType type = default(HitType);
		bool effecttype = false;
		GameObject effect = null;
		// Effects spawn 0.02 units behind the surface along the normal, oriented so their forward
		// axis points along the normal.
		float offsetdistance = -0.02f;
		Vector3 effectrot = hit.normal;
		Vector3 hitpos = hit.point + (hit.normal * offsetdistance);
		GameObject obj = hit.transform.gameObject;
		int objlayer = obj.layer;
		Collider coll = hit.collider;
		string objtag = null;
		bool _isroot = false;
		float retreduce = 0;
		bool isHitHead = false;
		bool isHitEnemy = false;
		int[] _Ret = new int[3];

		if (coll == null)
		{
			return _Ret;
		}

		// Picks which object's tag and layer describe the hit. A child under an Untagged or
		// MainCamera root is treated on its own. Otherwise a ColliderSet redirects to its main
		// transform, and a RangeTarget child keeps its own tag and layer but hands obj over to the
		// root. Any other child uses the root's tag and object, and a parentless collider is
		// always treated on its own.
		if (hit.transform.parent)
		{
			string _roottag = hit.transform.root.tag;
			if (_roottag == "Untagged" || _roottag == "MainCamera")
			{
				objtag = coll.tag;
				obj = hit.transform.gameObject;
				objlayer = obj.layer;
			}
			else
			{
				ColliderSet cs = coll.GetComponent<ColliderSet>();
				if (cs != null)
				{
					Transform _root = cs.getMainTransform();
					objtag = _root.tag;
					_isroot = true;
					obj = _root.gameObject;
					objlayer = obj.layer;
				}
				else if (LayerMask.NameToLayer("RangeTarget") == obj.layer)
				{
					objtag = coll.tag;
					objlayer = obj.layer;
					obj = hit.transform.root.gameObject;
					_isroot = true;
				}
				else
				{
					objtag = hit.transform.root.tag;
					obj = hit.transform.root.gameObject;
					objlayer = obj.layer;
					_isroot = true;
				}
			}
		}
		else
		{
			objtag = coll.tag;
			obj = hit.transform.gameObject;
			objlayer = obj.layer;
		}

		// Living targets whose ModelHP reports getIsHit true are ignored entirely. A target
		// without ModelHP is skipped only when its root is named NpcModel; otherwise it only logs
		// in debug builds and processing carries on.
		if (objlayer == LayerMask.NameToLayer("Enemy") || objlayer == LayerMask.NameToLayer("Hostage") || objlayer == LayerMask.NameToLayer("RangeTarget"))
		{
			hp = obj.GetComponent<ModelHP>();
			if (hp != null)
			{
				if(hp.getIsHit() == true)
				return _Ret;
			}
			else
			{
				if (hit.transform.root.name == "NpcModel")
				{
					return _Ret;
				}
				if(Debug.isDebugBuild)Debug.LogError(" *ModelHP Script is Empty !");
				if(Debug.isDebugBuild)Debug.LogError(" *name:" + obj.transform.name + " , layer:" + obj.layer + " ,root:" + _isroot + " ,root tag:" + hit.transform.root.tag + ", root name:" + hit.transform.root.name);
			}
		}
		// Hits on the IgnoreRaycast layer return zeros before any effect or decal is made.
		if (objlayer == LayerMask.NameToLayer("IgnoreRaycast"))
		{
			return _Ret;
		}

		// < gameObject Tag process
		if (objtag == "Tag_Wood")
		{
			// For each material tag, the particle is spawned only if its prefab loaded and its
			// open flag is on; the first argument to addObject is the same id Awake used for that
			// prefab. Only wood, metal, concrete, snow, roof and tree set effecttype, which is
			// what later allows a bullet mark. Snow uses the CONCRETE decal type, and roof and
			// tree use WOOD.
			if (woodParticle)
			{
				type = HitType.WOOD;
				effecttype = true;
				if(openWoodEffect)effect = EffectAmountManager.addObject(0, woodParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Metal")
		{
			if (metalParticle)
			{
				type = HitType.METAL;
				effecttype = true;
				if(openMetalEffect)effect = EffectAmountManager.addObject(1, metalParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Concrete")
		{
			if (concreteParticle)
			{
				type = HitType.CONCRETE;
				effecttype = true;
				if(openConcreteEffect)effect = EffectAmountManager.addObject(2, concreteParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Snow")
		{
			if (snowParticle)
			{
				type = HitType.CONCRETE;
				effecttype = true;
				if(openSnowEffect)effect = EffectAmountManager.addObject(3, snowParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Blood")
		{
			// Tag_Blood never assigns retreduce, so it stays 0 here rather than the 50
			// GetColliderReduce would give, and a non-enemy blood hit returns 0 in slot 0.
			if (bloodParticle)
			{
				if(openBloodEffect)effect = EffectAmountManager.addObject(4, bloodParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
		}
		else if (objtag == "Tag_Cloth")
		{
			if (clothParticle)
			{
				if(openClothEffect)effect = EffectAmountManager.addObject(5, clothParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Grass")
		{
			if (grassParticle)
			{
				if(openGrassEffect)effect = EffectAmountManager.addObject(6, grassParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Roof")
		{
			if (roofParticle)
			{
				type = HitType.WOOD;
				effecttype = true;
				if(openRoofEffect)effect = EffectAmountManager.addObject(7, roofParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Straw")
		{
			if (strawParticle)
			{
				if(openStrawEffect)effect = EffectAmountManager.addObject(8, strawParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Tree")
		{
			if (treeParticle)
			{
				type = HitType.WOOD;
				effecttype = true;
				if(openTreeEffect)effect = EffectAmountManager.addObject(9, treeParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Water")
		{
			if (waterParticle)
			{
				if(openWaterEffect)effect = EffectAmountManager.addObject(10, waterParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Leaf")
		{
			if (leafParticle)
			{
				// Leaf spawns with pool id 13 and dust with 14, the ids Awake preloads them under.
				if(openLeafEffect)effect = EffectAmountManager.addObject(13, leafParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Dust")
		{
			if (dustParticle)
			{
				if(openDustEffect)effect = EffectAmountManager.addObject(14, dustParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else if (objtag == "Tag_Bamboo")
		{
			if (bambooParticle)
			{
				if(openBambooEffect)effect = EffectAmountManager.addObject(15, bambooParticle, hitpos, Quaternion.FromToRotation(Vector3.forward, effectrot));
			}
			retreduce = GetColliderReduce(objtag);
		}
		else
		{
			// Any other tag, Tag_Stop included, spawns nothing and takes its value from
			// GetColliderReduce.
			retreduce = GetColliderReduce(objtag);
		}
		// > gameObject Tag process
		
		// < ObjectLayer process
		if (objlayer == LayerMask.NameToLayer("Enemy") || objlayer == LayerMask.NameToLayer("Hostage"))
		{
			// For enemies and hostages the tag value is replaced by the target's current HP, which
			// the damage step subtracts from the kinetic value. A head hit needs the hit
			// transform's name to split on '_' into two or more parts, with the first exactly
			// "Bip001 Head". "Bip001 Head_1" counts; a bare "Bip001 Head" does not.
			isHitEnemy = true;
			hp = obj.GetComponent(typeof(ModelHP)) as ModelHP;
			retreduce = hp.getHP();
			string[] _splitname = hit.transform.name.Split("_"[0]);
			if (_splitname.Length > 1 && _splitname[0] == "Bip001 Head")
			{
				isHitHead = true;
			}
		}
		else if (objlayer == LayerMask.NameToLayer("StageWeapon"))
		{
			// Stage weapons are passed to HitDead, then report 100 with slot 1 set; they never
			// take the damage path.
			HitDead(obj);
			retreduce = 100;
			_Ret[1] = 1;
		}
		else if (objlayer == LayerMask.NameToLayer("Item") || objlayer == LayerMask.NameToLayer("DeadObject"))
		{
			// Items and dead objects report 50 regardless of tag and set slot 1; no damage is
			// applied.
			retreduce = 50;
			_Ret[1] = 1;
		}
		else if (LayerMask.NameToLayer("RangeTarget") == objlayer)
		{
			// Only range-target children whose name contains "collider" and at least one
			// underscore take part in damage. Every such hit counts as a head hit with retreduce
			// 1, so almost all of the kinetic value reaches the damage formula.
			if (hit.transform.name.Contains("collider"))
			{
				hp = obj.GetComponent(typeof(ModelHP)) as ModelHP;
				// For range targets, the part after the first underscore of a "collider" child's
				// name overrides head_damage_rate. If it doesn't parse, the passed rate stays.
				string[] _splitname = hit.transform.name.Split("_"[0]);
				if (_splitname.Length > 1)
				{
					// The fallback is the passed rate cast to int, so a fractional rate such as
					// 1.5 becomes 1 when the name does not parse.
					int _rate = (int)head_damage_rate;
					if (!int.TryParse(_splitname[1], out _rate)) _rate = (int)head_damage_rate;
					isHitHead = true;
					head_damage_rate = _rate;
					isHitEnemy = true;
					retreduce = 1;
				}
			}
		}
		// > ObjectLayer process
		
		if (effect != null)
		{
			// Gives the spawned particle the resolved target's layer.
			effect.layer = objlayer;
		}
		// Remaining kinetic is kinetic − retreduce − kinetic_reduction × (distance − 15), so shots
		// under 15 units gain kinetic instead of losing it; damage is damage × remaining /
		// kinetic. Example: kinetic 100, HP 40, kinetic_reduction 1 and distance 25 give 100 − 40
		// − 10 = 50, and damage 30 becomes 30 × 50 / 100 = 15. Results of 10 or less, including a
		// non-positive remaining kinetic, are raised to 10.
		if (isHitEnemy == true && 0 < retreduce)
		{
			float _dmg = 0;
			float _calculatekinetic = kinetic - retreduce - kinetic_reduction * (hit.distance - 15);
			if (0 < _calculatekinetic)
			{
				_dmg = damage * _calculatekinetic / kinetic;
			}
			if (_dmg <= 10)
			{
				_dmg = 10;
			}
			if(Debug.isDebugBuild)Debug.Log("    Hit - DamageNum:" + _dmg + " ,damage:" + damage + " , hitkinetic:" + _calculatekinetic + " , kinetic:" + kinetic);
			// With head_damage_rate 2, a head hit is doubled by adding _dmg to itself, the same as
			// multiplying by 2; any other rate multiplies head hits by it. Body hits use
			// damage_rate in both branches, skipped when it is exactly 1. Continuing the example,
			// 15 becomes 30 on the head, or 22.5 on the body with damage_rate 1.5.
			if (head_damage_rate == 2)
			{
				if (isHitHead == true)
				{
					_dmg += _dmg;
				}
				else
				{
					if (damage_rate != 1)
					{
						_dmg *= damage_rate;
					}
				}
			}
			else
			{
				if (isHitHead == true)
				{
					_dmg *= head_damage_rate;
				}
				else
				{
					if (damage_rate != 1)
					{
						_dmg *= damage_rate;
					}
				}
			}
			if(Debug.isDebugBuild)Debug.Log("    Hit - DamageNum:" + _dmg + " , retReduce : " + retreduce + " , name:" + hit.transform.name + " , head_damage_rate : " + head_damage_rate);

			// A hit_fly_pow of 100 or more sets the force-dodge-lock argument. Hostages and range
			// targets are forced hits: applyDamage gets false as its second argument, they never
			// add to slot 2, and they report 0 in slot 1.
			bool _isForceDodgeLock = hit_fly_pow >= 100;
			bool isHitForced = objlayer == LayerMask.NameToLayer("Hostage") || LayerMask.NameToLayer("RangeTarget") == objlayer;
			if (hp.applyDamage(_dmg, !isHitForced, (isHitHead ? HurtKind.HeadShot : HurtKind.Gun), hit_fly_pow, 0.5f, hit.point, _isForceDodgeLock))
			{
				if (!isHitForced)
				{
					_Ret[2] = _Ret[2] + 1;
				}
			}
			// Slot 0 gets retreduce truncated to int: the HP read before damage, or 1 for range
			// targets, not the damage dealt.
			_Ret[0] = (int)retreduce;
			_Ret[1] = isHitForced ? 0 : 1;
			return _Ret;
		}
		else if (isHitEnemy == true && retreduce == 0)
		{
			// An enemy or hostage whose getHP returns 0 takes no damage and reports 103 in slot 0
			// with slot 1 set.
			_Ret[0] = 103;
			_Ret[1] = 1;
			return _Ret;
		}
		else
		{
			// Non-enemy hits, and enemies with negative HP, report the tag or layer value in slot
			// 0 and continue to the decal step.
			_Ret[0] = (int)retreduce;
		}
		// While the timer is zero or positive no mark is made, so marks are at least 0.02 seconds
		// apart.
		if (0 <= timerToCreateDecal)
		{
			return _Ret;
		}
		if (openBulletMarkEffect == true)
		{
			if (bulletMark)
			{
				// Only surfaces that set effecttype get marks, and only when the hit collider's
				// GameObject is active. The mark is rotated to face into the surface, opposite the
				// normal, unlike the particle effect.
				if (effecttype == true && isHitEnemy == false)
				{
					if (hit.collider.gameObject.active)
					{
						effect = UnityEngine.MonoBehaviour.Instantiate(bulletMark, hit.point, Quaternion.FromToRotation(Vector3.forward, -hit.normal)) as GameObject;
						if (effect != null)
						{
							BulletMarks _marks = effect.GetComponent(typeof(BulletMarks)) as BulletMarks;
							if (_marks != null)
							{
								// GenerateDecal receives the HitType chosen in the tag step and
								// the collider's own object, not the resolved root.
								_marks.GenerateDecal(type, hit.collider.gameObject);
							}
							else
							{
								if(Debug.isDebugBuild)Debug.LogError(" *BulletMarks Script is Empty !");
							}
							// The timer restarts whenever a mark was instantiated, even if it
							// lacks BulletMarks.
							timerToCreateDecal = 0.02f;
						}
					}
				}
			}
		}
		return _Ret;
	}

	/// <summary>
	/// Forwards a hit to a RemoverBase on the object itself, found with GetComponent, not in
	/// children; an object without one is left alone.
	/// </summary>
	public virtual void HitDead(GameObject gameObject)
	{
		RemoverBase _remcom = gameObject.GetComponent(typeof(RemoverBase)) as RemoverBase;
		if (_remcom != null)
		{
			_remcom.HitDead();
		}
	}

	/// <summary>
	/// Spawns GenerateStuffObject[0] at outpos facing targetPos and launches it through the
	/// Grenade_Remover and Rigidbody found in its children. If there is no Grenade_Remover, its
	/// velocity is never set. damage is handed on through SetbombDamage.
	/// </summary>
	public virtual void ThrowWeapson(Vector3 targetPos, int damage, Vector3 outpos, bool isrocket)
	{
		if (GenerateStuffObject[0] == null)
		{
			if(Debug.isDebugBuild)Debug.LogError(" *GenerateStuffObject[0] GameObject is Empty !");
			return;
		}
		GameObject _drop = UnityEngine.MonoBehaviour.Instantiate(GenerateStuffObject[0], outpos, Quaternion.identity) as GameObject;
		if (_drop != null)
		{
			_drop.transform.LookAt(targetPos);
			Grenade_Remover _remcom = _drop.GetComponentInChildren<Grenade_Remover>();
			if (_remcom != null)
			{
				_remcom.SetbombDamage(damage);
				Rigidbody _rig = _drop.GetComponentInChildren(typeof(Rigidbody)) as Rigidbody;
				if (isrocket)
				{
					// Rockets fly straight at the target with gravity off, at exactly
					// ThrowStuffSpeed.
					_remcom.SetRocket(isrocket);
					_rig.useGravity = false;
					_rig.velocity = (targetPos - outpos).normalized * ThrowStuffSpeed;
				}
				else
				{
					// Thrown objects get a speed bonus from the target's world height: y / 10,
					// clamped to [-0.6, 1.4], times 13. With the default speed 20, y = 5 gives 0.5
					// and 26.5; y = 30 clamps to 1.4 and gives 38.2; y = -10 clamps to -0.6 and
					// gives 12.2. The direction gets 0.18 added upward before scaling, so the
					// launch vector is tilted up and slightly longer than the speed.
					float _hight = targetPos.y / 10;
					if (-0.6f > _hight)
					{
						_hight = -0.6f;
					}
					else if (1.4f < _hight)
					{
						_hight = 1.4f;
					}
					_rig.velocity = ((targetPos - outpos).normalized + new Vector3(0, 0.18f, 0)) * (ThrowStuffSpeed + (13 * _hight));
					_rig.AddTorque(5, 0, 5);
				}
			}
			else
			{
				if(Debug.isDebugBuild)Debug.LogError(" *Grenade_Remover Script is Empty !");
			}
		}
	}

	/// <summary>
	/// Picks the prefab set by effect level and loads every particle prefab from the WeaponEffect
	/// resources folder. It then calls EffectAmountManager.addObject once per loaded prefab at (0,
	/// 0, 30), using the ids HitGameObject uses, plus 16 to 18 for helmet, power-up and medic. The
	/// prefabs HitGameObject and getParticleGO use are the ones set here, whatever the Inspector
	/// held.
	/// </summary>
	public virtual void Awake()
	{
		string _low = null;
		GameObject _effect = null;
		Vector3 _offsetpos = new Vector3(0,0,30);
		AudioDynamicObjectOnStart _mute = null;
		effectLevel = ConstInstance.getEffectLevel();

		// Any level other than High appends "_low" to each prefab name, giving for example
		// "particle_wood_low".
		_low = effectLevel == Effect_Level.High ? string.Empty : "_low";

		woodParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_wood" + _low) as GameObject;
		metalParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_metal" + _low) as GameObject;
		concreteParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_concrete" + _low) as GameObject;
		bloodParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_blood" + _low) as GameObject;
		snowParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_snow" + _low) as GameObject;
		clothParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_cloth" + _low) as GameObject;
		grassParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_grass" + _low) as GameObject;
		roofParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_roof" + _low) as GameObject;
		strawParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_straw" + _low) as GameObject;
		treeParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_tree" + _low) as GameObject;
		// Water's asset name carries a "1" before the suffix, and powerUpParticle loads
		// "particle_beverages".
		waterParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_water1" + _low) as GameObject;
		leafParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_leaf" + _low) as GameObject;
		dustParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_dust" + _low) as GameObject;
		bambooParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_bamboo" + _low) as GameObject;
		helmetParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_helmet" + _low) as GameObject;
		powerUpParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_beverages" + _low) as GameObject;
		medicParticle = Resources.Load("Prefab/particles/WeaponEffect/" + "particle_medic" + _low) as GameObject;

		if (woodParticle)
		{
			_effect = EffectAmountManager.addObject(0, woodParticle, _offsetpos, Quaternion.identity);
			// Only on High quality is SetTurnOff(true) called on the returned object's
			// AudioDynamicObjectOnStart; low variants are not touched, and an object without that
			// component is skipped. The same pattern repeats for every prefab below.
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (metalParticle)
		{
			_effect = EffectAmountManager.addObject(1, metalParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (concreteParticle)
		{
			_effect = EffectAmountManager.addObject(2, concreteParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (snowParticle)
		{
			_effect = EffectAmountManager.addObject(3, snowParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (bloodParticle)
		{
			_effect = EffectAmountManager.addObject(4, bloodParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (clothParticle)
		{
			_effect = EffectAmountManager.addObject(5, clothParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (grassParticle)
		{
			_effect = EffectAmountManager.addObject(6, grassParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (roofParticle)
		{
			_effect = EffectAmountManager.addObject(7, roofParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (strawParticle)
		{
			_effect = EffectAmountManager.addObject(8, strawParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (treeParticle)
		{
			_effect = EffectAmountManager.addObject(9, treeParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (waterParticle)
		{
			_effect = EffectAmountManager.addObject(10, waterParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (leafParticle)
		{
			// Ids 11 and 12 are never passed to addObject in this class; bamboo follows at 15.
			_effect = EffectAmountManager.addObject(13, leafParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (dustParticle)
		{
			_effect = EffectAmountManager.addObject(14, dustParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (bambooParticle)
		{
			_effect = EffectAmountManager.addObject(15, bambooParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		// Helmet, power-up and medic are preloaded here, but HitGameObject never spawns them; in
		// this class they are reachable only through getParticleGO(EFFECTKIND).
		if (helmetParticle)
		{
			_effect = EffectAmountManager.addObject(16, helmetParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (powerUpParticle)
		{
			_effect = EffectAmountManager.addObject(17, powerUpParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
		if (medicParticle)
		{
			_effect = EffectAmountManager.addObject(18, medicParticle, _offsetpos, Quaternion.identity);
			if (_low == string.Empty)
			{
				_mute = _effect.GetComponent<AudioDynamicObjectOnStart>();
				if (_mute != null)
				{
					_mute.SetTurnOff(true);
				}
			}
		}
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Counts the decal timer down every frame with no lower bound, so after a quiet spell the next
	/// eligible hit can always make a mark.
	/// </summary>
	public virtual void Update()
	{
		timerToCreateDecal -= Time.deltaTime;
	}
}
