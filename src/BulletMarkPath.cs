/*
 * Plays one of the object's animation clips backwards as a path and, while it plays, drops impact
 * effects below the object's position at a fixed interval. Awake records the animation state names
 * by index. Start forces play-once mode and starts the clip chosen by PathNo, and Update then
 * calls SetEffectOut every TimeCnt seconds until the clip's length has passed. SetEffectOut casts
 * straight down and picks a particle by the surface tag, spawning it through EffectAmountManager's
 * pools, then adds a bullet-mark decal unless the surface is an enemy or has no renderer. The path
 * ends, and the root object is destroyed, when time runs out or StaminaToBreakDoing uses up the
 * stamina.
 */
using UnityEngine;

[System.Serializable]
public class BulletMarkPath : MonoBehaviour
{


	/// <summary>
	/// Seconds between effect spawns, compared against NowTimeCnt in Update.
	/// </summary>
	public float TimeCnt = 0.05f;
	
	float NowTimeCnt;
	/// <summary>
	/// Length of the chosen clip; Update stops the path once NowPathTime reaches it.
	/// </summary>
	float PathTime;
	float NowPathTime;
	
	public int PathNo;

	
	public bool IsPlay = false;

	
	/// <summary>
	/// Animation state names in the order the Animation component enumerates them, so PathNo is an
	/// index into this list.
	/// </summary>
	UnityScript.Lang.Array StateName = new UnityScript.Lang.Array();

	
	/// <summary>
	/// Remaining hits the path can take; StaminaToBreakDoing subtracts from it and the path is
	/// destroyed at 0 or below.
	/// </summary>
	public int StaminaToBreak = 100000;
	
	
	public int Damages = 0;

	public bool OpenWoodEffect = true;
	public bool OpenMetalEffect = true;
	public bool OpenConcreteEffect = true;
	public bool OpenBloodEffect = true;
	public bool OpenBulletMarkEffect = true;
	public bool OpenSnowEffect = true;
	
	public GameObject woodParticle;
	public GameObject metalParticle;
	public GameObject concreteParticle;
	public GameObject bloodParticle;
	public GameObject bulletMark;
	public GameObject snowParticle;

	public virtual void SetOpenAllEffect(bool isopen)
	{
		OpenWoodEffect = isopen;
		OpenMetalEffect = isopen;
		OpenConcreteEffect = isopen;
		OpenBloodEffect = isopen;
		OpenBulletMarkEffect = isopen;
		OpenSnowEffect = isopen;
	}

	public virtual void SetOpenWoodEffect(bool isopen)
	{
		OpenWoodEffect = isopen;
	}
	
	public virtual void SetOpenMetalEffect(bool isopen)
	{
		OpenMetalEffect = isopen;
	}
	
	public virtual void SetOpenConcreteEffect(bool isopen)
	{
		OpenConcreteEffect = isopen;
	}
	
	public virtual void SetOpenSnowEffect(bool isopen)
	{
		OpenSnowEffect = isopen;
	}
	
	
	public virtual void SetOpenBloodEffect(bool isopen)
	{
		OpenBloodEffect = isopen;
	}

	public virtual void SetOpenBulletMarkEffect(bool isopen)
	{
		OpenBulletMarkEffect = isopen;
	}

	public virtual void SetDamage(int damage)
	{
		Damages = damage;
	}

	public virtual void SetPathNo(int pathno)
	{
		PathNo = pathno;
		// Starting at the clip's end with speed -1 plays it in reverse: for a 2-second clip the
		// time is set to 2 and runs back to 0, while NowPathTime counts up from 0 to 2 in Update.
		PathTime = animation[(string)StateName[PathNo]].length;
		animation[(string)StateName[PathNo]].time = PathTime;
		animation[(string)StateName[PathNo]].speed = -1;
		NowPathTime = 0;
		string Name = (string)StateName[PathNo];
       	animation.Play(Name);
       	IsPlay = true;
	}





	
	public virtual void SetIsPlay(bool isplay)
	{
		IsPlay = isplay;
	}

	/// <summary>
	/// Returns true once the hit has destroyed the path; with stamina 100 and damage 40 the calls
	/// return false, false, then true at -20.
	/// </summary>
	public virtual bool StaminaToBreakDoing(int damage)
	{
		StaminaToBreak -= damage;
		if(StaminaToBreak <= 0)
		{
			StopPlay();
			return true;
		}
		return false;

	}


	public virtual void StopPlay()
	{
		animation.Stop();
		IsPlay = false;
		// Destroys the topmost object of the hierarchy, so anything the path is parented under
		// goes with it.
		if (transform.root != null)
			Destroy(transform.root.gameObject);
		else
			Destroy(gameObject);
	}
	
	

	public virtual void SetEffectOut(Vector3 pos)
	{

        HitType hitType = new HitType();
        
       
        
        GameObject effect = null;
		RaycastHit hit = new RaycastHit();
		float decalOffset = -0.02f;
		Vector3 normalRef = new Vector3();
		Vector3 PositionRef = new Vector3();
		
		// A point at or below y = 0 is lifted to 0.3 so the downward ray starts above that level.
		if(pos.y <= 0)
			pos.y = 0.3f;
		
		// Casts up to 10 units straight down; the effect position is pushed 0.02 units against the
		// surface normal, slightly into the surface.
		if (Physics.Raycast(pos, -Vector3.up, out hit, 10))
		{											
			normalRef = hit.normal;
			PositionRef = hit.point + hit.normal * decalOffset;
				
			if(Debug.isDebugBuild)
			Debug.Log("hit="+hit.transform.name);
			
			if(Debug.isDebugBuild)
			Debug.Log("hit.transform="+hit.transform);
			
			if(Debug.isDebugBuild)
			Debug.Log("hit.point="+hit.point);
			
		}


		// On a miss the hit keeps its default value with a null collider, so nothing is spawned.
		if(hit.collider == null)
		{
        	if(Debug.isDebugBuild)
           	Debug.Log("SetEffectOut - 0 : hit.collider:null ");
    	}
    	else
    	{
		// The tag picks the EffectAmountManager pool (wood 0, metal 1, concrete 2, snow 3, enemy
		// 4) and the hitType later passed to the decal. A missing particle prefab skips both, an
		// Open flag that is off skips only the spawn, and untagged surfaces leave hitType at the
		// enum's default.
		if (hit.collider.tag == "Tag_Wood")
		{
			
			if(Debug.isDebugBuild)
			Debug.Log("hit=1");
			if (woodParticle)
			{
				if(Debug.isDebugBuild)
				Debug.Log("hit=2");
				hitType = HitType.WOOD;
				if(OpenWoodEffect)
				effect = EffectAmountManager.addObject(0, woodParticle, PositionRef, Quaternion.FromToRotation(Vector3.up, normalRef));
			}
		}
		else if (hit.collider.tag == "Tag_Metal")
		{
			if (metalParticle)
			{
				hitType = HitType.METAL;
				if(OpenMetalEffect)
				effect = EffectAmountManager.addObject(1, metalParticle, PositionRef, Quaternion.FromToRotation(Vector3.up, normalRef));
			}
		}
		else if (hit.collider.tag == "Tag_Concrete")
		{
			if (concreteParticle)
			{
				hitType = HitType.CONCRETE;
				if(OpenConcreteEffect)
				effect = EffectAmountManager.addObject(2, concreteParticle, PositionRef, Quaternion.FromToRotation(Vector3.up, normalRef));
			}
		}
		else if (hit.collider.tag == "Tag_Snow")
		{
			if (snowParticle)
			{
				hitType = HitType.CONCRETE;
				if(OpenSnowEffect)
				effect = EffectAmountManager.addObject(3, snowParticle, PositionRef, Quaternion.FromToRotation(Vector3.up, normalRef));
			}
		}

		else if (hit.collider.tag == "Tag_Enemy")
		{
			if (bloodParticle)
			{
				hitType = HitType.CONCRETE;
				if(OpenBloodEffect)
				effect = EffectAmountManager.addObject(4, bloodParticle, PositionRef, Quaternion.FromToRotation(Vector3.up, normalRef));
			}				
		}
		
		if (effect != null)
			effect.layer = hit.collider.gameObject.layer;
			

		if (hit.collider.tag == "Tag_Enemy")
		{
			// Don't spawn bullet marks on the enemy unit.
			return;
		}
				
		// Spawn the bullet mark		
		if (hit.collider.renderer == null)
		{
			if(Debug.isDebugBuild)
			Debug.Log("hit.collider.renderer"+hit.collider.renderer);
			return;
		}
		
		
		// The decal is instantiated directly rather than pooled, faces into the surface with its
		// forward axis along -normal, and is only made on active objects.
		if(OpenBulletMarkEffect && bulletMark != null && hit.collider.gameObject.active)
		{
              	effect = Instantiate(bulletMark, hit.point,
				Quaternion.FromToRotation(Vector3.forward, -hit.normal)) as GameObject;

			


			if (effect != null)
			{
				BulletMarks bulletMarkscript = (BulletMarks)effect.GetComponent("BulletMarks");
				
			
                
                if(bulletMarkscript != null)
               	bulletMarkscript.GenerateDecal(hitType, hit.collider.gameObject);
			}
		}

		
		}
		
		
	

	}

	/// <summary>
	/// Runs before Start, which matters because SetPathNo reads these names by index.
	/// </summary>
	public virtual void Awake()
	{
		int i = 0;

		foreach(AnimationState state in animation)
		{
			StateName[i] = state.name;
			i++;
		}
		
		
	}

	public virtual void Start()
	{
		// Play-once mode lets the reversed clip stop at its start instead of looping.
		animation.wrapMode = WrapMode.Once;
		SetPathNo(PathNo);
		
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Both counters run only while IsPlay is true; SetIsPlay(false) halts them without
		// stopping the animation.
		if(IsPlay)
		{
			NowTimeCnt += Time.deltaTime;
			
			if(NowTimeCnt >= TimeCnt)
			{
				// Excess time is dropped: at about 0.0167 s a frame the default 0.05 is reached on
				// the third frame and the count restarts at 0.
				NowTimeCnt = 0;
				SetEffectOut(transform.position);
			}
			
			
			NowPathTime += Time.deltaTime;
			
			if(NowPathTime >= PathTime)
			{
				StopPlay();
			}
		}
		
	}
	
}
