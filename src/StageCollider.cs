/*
 * Spawns hit particles when objects enter this stage object's trigger. Depending on the effect
 * level, Start may replace the two particle prefabs with others loaded from Resources.
 * OnTriggerEnter sorts the entering object by its root's layer: enemies, corpses and hostages use
 * object1Particle, while items and weapons use object2Particle and also stop colliding with this
 * object. checkEffect gates both cases through a StageObjEffect placed on the entering root, so
 * repeated contacts during its cooldown spawn nothing.
 */
using UnityEngine;

[System.Serializable]
public class StageCollider : MonoBehaviour
{
	public GameObject	object1Particle;
	public GameObject	object2Particle;

	public virtual void Start ()
	{
		Effect_Level	effectLevel	= ConstInstance.getEffectLevel();
		// At High the "_low" suffix is dropped from the particle name and that prefab is loaded
		// instead. At the other levels nothing is swapped.
		string			checkName	= (effectLevel != Effect_Level.High) ? "" : "_low";
		if (checkName != "")
		{
			string			plainName;
			// object1
			if (object1Particle)
			{
				plainName = object1Particle.name.Replace (checkName, "");
				if (plainName != object1Particle.name)
				{
					// Example: at High, a reference named "Hit_low" is replaced by the prefab at
					// Prefab/particles/WeaponEffect/Hit. If no prefab exists at that path the
					// field becomes null, which disables the Enemy and Item tests in
					// OnTriggerEnter.
					object1Particle	= Resources.Load ("Prefab/particles/WeaponEffect/" + plainName) as GameObject;
				}
			}
			// object2
			if (object2Particle)
			{
				plainName = object2Particle.name.Replace (checkName, "");
				if (plainName != object2Particle.name)
				{
					object2Particle	= Resources.Load ("Prefab/particles/WeaponEffect/" + plainName) as GameObject;
				}
			}
		}
	}

	public virtual void Update ()
	{
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// The root is used so that a hit on any child collider counts for the whole object, and so
		// that all its parts share one cooldown component.
		Transform 	root	= other.transform.root;
		int			layer	= root.gameObject.layer;
		// Because of the grouping, a null prefab blocks only the Enemy test in this branch and the
		// Item test in the next; the other layers reach checkEffect even when the prefab is null.
		if ((object1Particle && layer == LayerMask.NameToLayer ("Enemy")) || layer == LayerMask.NameToLayer ("DeadObject") || layer == LayerMask.NameToLayer ("Hostage"))
		{
			// 初めて当たる物ならパーティクルをだす
			if (checkEffect (root))
				EffectAmountManager.addObject ((int)EFFECTKIND.WeaponHit,	object1Particle, other.transform.position, Quaternion.FromToRotation(Vector3.forward, Vector3.up));
		}
		else
		if ((object2Particle && layer == LayerMask.NameToLayer ("Item"))   || layer == LayerMask.NameToLayer ("Weapon")        ||
				layer == LayerMask.NameToLayer ("StageWeapon") || layer == LayerMask.NameToLayer ("DefenseWeapon") || layer == LayerMask.NameToLayer ("PlayerWeapon"))
		{
			if (checkEffect (root))
			{
				EffectAmountManager.addObject ((int)EFFECTKIND.ObjectHit, object2Particle, other.transform.position, Quaternion.FromToRotation(Vector3.forward, Vector3.up));
				// 別の武器が貫通している場合のパーティクル対策でこれを追加
				ignoreCollider (root);
			}
		}
	}

	/// <summary>
	/// Returns true and arms the cooldown when the root has no StageObjEffect yet or its flag has
	/// cleared, otherwise false. The component lives on the other object and is shared by every
	/// StageCollider, so a root touching two stage objects within one second yields a single
	/// effect.
	/// </summary>
	public virtual bool checkEffect (Transform _tf)
	{
		bool			isEffect		= false;
		StageObjEffect	stageObjEffect	= null;
		stageObjEffect	= _tf.GetComponent<StageObjEffect>();
		if (stageObjEffect)
		{
			if (! stageObjEffect.isEffect)
			{
				stageObjEffect.setEnabledEffect();
				isEffect	= true;
			}
		}
		else
		{
			stageObjEffect	= _tf.gameObject.AddComponent<StageObjEffect>();
			if (stageObjEffect)
			{
				stageObjEffect.setEnabledEffect();
				isEffect	= true;
			}
		}
		return isEffect;
	}

	public virtual void ignoreCollider (Transform _tf)
	{
		ModelBodyAnimator	bodyAnim;
		ModelWeaponBase		weaponAnim;
		int					i, len;
		Collider []			cols		= null;
		bodyAnim = _tf.GetComponent<ModelBodyAnimator> ();
		// collider is this stage object's own collider; without one, nothing is ignored.
		if (collider)
		{
			// 主に味方かソルダート人間の場合
			if (bodyAnim)
			{
				if (bodyAnim.hitCollider)
					Physics.IgnoreCollision (bodyAnim.hitCollider, collider);

				if (bodyAnim.headObj && bodyAnim.headObj.collider)
					Physics.IgnoreCollision (bodyAnim.headObj.collider, collider);
			}
			else
			{
				// 主に敵人間の場合
				weaponAnim = _tf.GetComponent<ModelWeaponBase> ();
				if (weaponAnim)
				{
					len	= weaponAnim.allCollider.Length;
					for (i = 0; i < len; i++)
					{
						if (weaponAnim.allCollider[i])
							Physics.IgnoreCollision (weaponAnim.allCollider[i], collider);
					}
				}
				else
				{
				// その他武器など
					cols	= _tf.GetComponentsInChildren<Collider> ();
					len	= cols.Length;
					for (i = 0; i < len; i++)
					{
						if (cols[i])
							Physics.IgnoreCollision (cols[i], collider);
					}
				}
			}
		}
	}
}
