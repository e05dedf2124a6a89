/*
 * Controls a thrown grenade or rocket. After removeTime seconds, or on its first collision when
 * isRocket is set, it spawns an explosion prefab and passes damage, radius and hit-enemy settings
 * to that prefab's Boom_Remover. It damages the player when told the player was hit, then destroys
 * itself or its parent. Setters let the firing weapon configure it, and Awake picks a default
 * explosion prefab by kind and effect quality. With isUseITween, gravity stays off until the first
 * collision strips the iTween components.
 */
using UnityEngine;

[System.Serializable]
public class Grenade_Remover : RemoverBase {//手榴彈 移除觸發器
	//時間用
	public float removeTime=3f; //延遲時間
	/// <summary>
	/// Seconds since Start; Update adds deltaTime and calls Dead once this reaches removeTime.
	/// </summary>
	private float nowTime=0f;//劈波時間
	//爆炸 移除觸發器
    public GameObject BoomObject;//爆炸物件
    public BOOMKIND boomKind;
    /// <summary>
    /// When true, any collision detonates at once instead of waiting for the timer.
    /// </summary>
    public bool isRocket=false;//火箭
	public bool isUseITween=false;//支援遊戲幻化系統
	public float bombDamage=0;//爆炸傷害
	public float bombEnemyDamage=0;//敵人gameObj爆炸傷害
	public float Radius; //攻擊範圍
	/// <summary>
	/// Passed to Dead when the timer runs out, so a timed blast damages the player only if this is
	/// true.
	/// </summary>
	public bool IsOnlyHitPlayer=false;
	public bool OpenBombEffect=true;//啓用爆炸動畫效果
	
	// Use this for initialization
	public virtual void Awake() {
		if(BoomObject==null)
		{
			Effect_Level level=ConstInstance.getEffectLevel();
		    // High effect level uses the full prefab name; any other level appends "_low", e.g.
		    // explosion_grenade becomes explosion_grenade_low.
		    string lowString=(level==Effect_Level.High)?"":"_low";
		    
			// A BOOMKIND other than these three leaves BoomObject null.
			if(boomKind==BOOMKIND.Normal)
		    	BoomObject = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "explosion_grenade"+lowString);
		    else if(boomKind==BOOMKIND.Flash)
		    	BoomObject = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + "explosion_flash"+lowString);
			else if(boomKind==BOOMKIND.BigBomb)
		    	BoomObject = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" +"explosion_bomb"+lowString);
		   
		}
	}
	
	public virtual void Start () {
		nowTime = 0;
		// Gravity is off while iTween moves the object; OnCollisionEnter turns it back on.
		if(isUseITween)
		{ 
			Rigidbody rbA = ( Rigidbody )GetComponent("Rigidbody");
			rbA.useGravity = false;
		}
	}
	
	//傳遞變數
	public virtual void setRemoveTime(float _time) {
		removeTime = _time;
	}
    public virtual void SetbombDamage(float damages) {
        bombDamage = damages;
    }
	public virtual void SetbombEnemyDamage(float damages) {
        bombEnemyDamage = damages;
    }
	public virtual void SetbombRadius(float rad ) {
        Radius = rad;
    }
	public virtual void SetOnlyHitPlayer(bool hitplayer) {
        IsOnlyHitPlayer = hitplayer;
    }
	public virtual void SetRocket(bool isrocket) {
        isRocket = isrocket;
    }
    public virtual void SetUseITween(bool isuse) {
        isUseITween = isuse;
    }
	 /**移除手榴彈*/
	 /*hitplayer*/
	 public virtual void Dead(bool hitplayer)
	 {
	 	// The player takes bombDamage only when the caller passes true.
	 	// isDead makes later calls do nothing, so the timer and a collision cannot both spawn a
	 	// blast or deal damage.
	 	if( isDead==false)
	 	{
			//create Boom
			if(OpenBombEffect)//取消爆炸效果
			{
				GameObject objBoom = (GameObject)Object.Instantiate(BoomObject);
				if(objBoom!=null)
				{
					objBoom.transform.position = transform.position;
					Boom_Remover boomObj=(Boom_Remover)objBoom.GetComponent("Boom_Remover");
					if(boomObj!=null)
					{
						// A zero bombDamage leaves the Boom_Remover's own damage values in place;
						// a zero Radius below does the same for its radius.
						if(bombDamage!=0)
							if(!hitplayer)
							{
						
								boomObj.SetbombDamage(bombDamage);//setDamage from Weapon
								boomObj.SetbombEnemyDamage(bombEnemyDamage);
							}
							else{
								boomObj.SetbombDamage(bombDamage);//setDamage from Weapon
								boomObj.SetbombEnemyDamage(bombEnemyDamage);//setDamage from Weapon
							}
						if(Radius!=0)
		      				boomObj.SetbombRadius(Radius);
						
						// The explosion may hit enemies only when the player was not the target.
						boomObj.SetCanHitEnemy(!hitplayer);
						
					}
					BombEffectAmountManager.Add(objBoom);
				}
			}
			//住家受到攻擊才會有傷害
			if(hitplayer){
				//傷害Player
				GameControlBase gameControl=ConstInstance.gameControl;
				// With no game control, no damage is dealt, but the grenade is still destroyed.
				if(gameControl!=null){
					// Player damage is applied here directly, whether or not OpenBombEffect
					// spawned an explosion.
					gameControl.applyDamage(bombDamage);
					if(Debug.isDebugBuild)
						Debug.Log("Hit Player Damage:"+bombDamage);
				}
			}
			//Destroy
			if(transform.parent!=null)
       			Destroy(transform.parent.gameObject);
			else
				Destroy(gameObject);
			//標記死亡
			isDead=true;	
	 	}
	 }
	 
	 /// <summary>
	 /// Reached through RemoverBase; it detonates as if the player was not hit.
	 /// </summary>
	 public override void HitDead(){
		Dead(false);
	 }
	 
	 //手榴彈 砸中東西 (不會扣血傷害)
     public virtual void OnCollisionEnter(Collision collision) {
		// Only the Player layer counts as hitting the player; every other collider passes false.
		bool hitPlayer=false;
        if (collision.transform.gameObject.layer == LayerMask.NameToLayer("Player"))
            hitPlayer=true;
		
		//處理火箭彈
    	if(isRocket==true){
			Dead(hitPlayer);
		}
		//停止支援遊戲幻化系統
		if(isUseITween)
		{
			iTween tween =(iTween)GetComponent("iTween");
	        if( tween !=null)	
				Destroy(tween);
			// The iTween may sit on this object or on its parent, so both are checked and removed.
			tween =(iTween)transform.parent.GetComponent("iTween");
	        if( tween !=null)	
				Destroy(tween);
			
			Rigidbody rbA = ( Rigidbody )GetComponent("Rigidbody");
			// With the tween gone, physics takes over the grenade's motion.
			rbA.useGravity = true;
		}
    }
	
	// Update is called once per frame
	public virtual void Update () {
		nowTime+=Time.deltaTime;
		// Example: with removeTime 3 at 60 fps, about 180 frames pass before Dead runs; in the
		// frames before Destroy takes effect, isDead keeps later calls from doing anything.
		if(nowTime>=removeTime){
			Dead(IsOnlyHitPlayer);
		}
	}
}
