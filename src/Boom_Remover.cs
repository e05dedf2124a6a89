/*
 * Applies a one-shot area blast from this object's position: on its first Update it finds
 * colliders within radius on layerMask, then hurts or flashes hostages, enemies and range targets,
 * breaks weapons, hits items and damages the player once. It also pushes rigidbodies and destroys
 * itself after removeTime seconds. boomKind picks the effect: Flash stuns AI instead of hurting
 * them and breaks or pushes nothing, BigBomb gives enemies flat damage, and other kinds scale
 * damage by distance.
 */
using UnityEngine;

[System.Serializable]
public class Boom_Remover : MonoBehaviour {
	public int removeTime = 5;
	public int power = 200;
	public float radius = 3.5f;
	public float bombDamage = 100.0f;
	public float bombEnemyDamage = 50;
	[HideInInspector]public float bombDamageMin = 0.0f;
	public bool CanHitEnemy = true;
	public LayerMask layerMask;
	public BOOMKIND boomKind;

	private bool isRun;
	
	/// <summary>
	/// Boom reads these values only once, on the first Update, so values set after that do not
	/// change this blast.
	/// </summary>
	public virtual void SetbombDamage(float damages){
		bombDamage = damages;
	}
	
	public virtual void SetbombEnemyDamage(float damages){
		bombEnemyDamage = damages;
	}
	
	public virtual void SetbombRadius(float rad){
		radius = rad;
	}
	
	public virtual void SetCanHitEnemy(bool can){
		CanHitEnemy = can;
	}
	
	public virtual void Boom() {
		// An object with several colliders inside the sphere can be returned once per collider.
		Collider[] rangedColliders = Physics.OverlapSphere(transform.position, radius, layerMask);
		Rigidbody body = null;
		float distance;
		float damage = 0;
		float playerDamage = 0;
		
		ModelHP mhs = null;
		int hostageLayer = LayerMask.NameToLayer("Hostage");
		bool isHostage;
		GameControlBase gameControl = null;
		AI_Base aiScript = null;
		
		bool soundAlreadyPlayed = false; //因為如果十幾個木箱須爆破,會有十幾個音效在聽, 故修改為只發音一次
		if( bombDamage > 0 ) // 如果爆破傷害力小於 0, 不還去給額外計算了
			gameControl = ConstInstance.gameControl;
		
		if (rangedColliders != null) {
			for (int index=0; index<rangedColliders.Length; index++) {
				Collider col = rangedColliders[index];
				GameObject obj = col.gameObject;
				int layer = obj.layer;
				string objTag = obj.tag;

				// Hostage status comes from the hit collider's own layer, before any ColliderSet
				// redirection below changes layer.
				isHostage = layer == hostageLayer;
				
				ColliderSet colSet = col.GetComponent<ColliderSet>();
				// A ColliderSet points the hit collider at its main object, so the tag, the
				// ModelHP lookup, the distance and the pushed rigidbody all use that object
				// instead.
				if(colSet != null){ Transform trans = colSet.getMainTransform(); 
					
					if(trans!=null){
						objTag = trans.tag;
						obj = trans.gameObject;
						layer = obj.layer;
					}
				}
				
				if(isHostage){
					if(objTag != "Untagged"){
						mhs = (ModelHP)obj.GetComponent(typeof(ModelHP));
						if (mhs) {
							
							distance = Vector3.Distance(transform.position, obj.transform.position);
							
							// Mathf.Lerp clamps t to 0..1, so with radius 3.5, bombDamageMin 0 and
							// bombDamage 100, a target 1.75 away takes 50, and anything at or past
							// the edge takes bombDamageMin.
							damage = Mathf.Lerp(bombDamageMin,bombDamage,(radius-distance)/radius);
							
							// A flash passes the computed value to setFlashTime instead of
							// damaging, and only while the target still has hp.
							if(boomKind == BOOMKIND.Flash){
								if(mhs.hp > 0){
									aiScript = obj.GetComponent(typeof(AI_Base)) as AI_Base;
									if(aiScript!=null) aiScript.setFlashTime(damage);
								}
							}else {
								mhs.applyDamage(damage,false,HurtKind.GrenadeBomb,power,radius,transform.position,false);
							}
							
						}
					}
				}else if(layer == LayerMask.NameToLayer("Enemy") ||
					     layer == LayerMask.NameToLayer("RangeTarget")){
					if(objTag != "Untagged"){
						mhs = (ModelHP)obj.GetComponent(typeof(ModelHP));
						
						if (mhs && !mhs.getIsHit()) {
							
							distance = Vector3.Distance(transform.position, obj.transform.position);
							
							// BigBomb ignores distance for enemies and range targets; other kinds
							// scale bombEnemyDamage by distance.
							if(boomKind == BOOMKIND.BigBomb) damage = bombEnemyDamage;
							else damage = Mathf.Lerp(bombDamageMin,bombEnemyDamage,(radius-distance)/radius);
							
							if(boomKind == BOOMKIND.Flash){
								if(mhs.hp > 0){
									aiScript = obj.GetComponent(typeof(AI_Base)) as AI_Base;
									if(aiScript!=null) aiScript.setFlashTime(damage);
								}
							}else {
								mhs.applyDamage(damage,true,HurtKind.GrenadeBomb,power,radius,transform.position,false);
							}
						}
					}else if (col.transform.root != null){
						GameObject rootObj = col.transform.root.gameObject;
						mhs = (ModelHP)rootObj.GetComponent(typeof(ModelHP));
						
						if (mhs && !mhs.getIsHit()) {
							
							distance = Vector3.Distance(transform.position, rootObj.transform.position);
							
							if(boomKind == BOOMKIND.BigBomb) damage = bombEnemyDamage;
							else damage = Mathf.Lerp(bombDamageMin,bombEnemyDamage,(radius-distance)/radius);
							
							if(boomKind == BOOMKIND.Flash){
								if(mhs.hp > 0){
									aiScript = rootObj.GetComponent(typeof(AI_Base)) as AI_Base;
									if(aiScript!=null) aiScript.setFlashTime(damage);
								}
							} else {
								mhs.applyDamage(damage,true,HurtKind.GrenadeBomb,power,radius,transform.position,false);
							}
						}
					}
					
				}else if(layer == LayerMask.NameToLayer("StageWeapon") ||
					     layer == LayerMask.NameToLayer("PlayerWeapon")){
					// Only Normal and BigBomb blasts destroy weapon objects.
					if(boomKind == BOOMKIND.Normal || boomKind == BOOMKIND.BigBomb){
						RemoverBase rm = (RemoverBase)obj.GetComponent(typeof(RemoverBase));
						if(rm!=null) rm.HitDead();
					} 
									
										
				}else if(layer == LayerMask.NameToLayer("Item")){
					if(boomKind == BOOMKIND.Normal || boomKind == BOOMKIND.BigBomb){
						
						ItemHandler itemHandler = (ItemHandler)obj.GetComponent(typeof(ItemHandler));
						
						// gameControl is fetched only when bombDamage is above zero, so a
						// zero-damage blast hits no items and hurts no player.
						if(itemHandler != null && gameControl!=null){
							gameControl.hitItem(itemHandler.setHit(), itemHandler.gameObject, itemHandler.GetMoney());
							
							if(!soundAlreadyPlayed){
								soundAlreadyPlayed = true;
								AudioDynamicObject audioObj = (AudioDynamicObject)obj.GetComponent("AudioDynamicObject");
								if(audioObj!=null) audioObj.PlaySound();
							}
						}
					}
				}else if(layer == LayerMask.NameToLayer("Player") 
					     && col.name == "Bip001 Spine"){
					// Only the collider named "Bip001 Spine" counts for the player; each match
					// overwrites playerDamage, so the player takes one hit per blast, applied
					// after the loop.
					distance = Vector3.Distance(transform.position, obj.transform.position);
					playerDamage = Mathf.Lerp(bombDamageMin,bombDamage,(radius-distance)/radius);
				}	
				
				if(boomKind == BOOMKIND.Normal || boomKind == BOOMKIND.BigBomb){
					
					// Pushes any rigidbody on the resolved object, with an upward modifier of 3.
					body = obj.rigidbody;
					if (body != null)
						body.AddExplosionForce(power, transform.position, radius,3.0F);
				}
			}
			
			if(playerDamage > 0 && gameControl!=null)
				gameControl.applyDamage(playerDamage);
		}
		
		Object.Destroy(gameObject,removeTime);
	}
	
	public virtual void Update(){
		// isRun makes Boom fire only on the first Update.
		if(!isRun){
			isRun = true;
			Boom();
		}
	}
}
