/*
 * Keeps a list of named child points on a stage object, each tied to an effect kind, and spawns a
 * particle at a random one. setDummyData builds the list from child names in the editor. Particle
 * prefabs are stored per effect kind in hitParticleObj by either setter, and
 * createHitPointParticle picks a point and sends its kind's prefab to EffectAmountManager.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HitPoint {
	public Transform			dummy;
	public EFFECTKIND			effectKind;
}

[System.Serializable]
public class StageHitPoint : MonoBehaviour
{
	public HitPoint[]			hitPoint;
	public EFFECTKIND			moveEffectKind;
	/// <summary>
	/// One slot per effect kind, indexed by the enum value, with EFFECTKIND.Max as the length.
	/// </summary>
	GameObject[]				hitParticleObj	= new GameObject[(int)EFFECTKIND.Max];

	[ContextMenu("setDummyData")]
	public virtual void setDummyData ()
	{
		int				i, j = 0;
		int				dummyCnt				= 0;
		Transform[]		tfs;
		Transform		tf;
		string[]		strs;
		tfs	= this.GetComponentsInChildren<Transform>();
		// Two passes use the same test: the first sizes the array and the second fills it, so j
		// never exceeds dummyCnt.
		for (i = 0; i < tfs.Length; i++)
		{
			tf 		= tfs[i];
			strs	= tf.name.Split ('_');
			if (strs.Length > 1 && strs[0] == "Dummy")
				dummyCnt++;
		}
		
		hitPoint				= new HitPoint[dummyCnt];
		for (i = 0; i < tfs.Length; i++)
		{
			tf 		= tfs[i];
			strs	= tf.name.Split ('_');
			if (strs.Length > 1 && strs[0] == "Dummy")
			{
				hitPoint[j]			= new HitPoint();
				hitPoint[j].dummy	= tf;
				// Names with three or more parts take their kind from the second part, so
				// "Dummy_Metal_01" gives Metal; an unlisted second part keeps the enum's default
				// value. Two-part names such as "Dummy_01" use moveEffectKind.
				if (strs.Length > 2)
				{
					if (strs[1] == "Concrete")	hitPoint[j].effectKind = EFFECTKIND.Concrete;
					if (strs[1] == "Metal")		hitPoint[j].effectKind = EFFECTKIND.Metal;
					if (strs[1] == "Wood")		hitPoint[j].effectKind = EFFECTKIND.Wood;
					if (strs[1] == "Blood")		hitPoint[j].effectKind = EFFECTKIND.Blood;
					if (strs[1] == "Snow")		hitPoint[j].effectKind = EFFECTKIND.Snow;
				}
				else
					hitPoint[j].effectKind = moveEffectKind;
				j++;
			}
		}
	}

	public virtual EFFECTKIND getHitPointEffectKind (int _idx)
	{
		// An out-of-range index returns EFFECTKIND.Max as a "none" value.
		return (_idx >= hitPoint.Length) ? EFFECTKIND.Max : hitPoint[_idx].effectKind;
	}
	
	public virtual void setAllHitPointEffectKind (GameObject _particle_obj)
	{
		if (hitPoint.Length <= 0)		return;

		// Stores the prefab only in the slot for the first hit point's kind.
		hitParticleObj[(int)hitPoint[0].effectKind] = _particle_obj;
	}
	
	public virtual void setHitPointParticleObjs (GameObject [] _particle_obj)
	{
		// _particle_obj must hold no more than EFFECTKIND.Max entries.
		for (int i = 0; i < _particle_obj.Length; i++)
		{
			hitParticleObj[i] = _particle_obj[i];
		}
	}

	
	public virtual void createHitPointParticle ()
	{
		if (hitPoint.Length <= 0)		return;

		// The int overload of Range excludes its upper bound, so rnd runs from 0 to Length - 1.
		int rnd = UnityEngine.Random.Range (0, hitPoint.Length);
		Transform tf = hitPoint[rnd].dummy;
		// A kind equal to Max has no slot, so nothing is spawned.
		if ((int)hitPoint[rnd].effectKind < hitParticleObj.Length)
			EffectAmountManager.addObject ((int)hitPoint[rnd].effectKind,
	           		 					hitParticleObj[(int)hitPoint[rnd].effectKind],
											tf.position,
											tf.rotation);
	}
}
