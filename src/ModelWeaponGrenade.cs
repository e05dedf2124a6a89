/*
 * Drives a thrown grenade weapon by playing the base class sounds and spawning clones of
 * outGrenadeObject whose Grenade_Remover gets the damage values. readyFire may spawn a loose
 * physics copy of safeObject, then hides the original. Later spawns delete the clone's child named
 * like safeObject while the original is hidden, so it is not shown twice. Fire with no arguments
 * sends the clone at target through its Bomb component with iTween. Fire with damage and a
 * position throws it with a Rigidbody velocity scaled by distance. OutDown drops a clone in place
 * and destroys the weapon.
 */
using UnityEngine;

[System.Serializable]
public class ModelWeaponGrenade : ModelWeaponBase {
	
	// grenade remove by other
	public GameObject safeObject = null;
	
	// Out Generate Grenade_Remover
	public GameObject outGrenadeObject = null;
	
	/// <summary>
	/// Added to the unit throw direction before scaling, giving an upward bias of 0.36.
	/// </summary>
	public Vector3 CorrectPos = new Vector3(0,0.36f,0);
	
	// Calc Fire Distance
	public int pX = 26;
	/// <summary>
	/// pX and pY are the distances at which each lerp reaches its max: pX scales throw speed from
	/// pXMin to pXMax, and pY moves the vertical correction from pYMin to pYMax.
	/// </summary>
	public float pXMin = 0.2f;
	public float pXMax = 1.25f;
	public int pY = 20;
	public float pYMin = -0.3f;
	public float pYMax = 0.0f;
	
	/// <summary>
	/// Spawn point for rocket throws; when unset, a rocket throw creates nothing.
	/// </summary>
	public Transform dummyGunFire;
	
	
	public override void readyFire() {
		// for grenade safety object
		if( safeObject ) {
			// add grenade and collider
			GameObject o = null;
			// The physics copy is made only when ShellAmountManager allows another at this z; the
			// original is hidden either way.
			if( ShellAmountManager.getDistanceCanAdd( transform.position.z) ) {
				o = Instantiate( safeObject, safeObject.transform.position, safeObject.transform.rotation) as GameObject;
				o.AddComponent( "Rigidbody" );
				BoxCollider col = o.AddComponent( "BoxCollider") as BoxCollider;
				col.size = new Vector3( 0.04688099f, 0.04368737f, 0.2397714f);
				o.AddComponent( "RemoverMyObject");
				ShellAmountManager.Add( o );
			}
			
			// disabled safe weapon object
			safeObject.SetActiveRecursively( false );			
			
		}
		
	}
	
	public override bool Fire() {
		PlayFireSound();
		
		if( target != null )
			addITweenGrenadeObject( this.gameObject, outGrenadeObject, target);
		
		return true;
	}
	
	public override bool Fire( int _damage, Vector3 _pos, bool is_rocket) {
		PlayFireSound();

		// Every call sets damage to 15, while the caller's value goes to damageEnemy.
		damage = 15;
		damageEnemy = _damage;
		throwGenerateStuff( this.gameObject, outGrenadeObject, _pos, is_rocket);
		
		return true;
	}

    public override void Reload()
    {
		PlayReloadSound();
    }

    public override void Load()
    {
		PlayLoadSound();
    }

    public override void OutDown() {
		// An inactive weapon spawns nothing but is still destroyed at the end.
		if( this.gameObject.activeSelf ) {
			GameObject o = null;
			Grenade_Remover remover = null;
			o = Instantiate( outGrenadeObject, this.transform.position, this.transform.rotation) as GameObject;
			o.transform.parent = this.transform;
			o.transform.rotation = this.transform.rotation;
			o.transform.localPosition = Vector3.zero;
			// Detached so the clone survives the Destroy of this weapon below.
			o.transform.parent = null;
			
			// for grenade safety object
			if( safeObject && !safeObject.activeSelf ) {
				// Unparenting before Destroy takes the matching child out of the hierarchy at
				// once, since Destroy only takes effect later in the frame; only the first match
				// is removed.
				Transform[] ts = o.GetComponentsInChildren<Transform>();					
				for( int i = 0 ; i < ts.Length; i++ ) {
					if( ts[i].name == safeObject.name ) {					
						ts[i].parent = null;
						Destroy(ts[i].gameObject);
						break;
					}
				}				
			}			
			
			
			// GrenadeOut Setting
			remover = o.GetComponentInChildren( typeof( Grenade_Remover)) as Grenade_Remover;
			if( remover != null ) {
				remover.SetbombDamage( (float)damage);
				// Enemy damage is doubled here (damageEnemy 10 gives 20), unlike
				// throwGenerateStuff, which passes it unchanged.
				remover.SetbombEnemyDamage( (float)damageEnemy + (float)(damageEnemy ));
			}
			
		}

		Destroy(this.gameObject);
	}


	public override void enabledObject( bool isenabled) {
		// for grenade safety object
		if( safeObject ) {
			safeObject.SetActiveRecursively( isenabled );
		}		
		
		this.gameObject.SetActiveRecursively( isenabled );
	}
	
	/**
	 * For BossRocket_Move
	 *  for grenade safety object - none add safey object !
	 *  use ITween
	 */	
	public override GameObject addITweenGrenadeObject( GameObject dynamic_obj, GameObject grenade_out_obj, Transform weapons_target) {
		
		GameObject o = Instantiate( grenade_out_obj, dynamic_obj.transform.position, dynamic_obj.transform.rotation) as GameObject;

		if( o != null ) {
			// for grenade safety object
			if( safeObject && !safeObject.activeSelf ) {
				Transform[] ts = o.GetComponentsInChildren<Transform>();					
				for( int i = 0 ; i < ts.Length; i++ ) {
					if( ts[i].name == safeObject.name ) {					
						ts[i].parent = null;
						Destroy(ts[i].gameObject);
						break;
					}
				}				
			}		
			
			
			// ITween Initialize
			o.transform.LookAt( weapons_target);	// Rotation...
			// Bomb flies to weapons_target, aimed x-shifted by twice GameObjectMove.moveDistance
			// on the target's root, or by 2 without one; moveDistance 3 gives (6,0,0).
			Bomb b = o.GetComponent( typeof(Bomb)) as Bomb;
			if( b != null ) {
				b.targetTF = weapons_target;
				b.IsTarget = true;		// one Target
				
				// Check BossPlayer Object
				Transform root = weapons_target.root;
				GameObjectMove gom = (GameObjectMove)root.GetComponent(typeof(GameObjectMove));
				if( gom) {
					b.targetAddPos = new Vector3( gom.moveDistance * 2, 0,0);
				} else {
					b.targetAddPos = new Vector3( 2, 0,0);
				}
			}
			
			
			// Info Setting			
			Grenade_Remover remover = o.GetComponentInChildren( typeof(Grenade_Remover)) as Grenade_Remover;						
			if( remover != null ) {
				remover.SetRocket( true);
				remover.SetUseITween( true );	// ! important
				remover.SetbombDamage( (float)damage);
				remover.SetbombEnemyDamage( (float)damageEnemy + (float)(damageEnemy ));
				// Checks the target field, not weapons_target, to decide whether only the player
				// can be hit.
				if( target.tag == "Player" )
					remover.SetOnlyHitPlayer(true);
				else
					remover.SetOnlyHitPlayer(false);
				
				// Reads b.lobTime, so a clone with a Grenade_Remover also needs a Bomb on its
				// root.
				remover.setRemoveTime( b.lobTime );	// for Bomb-> ITween Position
			}
		}
		
		// Hides the thrower after launch; the clone is returned to the caller.
		dynamic_obj.SetActiveRecursively( false );
		
		return o;
	}	
	
	
	public override void  throwGenerateStuff( GameObject dynamic_obj, GameObject grenade_out_obj, Vector3 target_pos, bool is_rocket ){
		// Out Stuffs
		GameObject o = null;
		Vector3 from_pos = dynamic_obj.transform.position;
		// If dummyGunFire or the prefab is missing, o stays null and the rest is skipped.
		if( is_rocket ) {
			if( grenade_out_obj && dummyGunFire ) {				
				o = Instantiate( grenade_out_obj, dummyGunFire.position, dummyGunFire.rotation) as GameObject;
				
				
			}
		} else {
			o = Instantiate( grenade_out_obj, from_pos, dynamic_obj.transform.rotation) as GameObject;
		}
		

		if( o != null ) {
			// for grenade safety object
			if( safeObject && !safeObject.activeSelf ) {
				Transform[] ts = o.GetComponentsInChildren<Transform>();					
				for( int i = 0 ; i < ts.Length; i++ ) {
					if( ts[i].name == safeObject.name ) {					
						ts[i].parent = null;
						Destroy(ts[i].gameObject);
						break;
					}
				}				
			}			

			
			// Manager.setLayer2
			Transform[] tfs = o.GetComponentsInChildren<Transform>();
			// Puts the clone and every descendant on the PlayerWeapon layer.
			for( int i = 0 ; i < tfs.Length ; i++ ) {
				tfs[i].gameObject.layer = LayerMask.NameToLayer( "PlayerWeapon" );
			}
			
			
			
			// Check is ITween ( used BossRocket_Move.cs )
			o.transform.LookAt( target_pos);	// Rotation...
			// The Bomb is removed so Rigidbody physics alone moves this throw.
			Bomb b = o.GetComponent( typeof(Bomb)) as Bomb;
			if( b != null )
				Destroy( b );
			
		
			Grenade_Remover remover = o.GetComponentInChildren( typeof(Grenade_Remover)) as Grenade_Remover;						
			if( remover != null ) {		// Out stuff has grenade remover script?
				
				remover.SetRocket( false);
				remover.SetUseITween( false );			// ! important
				remover.SetbombDamage( (float)damage);
				remover.SetbombEnemyDamage( (float)damageEnemy );					
				remover.SetOnlyHitPlayer(false);
				// Expects a Rigidbody in the clone whenever it has a remover.
				Rigidbody rg = (Rigidbody)o.GetComponentInChildren( typeof(Rigidbody));

				if( is_rocket ) {
					remover.SetRocket( is_rocket );
					// Straight line to the target with a 0.03 lift, at full ThrowSpeed.
					rg.velocity = ( (target_pos - from_pos).normalized + new Vector3( 0, 0.03f, 0)) * (float)ThrowSpeed;										
				} else {
					
					Vector3 dir = ( target_pos - from_pos).normalized;
					float len = Vector3.Distance( target_pos, from_pos );
					// Lerp clamps t to 0..1; len 13 gives readyX 0.725, speed 0.725 × ThrowSpeed;
					// len 10 gives readyY -0.15, adding 0.51 to dir.y before scaling.
					float readyX = Mathf.Lerp( pXMin, pXMax, len/(float)pX );
					float readyY = Mathf.Lerp( pYMin, pYMax, len/(float)pY );
					float speed = ThrowSpeed * readyX;
					
					rg.velocity = (dir + CorrectPos - new Vector3(0, readyY, 0) ) * speed;					
					
					// Spin and hiding the thrower happen only for non-rocket throws.
					rg.AddTorque( 5, 0, 5);
					dynamic_obj.SetActiveRecursively(false);
				}
				
				
			} else {
				if( Debug.isDebugBuild )
					Debug.LogError(" *Grenade_Remover Script is Empty !");
			}
		}
	}	
	
}
