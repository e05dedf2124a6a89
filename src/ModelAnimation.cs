using UnityEngine;

/// <summary>
/// Legacy Animation player of the older models (ModelBody, Old_AIAnimation_Base): plays clips by
/// name and tells whether the last one still runs. With a dynamic name set (the clip set of the
/// weapon held), the clip dynamic name + name is played where the model has it.
/// </summary>
[System.Serializable]
public class ModelAnimation : MonoBehaviour
{
	public bool isPlay = false;
	public float playTime = 0;
	public float length = 0;
	public string dynamicAnimationName = "";
	
	public virtual void SetDynamicAnimationName(string dynamicAniName)
	{
		dynamicAnimationName = dynamicAniName;
	}
	
	public virtual void Play(string _name)
	{
		Play(_name, 0, 0);
	}
	
	public virtual void Play(string _name, float crossFadeTime)
	{
		Play(_name, crossFadeTime, 0);
	}
	
	/// <summary>
	/// With add_crossfade_time 1 the fade counts into the action's length.
	/// </summary>
	public virtual void Play(string _name, float fade, int add_crossfade_time)
	{
		Animation anim = animation;
		string clip = _name;
		if(anim && dynamicAnimationName != "" && anim[dynamicAnimationName + _name] != null)
			clip = dynamicAnimationName + _name;
		AnimationState state = anim ? anim[clip] : null;
		if(state != null)
			anim.Play(clip);
		length = (state != null ? state.length : 0) + (add_crossfade_time != 0 ? fade : 0);
		playTime = 0;
		isPlay = true;
	}
	
	public virtual void Update()
	{
		if(!isPlay)
			return;
		playTime += Time.deltaTime;
		if(playTime >= length)
			isPlay = false;
	}
}
