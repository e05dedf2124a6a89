/*
 * Applies a death push to a ragdoll corpse and schedules its removal. The push runs either from
 * Start, when the object is already flagged dead, or from ModelHP, which copies its force, radius,
 * position and hurt kind in through the parameterised forceEffect. setRrevival and hideSelf clear
 * the dead and hit-fly flags so the same corpse can be shown again.
 */
using UnityEngine;

[System.Serializable]
public class ModelDead : MonoBehaviour
{
	//ラグドールプレハブが生成されると、爆破の力が加わる
	public float forcePower = 10;
	public float forceRadius = 3.5f;
	public Vector3 forcePosition;
	public float removeTime = 3;	//Destroyするまでの時間
	protected float removeTimeCnt = -1;
	public HurtKind hurtKind;
	
	public virtual void  Start (){

		// Only a prefab already marked dead when it starts pushes itself here. Otherwise
		// ModelHP.dead calls the five-argument forceEffect.
		if(isDead){//最初から死体だった場合、衝撃を加える
		forceEffect();
		}
	}
	
	//死亡したときのプレハブを生成できないので、スクリプトにあたったオブジェクトに衝撃を与える関数を作る
	public virtual void forceEffect (float power, float radius, Vector3 pos, int force_kind ){
		forcePower = power;
		forceRadius = radius;
		forcePosition = pos;
		hurtKind = (HurtKind)force_kind;
		
		forceEffect();
	}
	
	public Renderer headRender;
	
	public virtual void forceEffect (){
		// Removal is scheduled before any force is applied, so the corpse goes removeTime seconds
		// after the push, whichever branch below runs.
		Destroy(gameObject,removeTime);
		
		float flyPower = 0;
		
		if( isHitFly ){ flyPower = forcePower;}
		
		for (int i = 0, e = ragdollRigidbody.Length; i < e; i++) {
			// Explosive kinds push each rigidbody away from forcePosition with an upward modifier
			// of 3. A headshot or hit-fly pushes along world -Z, lifted only when isHitFly: power
			// 10 as a plain headshot gives (0, 0, -10). Other kinds add no force.
			if(hurtKind == HurtKind.GrenadeBomb ||hurtKind == HurtKind.OilBomb|| hurtKind == HurtKind.MGL
					|| hurtKind == HurtKind.LowExplosion || hurtKind == HurtKind.BucketBomb) {
            	ragdollRigidbody[i].AddExplosionForce(forcePower, forcePosition, forceRadius, 3.0f);
			} else if(hurtKind == HurtKind.HeadShot || isHitFly ) {
            	ragdollRigidbody[i].AddForceAtPosition( new Vector3(0.0f , flyPower , -forcePower), forcePosition); 
			}
		}
		if(headRender != null ) {
			headRender.material.SetTextureOffset("_MainTex",new Vector2(0.5f,0.0f) );
		}
	}
	
	
	public Rigidbody[] ragdollRigidbody;

	

	public bool isDead = false;
	public bool isHitFly = false;

	public virtual void setRrevival(){
		isHitFly = false;
		isDead = false;
		removeTimeCnt = -1;
	}
	
	public virtual void hideSelf(){
		this.gameObject.active = false;
		setRrevival();
	}
}
