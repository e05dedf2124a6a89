/*
 * Puts a ModelAnimator and a ModelBodyAnimator on the same object behind index-based animation
 * calls for AI characters. Subclasses fill stateName with clip names through SetStateName, then
 * register action indexes such as move, idle, dead and hurt. The base adds getDirection (0 or 1)
 * to an action index to pick the facing variant before playing it through modelAnimation. Weapon
 * and hand-attachment calls go straight to modelBody. Awake looks up both components, so it has to
 * run before any playback.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAnimation_Base : MonoBehaviour
{
    public float minimumRunSpeed;
	/// <summary>
	/// Clip names are indexed by action plus direction: an action index names the entry for
	/// direction 0, and the next entry is used for direction 1.
	/// </summary>
	protected UnityScript.Lang.Array stateName;
	protected int animationDirection;
	protected bool isFixDirection;
	protected int[] onceStates;
	protected int[] loopStates;
	/// <summary>
	/// These are action indexes into stateName. A value of -1 for hurt or dead turns off playHurt
	/// and playDeath, which pick one of two variants at the index or index+1.
	/// </summary>
	protected int moveAction;
	protected int idleAction;
	protected int deadAction;
	protected int hurtAction;
	protected int flashedAction;
	protected int flashResumeAction;
	/// <summary>
	/// Holds the last index passed to getState, which getCurrentActionName reuses.
	/// </summary>
	protected int currentAction;
	
	[NonSerialized]
	public static float crossFadeTime = 0.3f;
	[NonSerialized]
	public static float shortCrossFadeTime = 0.15f;
	
	public ModelAnimator modelAnimation;
	public bool hasModelAnimation;
	
	public ModelBodyAnimator modelBody;
	public bool hasModelBody;
	
	public AIAnimation_Base ()
	{
		minimumRunSpeed = 1.0f;
		stateName = new UnityScript.Lang.Array();
	}
	
	[NonSerialized]
	public static float animationSpeed = 1.0f;
	
	public virtual void  Awake ()
	{
		modelAnimation = GetComponent<ModelAnimator>();
		// A missing ModelAnimator only logs a warning, while a missing ModelBodyAnimator below
		// logs an error. hasModelAnimation and hasModelBody record which components were found.
		if(Debug.isDebugBuild && modelAnimation == null)
		    Debug.LogWarning(" modelAnimation is Empty! ");
		if(modelAnimation)
		    hasModelAnimation = true;
		
		modelBody = GetComponent<ModelBodyAnimator>();
		if(Debug.isDebugBuild && modelBody == null)
		    Debug.LogError(" modelBody is Empty! ");
		if(modelBody)
		    hasModelBody = true;
	}

	public virtual void  Start ()
	{
	}

	public virtual int getDirection ()
	{
		if(isFixDirection == false)
		{
			// eulerAngles.y lies in [0, 360), so angles below 180 map to 1 and the rest map to 0.
			// For example, y=90 gives 1 and y=270 gives 0. After fixDirection(true), the last
			// computed value is kept.
			animationDirection = (transform.eulerAngles.y >= 0 && transform.eulerAngles.y < 180) ? 1 : 0;
		}
		return animationDirection;
	}
	
	public virtual void  fixDirection (bool @fixed)
	{
		isFixDirection = @fixed;
	}

    public virtual string getState(int index)
    {
        currentAction = index;
        // Records the action and returns its facing variant. For example, index 2 with direction 1
        // reads stateName[3].
        return (string)stateName[index + getDirection()];
    }
    
    public virtual float getLength(int index)
    {
		// The index is not used. The result is the current clip length divided by the shared
		// animationSpeed, so at speed 2 a 1.0 s clip reports 0.5 s.
		return (modelAnimation.playLength / animationSpeed);
    }
    
    public virtual void setMoveAction(int action)
    {
        moveAction = action;
    }

    public virtual void setIdleAction(int action)
    {
        idleAction = action;
    }

    public virtual void setDeadAction(int action)
    {
        deadAction = action;
    }
    
    public virtual void setHurtAction(int action)
    {
        hurtAction = action;
    }
    
    public virtual void setFlashedAction(int action)
    {
        flashedAction = action;
    }
    
	public virtual int getFlashedAction()
    {
        return flashedAction;
    }
    
	public virtual void  setFlashResumeAction (int action)
	{
		flashResumeAction = action;
	}

	public virtual int getFlashResumeAction ()
	{
		return flashResumeAction;
	}

	public virtual int getCurrentAction ()
	{
		return currentAction;
	}
	
	public virtual string getCurrentActionName ()
	{
		return (string)stateName[currentAction + getDirection()];
	}

	public virtual void  playHurt ()
	{
		if(hurtAction!=-1 && stateName.Count>0)
		    modelAnimation.Play((string)stateName[hurtAction + UnityEngine.Random.Range(0, 2)]);
	}

	public virtual void  playDeath ()
	{
		if(deadAction != -1 && stateName.Count>0)
		    modelAnimation.Play((string)stateName[deadAction + UnityEngine.Random.Range(0, 2)]);
	}
	
	public virtual void  CrossFadeDeath (float crossFadeTime)
	{
		// Uses the same random pick as playDeath, blended over the given time. deadAction must
		// already be a valid index, because this path checks neither -1 nor an empty list.
		modelAnimation.Play((string)stateName[deadAction + UnityEngine.Random.Range(0, 2)], crossFadeTime);
	}
	
    public virtual bool isPlaying()
    {
        return modelAnimation.isPlay;
    }
	
	public virtual bool isHurt()
	{
		return modelAnimation.isHurt;
	}
    
    public virtual bool isPlaying(float extendTime)
    {
        // Returns true while the current clip's play time is still below extendTime.
        return (modelAnimation.playTime < extendTime);
    }
	
	public virtual void  SetSpeed (float speed)
	{
		// A speed strictly above minimumRunSpeed (1.0 by default) plays the move clip for the
		// current facing; equal or lower speeds play idle.
		if(speed > minimumRunSpeed)
		{
			Play((string)stateName[moveAction + getDirection()]);
		}
		else
		{
			Play((string)stateName[idleAction + getDirection()]);
		}
	}
	
	public virtual void  SetStateName (string[] names)
	{
		// Copies names into stateName by position, so names[i] becomes the clip for action index
		// i.
		for(var i=0; i< names.Length; i++)
		{
			stateName[i] = names[i];
		}
	}
	
	public virtual void Play(String name)
	{
		modelAnimation.Play(name);
	}
	
	public virtual void Play(String name, bool OnOff)
	{
		modelAnimation.Play(name, OnOff);
	}
	
	public virtual void Play(String name, float blendWeight, bool immediately)
	{
		modelAnimation.Play(name, blendWeight, immediately);
	}
	
	public virtual float GetActionTime ()
	{
		return modelAnimation.playTime;
	}

	public virtual void  SetLookAtTarget (Transform _lookAtTarget)
	{
		modelAnimation.SetLookAtTarget(_lookAtTarget);
	}
	
	public virtual void  SetLookAtTarget (Transform _lookAtTarget, float _weight)
	{
		modelAnimation.SetLookAtTarget(_lookAtTarget, _weight);
	}
	
	public virtual void  SetLookAtTarget (bool is_enable)
	{
		modelAnimation.SetLookAtTarget(is_enable);
	}
	
	public virtual void setAnimatorCullingModeAlways()
	{
		modelAnimation.setCullingModeAlways();
	}
	
	public virtual void fireLight ()
	{
		modelBody.weaponFire();
	}

	public virtual void outShell ()
	{
		modelBody.weaponOutShell();
	}

	public virtual void readyFire ()
	{
		modelBody.weaponReadyFire();
	}

	public virtual void addBullet ()
	{
		modelBody.weaponAddBullet();
	}

	public virtual void setTarget (Transform _target)
	{
		// Passes the target on to the weaponAddBullet overload that takes a Transform.
		modelBody.weaponAddBullet(_target);
	}
	
	public virtual void setAnimatePhysics (bool OnOff)
    {
    }
	
	public virtual void setObjectToLeftHand (Transform _tf, bool _enabled, bool is_init)
	{
		modelBody.setObjectToLeftHandDummy (_tf, _enabled, is_init);
	}
	
	public virtual void setObjectToRightHand (Transform _tf, bool _enabled, bool is_init)
	{
		modelBody.setObjectToRightHandDummy (_tf, _enabled, is_init);
	}
}
