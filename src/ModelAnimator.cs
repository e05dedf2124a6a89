/*
 * Drives a Unity Animator from named animation requests and tracks, per layer, when one-shot
 * animations finish. Callers go through Play, which for a true bool looks the name up in
 * myAnimationList via AddStateArray, queues the expected state names for that layer and schedules
 * the bool to be switched off later. Update counts those switch-offs down frame by frame.
 * FixedUpdate compares each layer's queued state with the Animator's current state, sums clip
 * lengths and decides when the layer's one-shot is over. The resulting flags feed isPlay, isHurt,
 * playLength and the getCan queries, and resetData clears them all; AddStateArray indexes the
 * per-layer arrays that Start allocates.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class ModelAnimator : MonoBehaviour {
	
	/// <summary>
	/// Animation entries searched by name in AddStateArray and walked by initAllParameters; when
	/// empty, Play fills it from AnimatorData.getAnimatorData if animatorDataIdx is set.
	/// </summary>
	public MyAnimatorListSet[] myAnimationList;
	
	
	/// <summary>
	/// True while any layer is running a one-shot; AddStateArray sets it when one starts and
	/// FixedUpdate recomputes it every step.
	/// </summary>
	public bool isPlay=false;
	/// <summary>
	/// Time since the most recent one-shot began, scaled by animator.speed; AddStateArray zeroes it
	/// and FixedUpdate advances it only while some layer is playing.
	/// </summary>
	public float playTime = 0;
	/// <summary>
	/// playLength is the largest summed clip length among playing layers and playLengthCnt the
	/// largest elapsed counter over all layers, both rebuilt from zero every FixedUpdate.
	/// </summary>
	public float playLength = 0;
	public float playLengthCnt = 0;
	/// <summary>
	/// Set when Hurt1 or Hurt2 is played; cleared when the layer that played it finishes or when no
	/// layer is playing.
	/// </summary>
	public bool isHurt = false;
	
	
	
	/// <summary>
	/// Compared against AnimatorData constants to enable rig-specific behaviour; -1 means none,
	/// which also stops Play from loading a list.
	/// </summary>
	public int animatorDataIdx=-1;
	/// <summary>
	/// Mirror of animator.speed kept by Start and SetSpeed; Play overwrites animator.speed without
	/// updating it.
	/// </summary>
	public float speed;
	/// <summary>
	/// Factors sent to the Reload Speed and Load Speed parameters and used by SetReloadSpeed and
	/// SetLoadSpeed to pick a time between the AnimatorData minimum and maximum.
	/// </summary>
	public float reloadSpeed=1;
	public float loadSpeed=1;
	
	/// <summary>
	/// For Snipe and M60 rigs: 0 idle, 1 once a Load starts or its state is entered, 3 once it
	/// ends; FixedUpdate only raises it toward the per-layer values and initGunChangeHandData
	/// returns it to 0.
	/// </summary>
	public int gunChangeHand=0;
	
	[HideInInspector]public Animator animator;
	/// <summary>
	/// Bool parameters waiting to be set false; cnt is the number of Update calls left, and entries
	/// are changed in place because CloseData is a reference type.
	/// </summary>
	List<CloseData> saveCloseStateArray=new List<CloseData>();
	
	/// <summary>
	/// Per layer, the queue of state names a one-shot is expected to pass through; FixedUpdate
	/// looks only at the head and removes it once the Animator enters it or it times out.
	/// </summary>
	List<MyAnimatorState>[] saveNowStateArray;
	
	/// <summary>
	/// Name of the last entry accepted on each layer by AddStateArray.
	/// </summary>
	public string[] nowAnimatorName;
	
	/// <summary>
	/// Whether the animation queued on each layer may be cut off by a new request; copied from the
	/// entry's interrupt flag.
	/// </summary>
	[HideInInspector]public bool[] isInterrupt;
	
	/// <summary>
	/// Per layer: summed length of clips entered, elapsed time since the one-shot began, whether it
	/// still runs, its start playTime, and a grenade flag that clears as soon as the counter passes
	/// the length, possibly before saveStatePlay does.
	/// </summary>
	public float[] saveStateLength;
	public float[] saveStateLengthCnt;
	public bool[] saveStatePlay;
	public float[] saveStatePlayTime;
	public bool[] saveStatePlayThrowGrenade;
	
	/// <summary>
	/// saveStateHurt marks hurt one-shots; saveStateChangeHand holds the 0/1/3 hand-change
	/// progress; getTransitionInfoState is 0 with no transition seen, 1 while a transition out
	/// runs, 2 once it ended.
	/// </summary>
	bool[] saveStateHurt;
	int[] saveStateChangeHand;
	int[] getTransitionInfoState;
	
	/// <summary>
	/// Held, interruptible looping animations; a later request on the same layer whose name is in
	/// interName, or any request when interName has an empty entry, schedules their bool to close.
	/// </summary>
	List<NeedCloseData> saveNeedCloseArray=new List<NeedCloseData>();
	/// <summary>
	/// Bools of player one-shots requested without auto-close; closed when FixedUpdate sees the
	/// matching state or, failing that, after 1200 Update calls.
	/// </summary>
	List<CloseData> completeNeedCloseArray=new List<CloseData>();

	public bool onGUIDebug = false;
	
	
	/// <summary>
	/// Look-at target applied in OnAnimatorIK while isLookAtTarget is true; lookAtWeight is the
	/// overall weight passed to SetLookAtWeight.
	/// </summary>
	Transform lookAtTarget;
	bool isLookAtTarget;
	float lookAtWeight=1;
	
	/// <summary>
	/// giddyState 1 ramps the Giddy parameter up, -1 ramps it down, 0 leaves it; giddyCnt holds the
	/// current value.
	/// </summary>
	int giddyState=0;
	float giddyCnt=0;
	
	/// <summary>
	/// Same pair for the Run parameter on Hostage and Animal rigs.
	/// </summary>
	int runState=0;
	float runCnt=0;
	
	/// <summary>
	/// -1 when no loop is tracked; otherwise the number of full loops of the last entered looping
	/// state. Any request other than Hurt1 or Hurt2 resets it to -1.
	/// </summary>
	public int shotgunLoopCnt=-1;
	float loopLength=0;
	float loopLengthCnt=0;
	
	public ModelBodyAnimator bodyScript;
	
	/// <summary>
	/// Debug mirror of layer 1's queue, refreshed each FixedUpdate; five slots.
	/// </summary>
	public string[] saveNowStateArrayName = new string[5];
	
	/// <summary>
	/// Looks up the Animator and ModelBodyAnimator on the same object; OnEnable, setController and
	/// SetReloadSpeed read bodyScript without a null check, so the component must be present.
	/// </summary>
	public void Awake() {
		
		
		animator = GetComponent<Animator>();
		if( animator == null && Debug.isDebugBuild)
			Debug.LogError(" *** animator is Empty!");
		
		if(!bodyScript)
			bodyScript = GetComponent<ModelBodyAnimator>();
	}
	
	/// <summary>
	/// Allocates every per-layer array with the Animator's layerCount at this moment and sets all
	/// layer weights to 1; setController does not resize these arrays. Unity calls OnEnable before
	/// Start, so a reset from the first OnEnable runs while these arrays are still null.
	/// </summary>
	public void Start() {
		
		
		if(animator==null)
			animator = GetComponent<Animator>();
		
		isInterrupt=new bool[animator.layerCount];
		
		saveNowStateArray=new List<MyAnimatorState>[animator.layerCount];
		
		saveStateLength=new float[animator.layerCount];
		saveStateLengthCnt=new float[animator.layerCount];
		saveStatePlay=new bool[animator.layerCount];
		
		saveStateHurt=new bool[animator.layerCount];
		saveStateChangeHand=new int[animator.layerCount];
		
		nowAnimatorName=new string[animator.layerCount];
		
		saveStatePlayTime=new float[animator.layerCount];
	
		
		getTransitionInfoState = new int[animator.layerCount];
		saveStatePlayThrowGrenade=new bool[animator.layerCount];
		
		for(int i=0; i<animator.layerCount; i++)
		{
			animator.SetLayerWeight(i, 1.0f);
			
			
			
			saveNowStateArray[i]=new List<MyAnimatorState>();
		}
		
		saveNowStateArrayName=new string[5];
		
		
		speed = animator.speed;
		
		
	}
	
	/// <summary>
	/// Re-enabling restores full layer weights and, for the player, clears all tracked state and
	/// parameters through resetData.
	/// </summary>
	public void OnEnable()
	{
		setAnimatorLayerWeight(1);
		
		if(!bodyScript)
			bodyScript = GetComponent<ModelBodyAnimator>();
		
		if(bodyScript.isPlayer)
			resetData();
	}
	
	/// <summary>
	/// Counts down pending bool switch-offs once per rendered frame; an entry queued with cnt 3
	/// sets its bool false on the third Update.
	/// </summary>
	public void Update() {
		
		int i=0;
		CloseData close_data;
		
		for(i=0; i<saveCloseStateArray.Count; i++)
		{
			close_data = saveCloseStateArray[i];
			
			close_data.cnt--;
			if(close_data.cnt<=0)
			{
				animator.SetBool(""+ close_data.name, false);
				
				saveCloseStateArray[i] = null;
				// Post-decrementing i keeps the loop on the element that slides into the removed
				// slot.
				saveCloseStateArray.RemoveAt(i--);
			}
		}
		
		
		// Fallback close for player one-shots played without auto-close, reached after 1200 frames
		// if FixedUpdate has not already removed the entry.
		if(completeNeedCloseArray.Count>0)
		{
			for(i=0; i<completeNeedCloseArray.Count; i++)
			{
				close_data = completeNeedCloseArray[i];
				
				close_data.cnt--;
				if(close_data.cnt<=0)
				{
					Debug.Log("  ******  completeNeedCloseArray SetBool  close_data.name : "+close_data.name);
					
					animator.SetBool(""+close_data.name, false);
				
					completeNeedCloseArray[i] = null;
					completeNeedCloseArray.RemoveAt(i--);
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Advances per-layer one-shot tracking with physics-step time scaled by animator.speed, then
	/// rebuilds isPlay, playLength and playLengthCnt, counts loops and ramps the Giddy and Run
	/// parameters.
	/// </summary>
	public void FixedUpdate()
	{
		
		int idx=0;
		int j=0;
		bool any_playing=false;
		
	

		playLength=0;
		playLengthCnt=0;
		
		
		for(j=0; j<saveNowStateArray.Length; j++)
		{
			
			// Only the head of each layer's queue is examined per step; the rest wait until it is
			// removed.
			if(saveNowStateArray[j].Count>0)
			{
				var now_state=saveNowStateArray[j][0];
					
				// Time spent waiting for the Animator to enter this state, used for the 0.7 s
				// timeout below.
				now_state.cnt+=Time.deltaTime*animator.speed;
				
				AnimatorStateInfo StateInfo = animator.GetCurrentAnimatorStateInfo(now_state.layer);
	
				// A queued name may list alternative states separated by '|'; entering any of them
				// counts.
				string[] names = now_state.name.Split("|"[0]);
				
				bool is_matched = false;
				
				for(idx=0;idx<names.Length;idx++)
				{
					if(StateInfo.IsName(names[idx]))
					{
						string[] name_data = null;
						if(bodyScript && bodyScript.isPlayer)
						{
							// The part after the first dot is taken as the state name, so a name
							// like "Base Layer.Reload" fires the weapon reload callback when the
							// state is entered; the entry is removed right after, so it fires once
							// per queued state.
							name_data = names[idx].Split("."[0]);
				
							if(name_data.Length>1)
							{
								if(name_data[1] == "Reload" || name_data[1] == "Reload Shotgun")
									bodyScript.weaponReload();
								else if(name_data[1] == "Load")
									bodyScript.weaponLoad();
									
								
								// The state was reached, so a matching no-auto-close bool is
								// closed now instead of waiting for its 1200-frame fallback.
								if(completeNeedCloseArray.Count>0)
								{
									for(int m_i=0; m_i<completeNeedCloseArray.Count;m_i++)
									{
										CloseData close_data = completeNeedCloseArray[m_i];
										
										if(close_data.name ==name_data[1])
										{
											animator.SetBool(""+close_data.name, false);
											completeNeedCloseArray[m_i] = null;
											completeNeedCloseArray.RemoveAt(m_i);
											break;
										}
									}
								}
							}
						}
	
						// Snipe and M60 rigs mark hand change 1 on entering Load; this also runs
						// for non-player rigs, so the name is split here if it was not above.
						if(animatorDataIdx==AnimatorData.Snipe||animatorDataIdx==AnimatorData.M60)
						{
							if(name_data==null)
								name_data = names[idx].Split("."[0]);
							
							if(name_data.Length>1&&name_data[1] == "Load")
								saveStateChangeHand[j]=1;
						}
						is_matched |= StateInfo.IsName(names[idx]);
						now_state.cnt=-1;
						break;
					}
				}
				
				
				if(is_matched)
				{
					// With more states queued, the clip length is added and the start time is
					// shifted so later corrections count only time after this point; for the last
					// state, time elapsed since the start is subtracted. Example: start at
					// playTime 0, single 1.2 s clip matched at playTime 0.1 gives saveStateLength
					// 1.1.
					if(saveNowStateArray[j].Count>1)
					{
						saveStateLength[j]+=StateInfo.length;
						
						saveStatePlayTime[now_state.layer]=saveStateLength[j]
							-(playTime-saveStatePlayTime[now_state.layer]);
					}
					else
						saveStateLength[j]+=StateInfo.length-(playTime-saveStatePlayTime[now_state.layer]);
					
					saveNowStateArray[j][0] = null;
					saveNowStateArray[j].RemoveAt(0);
					
	
					
					getTransitionInfoState[j] = 0;
					
					// A looping state starts the loop counter exposed through shotgunLoopCnt.
					if(StateInfo.loop)
					{
						shotgunLoopCnt = 0;
						loopLength = StateInfo.length;
						loopLengthCnt = 0;
					}
				}
				else if(now_state.cnt>0.7f&&saveStateLength[j]<=0
					||now_state.cnt>saveStateLength[j]+0.7f)
				{
					
					// The Animator did not enter the head state within 0.7 s, or 0.7 s past the
					// length already summed, so the whole one-shot on this layer is abandoned and
					// its flags cleared.
					saveNowStateArray[j][0] = null;
					saveNowStateArray[j].RemoveAt(0);
					
					
					saveStatePlay[j]=false;
					
					saveStatePlayThrowGrenade[j]=false;
					
					
					if(saveStateHurt[j])
						isHurt=false;
					
					saveStateHurt[j]=false;
					
					saveStateLengthCnt[j] = 0;
					saveStateLength[j] = 0;
					
					getTransitionInfoState[j] = 0;
					
					// Hand change 1 becomes 3 when the layer ends.
					if(animatorDataIdx==AnimatorData.Snipe||animatorDataIdx==AnimatorData.M60)
					if(saveStateChangeHand[j]==1)
						saveStateChangeHand[j]=3;
				}
			}
			
			
			// Elapsed-time check for a running one-shot; it acts only once every queued state was
			// entered and the counter is within 0.10 s of the summed length.
			if(saveStatePlay[j])
			{
				
				any_playing=true;
				
				saveStateLengthCnt[j]+=Time.deltaTime*animator.speed;
				
				if(saveStateLengthCnt[j]>saveStateLength[j]-0.10f&&saveNowStateArray[j].Count==0)
				{
					bool do_finish = false;
					// With no transition observed, the layer finishes 0.10 s past its length; once
					// a transition has started, finishing waits for it to end instead.
					if(saveStateLengthCnt[j]>saveStateLength[j]+0.10f&&getTransitionInfoState[j]==0)
					{
						do_finish = true;
					}
					
					// normalizedTime is non-zero only during a transition, so 0 to 1 marks a
					// transition out starting and 1 to 2 marks it ending, which finishes the
					// layer.
					var transition_info = animator.GetAnimatorTransitionInfo(j);
					
					if(transition_info.normalizedTime != 0)
					{
						if(getTransitionInfoState[j] == 0)
							getTransitionInfoState[j] = 1;
					}
					else if(getTransitionInfoState[j] == 1 && transition_info.normalizedTime == 0)
					{
						getTransitionInfoState[j] = 2;
						do_finish = true;
					}
					
					
					// Passing the length clears the grenade flag and completes a hand change even
					// while the layer keeps playing until do_finish.
					if(saveStateLengthCnt[j]>saveStateLength[j]
						||do_finish)
					{
						
						saveStatePlayThrowGrenade[j]=false;
						
						if(animatorDataIdx==AnimatorData.Snipe||animatorDataIdx==AnimatorData.M60)
						if(saveStateChangeHand[j]==1)
							saveStateChangeHand[j]=3;
					}
					
					
					if(do_finish)
					{
						
						saveStatePlay[j]=false;
						
						if(saveStateHurt[j])
							isHurt=false;
						
						saveStateHurt[j]=false;
						
						saveStateLengthCnt[j] = 0;
					}
				}
			}
			
			
			
			// playLength counts only playing layers, while playLengthCnt takes every layer's
			// counter, which do_finish resets to 0.
			if(saveStateLength[j]>playLength&&saveStatePlay[j])
				playLength=saveStateLength[j];
			
			
			if(saveStateLengthCnt[j]>playLengthCnt)
				playLengthCnt=saveStateLengthCnt[j];
			

			// gunChangeHand is only raised here, never lowered.
			if(saveStateChangeHand[j]>gunChangeHand)
			{
				gunChangeHand=saveStateChangeHand[j];
			}
			
		}
		
		
		// any_playing is true if any layer is still in a one-shot. isHurt clears once no layer is
		// playing.
		if(any_playing)
		{
			playTime+=Time.deltaTime*animator.speed;
			
			isPlay=true;
		}
		else
		{
			isHurt=false;
			isPlay=false;
		}
		
		
		// Counts full loops: with a 0.5 s loop, increments happen just after 0.5, 1.0 and 1.5 s of
		// scaled time, so the count is 3 at 1.6 s; time beyond loopLength is dropped at each
		// reset.
		if(shotgunLoopCnt>=0)
		{
			loopLengthCnt+=Time.deltaTime*animator.speed;
			if(loopLengthCnt>loopLength)
			{
				shotgunLoopCnt++;
				loopLengthCnt = 0;
			}
		}
		
		
		
		// Ramps Giddy toward 1 or 0 at 3 units per scaled second after Play's 0.2 nudge; from 0.2
		// it reaches 1 in about 0.27 s at speed 1. The last step can land slightly past 1 or below
		// 0.
		if(animatorDataIdx!=AnimatorData.Animal&&giddyState!=0)
		{
			if(giddyState==1)
			{
				if(giddyCnt<1)
				{
					giddyCnt += Time.deltaTime * animator.speed*3;
					animator.SetFloat("Giddy", giddyCnt);
				}
			}
			else if(giddyCnt>0)
			{
				giddyCnt -= Time.deltaTime * animator.speed*3;
			
				animator.SetFloat("Giddy", giddyCnt);
			}
		}

		// Same ramp for Run on Hostage and Animal rigs, after Play's 0.1 nudge.
		if(animatorDataIdx==AnimatorData.Hostage||animatorDataIdx==AnimatorData.Animal)
		{
			if(runState!=0)
			{
				if(runState==1)
				{
					if(runCnt<1)
					{
						runCnt += Time.deltaTime * animator.speed*3;
						animator.SetFloat("Run", runCnt);
					}
				}
				else if(runCnt>0)
				{
					runCnt -= Time.deltaTime * animator.speed*3;
				
					animator.SetFloat("Run", runCnt);
				}
			}
		}
		
		// Copies layer 1's queued names into the five-slot array and blanks unused slots; the copy
		// relies on at most five queued states.
		if(saveNowStateArray.Length>1)
		{
			
			
			for(idx=0; idx < saveNowStateArray[1].Count; idx++)
			{
				var now_state=saveNowStateArray[1][idx];
				
				saveNowStateArrayName[idx] = now_state.name;
			}
			for(; idx<saveNowStateArrayName.Length;idx++)
				saveNowStateArrayName[idx] = "";
		}
	
	}
	
	/// <summary>
	/// Called by Unity during the IK pass; applies the look-at with body and head weights 0.3, eyes
	/// 1.0 and clamp 0.5.
	/// </summary>
	public void OnAnimatorIK(int layerIndex)
	{
		if(animator)
		{
			if(isLookAtTarget&&lookAtTarget!=null)
			{
				animator.SetLookAtWeight(lookAtWeight,0.3f,0.3f,1.0f,0.5f);
				animator.SetLookAtPosition(lookAtTarget.position);
			}
	
		}
	}

	/// <summary>
	/// Replaces the animation list without changing animatorDataIdx; the overload below sets both.
	/// </summary>
	public void initAnimatorData(MyAnimatorListSet[] animator_datas)
	{
		myAnimationList = animator_datas;
	}
	public void initAnimatorData(MyAnimatorListSet[] animator_datas, int _idx)
	{
		myAnimationList = animator_datas;
		animatorDataIdx = _idx;
	}
	
	/// <summary>
	/// Applies one weight to every layer.
	/// </summary>
	public void setAnimatorLayerWeight(float _wn)
	{
		for(int i=0; i<animator.layerCount; i++)
			animator.SetLayerWeight(i, _wn);
	}
	
	/// <summary>
	/// Swaps the controller, restores full layer weights and, for the player, resets tracked state
	/// and parameters.
	/// </summary>
	public void setController(RuntimeAnimatorController _controller)
	{
		if(!animator)
			animator = GetComponent<Animator>();
		
		animator.runtimeAnimatorController = _controller;
		setAnimatorLayerWeight(1);
		
		if(!bodyScript)
			bodyScript = GetComponent<ModelBodyAnimator>();
		
		if(bodyScript.isPlayer)
			resetData();
	}
	
	public RuntimeAnimatorController getController()
	{
		if(!animator)
			animator = GetComponent<Animator>();
		
		return animator.runtimeAnimatorController;
	}
	
	public void setAnimatorDataIdx(int _idx)
	{
		animatorDataIdx = _idx;
	}
	
	public int getAnimatorDataIdx()
	{
		return animatorDataIdx;
	}
	
	/// <summary>
	/// Enables look-at with full weight.
	/// </summary>
	public void SetLookAtTarget(Transform _lookAtTarget)
	{
		SetLookAtTarget(_lookAtTarget, 1);
	}
	public void SetLookAtTarget(Transform _lookAtTarget, float _weight)
	{
		lookAtTarget = _lookAtTarget;
		isLookAtTarget = true;
		lookAtWeight = _weight;
		
	}
	
	/// <summary>
	/// Toggles look-at without changing the target; the weight sent here is 0 or 1, while
	/// OnAnimatorIK reapplies lookAtWeight when enabled.
	/// </summary>
	public void SetLookAtTarget(bool is_enable)
	{
		isLookAtTarget = is_enable;
		if(!is_enable)
			animator.SetLookAtWeight(0);
		else
			animator.SetLookAtWeight(1);
	}
	
	/// <summary>
	/// Changes playback speed now; the next Play call sets animator.speed again from its own
	/// argument.
	/// </summary>
	public void SetSpeed(float _speed)
	{
		animator.speed=_speed;
		
		speed = _speed;
	}
	
	/// <summary>
	/// Mathf.Lerp clamps reloadSpeed to 0..1, so 0 gives getTimeReload, 1 gives getTimeReloadMax
	/// and 0.5 the midpoint; the result becomes the weapon's reload time.
	/// </summary>
	public void SetReloadSpeed(float _speed)
	{
		reloadSpeed = _speed;
		
		animator.SetFloat("Reload Speed", reloadSpeed);
		
		var load_time = Mathf.Lerp(AnimatorData.getTimeReload(getAnimatorDataIdx()), AnimatorData.getTimeReloadMax(getAnimatorDataIdx()), reloadSpeed);
		bodyScript.weaponSetReloadTime(load_time);
	}
	
	/// <summary>
	/// Same mapping for the weapon's load time.
	/// </summary>
	public void SetLoadSpeed(float _speed)
	{
		loadSpeed = _speed;
		animator.SetFloat("Load Speed", loadSpeed);
		
		var load_time = Mathf.Lerp(AnimatorData.getTimeLoad(getAnimatorDataIdx()), AnimatorData.getTimeLoadMax(getAnimatorDataIdx()), loadSpeed);
		bodyScript.weaponSetLoadTime(load_time);
	}
	
	/// <summary>
	/// Plays a request with bool true, speed 1 and auto-close on.
	/// </summary>
	public void Play(string _name)
	{
		Play(_name,true, 1, true);
	}
	
	public void Play(string _name, object _obj)
	{
		Play(_name,_obj, 1, true);
	}
	public void Play(string _name, object _obj, bool _auto_close)
	{
		Play(_name,_obj, 1, _auto_close);
	}
	
	/// <summary>
	/// Routes a value by its runtime type: a true bool goes through AddStateArray first, ints and
	/// Vector3s are set directly, and floats are handled only for Giddy and Run, so any other float
	/// name leaves the Animator unchanged. Each call also sets animator.speed to _speed.
	/// </summary>
	public void Play(string _name, object _obj, float _speed, bool _auto_close)
	{
		// Loads the rig's list on demand when none was set but an index is known.
		if(myAnimationList.Length==0&&animatorDataIdx!=-1)
		{
			initAnimatorData(AnimatorData.getAnimatorData(animatorDataIdx));
		}
		if(animator)
		{
			if(_obj is bool)
			{
				bool _bool=(bool)_obj;
				
				
				// A false bool skips AddStateArray and only clears the parameter.
				if(_bool)
				{
					if(!AddStateArray(_name, _auto_close, _bool))
						return;
				}
				
				if(_name=="Hurt1"||_name=="Hurt2")
					isHurt=true;
				
				animator.SetBool(_name, _bool);
			}
			else if(_obj is int)
			{
				int _int=(int)_obj;
				animator.SetInteger(_name, _int);
			}
			else if(_obj is float)
			{
				float _float=(float)_obj;
				
				
				
				// Giddy is not set to the target; it is nudged 0.2 toward it and giddyState tells
				// FixedUpdate which way to keep ramping. Targets above 0.9 ramp up, anything else
				// ramps down.
				if(_name=="Giddy")
				{
					if(animatorDataIdx!=AnimatorData.Animal)
					{
						giddyCnt = animator.GetFloat(_name);
						
						
						if(_float>0.9f)
						{
							if(giddyCnt<1)
							{
								giddyState=1;
								animator.SetFloat(_name, giddyCnt+0.2f);
							}
						}
						else
						{  
							if(giddyCnt>0)
							{
								giddyState=-1;
								animator.SetFloat(_name, giddyCnt-0.2f);
							}
						}
					}
				}
				else if(_name=="Run")
				{
					// Run works like Giddy with a 0.1 nudge, only for Hostage and Animal rigs.
					if(animatorDataIdx==AnimatorData.Hostage||animatorDataIdx==AnimatorData.Animal)
					{
						runCnt = animator.GetFloat(_name);
						if(_float>0.9f)
						{
							if(runCnt<1)
							{
								runState=1;
								animator.SetFloat(_name, runCnt+0.1f);
							}
						}
						else
						{  
							if(runCnt>0)
							{
								runState=-1;
								animator.SetFloat(_name, runCnt-0.1f);
							}
						}
					}
					
				}
			}
			else if(_obj is Vector3)
			{
				Vector3 _vector3=(Vector3)_obj;
				animator.SetVector(_name, _vector3);
			}
			
			animator.speed=_speed;
		}
	}

	
	
	/// <summary>
	/// Tracks the first entry whose name equals _name; an unknown name does nothing. It closes held
	/// animations on the same layer that this request ends, queues the entry's states if the layer
	/// is free or interruptible, then schedules when the bool is switched off. It returns true on
	/// every path, so Play always goes on to set the bool.
	/// </summary>
	public bool AddStateArray(string _name, bool _auto_close, bool _is_true)
	{
		int i=0;
		int j=0;
		int k=0;
		bool is_already = false;
		
		for(i=0; i<myAnimationList.Length;i++)
		{
			
			if(myAnimationList[i].name==_name)
			{
				// Any request except Hurt1 or Hurt2 stops loop counting.
				if(myAnimationList[i].name=="Hurt1"||myAnimationList[i].name=="Hurt2")
				{}
				else
				{
					shotgunLoopCnt = -1;
					loopLength = 0;
				}
				
				for(j=0; j<saveNeedCloseArray.Count; j++)
				{
					NeedCloseData need_data = saveNeedCloseArray[j];
					
					
					if(need_data.layer==myAnimationList[i].layer)
					{
						// A held animation with the same name is already active on this layer, so
						// nothing more is done for this request.
						if(_name==need_data.name)
						{
							is_already = true;
							break;
						}
						bool match_name = false;
						// An empty interName entry lets any request on the layer close the held
						// animation; otherwise the name must be listed. The held bool is closed on
						// the next Update.
						for(k=0; k<need_data.interName.Length; k++)
						{
							if(need_data.interName[k]==""||need_data.interName[k] == _name)
							{
								match_name = true;
								break;
							}
						}
						if(match_name)
						{
							saveCloseStateArray.Add(new CloseData(need_data.name, 1));
							saveNeedCloseArray[j] = null;
							saveNeedCloseArray.RemoveAt(j--);
						}
					}
				}
				
				if(is_already)
				{
					break;
				}
				
				
				bool is_interrupted_reload = false;
				
				if(!Equals(myAnimationList[i].stateName, ""))
				{
					// While a one-shot runs, each named interrupt parameter is set true for one
					// Update frame.
					for(j=0; j<myAnimationList[i].interParamName.Length; j++)
					{
						if(myAnimationList[i].interParamName[j]!=""&&isPlay)
						{
							animator.SetBool(myAnimationList[i].interParamName[j], true);
							saveCloseStateArray.Add(new CloseData(myAnimationList[i].interParamName[j], 1));
						}
					}
					int now_layer = myAnimationList[i].layer;
					// A layer busy with a non-interruptible one-shot queues nothing; Play still
					// sets the bool and the auto-close below is still scheduled.
					if(!saveStatePlay[now_layer]||(isInterrupt[now_layer]&&saveStatePlay[now_layer]))
					{
						if(isInterrupt[now_layer])
						{
							// Interrupting drops states still queued for the previous one-shot; an
							// interrupting Reload gets a longer auto-close below.
							saveNowStateArray[now_layer].Clear();
							
							if(_name=="Reload")
							{
								is_interrupted_reload = true;
							}
						}
						
						nowAnimatorName[now_layer] = _name;
						
						foreach(string stateName in myAnimationList[i].stateName)
						{
							MyAnimatorState state = new MyAnimatorState(stateName, now_layer);
	
							isInterrupt[state.layer]=myAnimationList[i].interrupt;
							
							
							// One-shots restart the layer's timing from zero and reset the shared
							// playTime; looping entries instead clear isPlay and the layer's
							// one-shot flags.
							if(myAnimationList[i].oneTime)
							{
								saveNowStateArray[now_layer].Add(state);
								
								saveStatePlay[now_layer]=true;
								
								saveStatePlayThrowGrenade[now_layer]=true;
								
								if(myAnimationList[i].name=="Hurt1"||
									myAnimationList[i].name=="Hurt2")
									saveStateHurt[now_layer]=true;
								
								saveStateLength[now_layer]=0;
								
								saveStateLengthCnt[now_layer]=0;
								
								playTime=0;
							
								saveStatePlayTime[now_layer]=playTime;
								
								isPlay=true;
								
								if(animatorDataIdx==AnimatorData.Snipe||animatorDataIdx==AnimatorData.M60)
								if(myAnimationList[i].name=="Load")
									gunChangeHand=1;
							}
							else
							{
								isPlay=false;

								
								saveStatePlay[now_layer]=false;
								saveStatePlayThrowGrenade[now_layer]=false;
								
								
								
								saveStateLength[now_layer]=0;
						
								saveStateLengthCnt[now_layer]=0;
								
								saveStatePlayTime[now_layer]=playTime;
							
							}
						}
					}
				}
				
				
				// Interruptible looping entries are remembered so a later request on the same
				// layer can close them.
				if(!myAnimationList[i].oneTime)
				if(myAnimationList[i].interrupt)
				{
					NeedCloseData need_data = new NeedCloseData(_name, myAnimationList[i].layer, 
					myAnimationList[i].interName);
					
					saveNeedCloseArray.Add(need_data);
										
				}
				
				
				// Auto-closed one-shots have their bool set false on the third Update, or the
				// eighth for an interrupting Reload; player one-shots without auto-close wait for
				// their state or 1200 frames.
				if(_auto_close
					&&_is_true
					&&myAnimationList[i].oneTime)
				{
					int cnt = 0;
					if(is_interrupted_reload)
						cnt = 8;
					else
						cnt = 3;
					
					saveCloseStateArray.Add(new CloseData(_name, cnt));
				}
				else if(!_auto_close
					&&_is_true
					&&myAnimationList[i].oneTime
					&&bodyScript.isPlayer)
				{
					completeNeedCloseArray.Add(new CloseData(_name, 60*20));
				}
				
				
				break;
			}
		}
		
		return true;
	}

	
	/// <summary>
	/// AlwaysAnimate keeps evaluating offscreen; BasedOnRenderers lets Unity skip animation when no
	/// renderer is visible.
	/// </summary>
	public void setCullingModeAlways()
	{
		animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
	}
	public void setCullingModeBased()
	{
		animator.cullingMode = AnimatorCullingMode.BasedOnRenderers;
	}
	
	public void setAnimatorEnabled(bool isenabled)
	{
		animator.enabled = isenabled;
	}
	
	/// <summary>
	/// Drives every listed parameter back to off through Play, then clears all queues, timers and
	/// per-layer flags. Because those Play calls use speed 1, animator.speed ends at 1 whenever the
	/// list has entries. The per-layer loop is skipped until Start has allocated the arrays.
	/// </summary>
	public void resetData()
	{
		if(animator)
		{
			initAllParameters();
		}
		
		initGunChangeHandData();
		
		int idx=0;
		
		isPlay=false;
		
		
		playTime = 0;
		playLength = 0;
		playLengthCnt=0;
		isHurt=false;
		
		
		saveCloseStateArray.Clear();
		
		
    	if(saveNowStateArray!=null)
    	for(idx=0; idx<saveNowStateArray.Length; idx++)
		{
			
			nowAnimatorName[idx] = "";
			saveNowStateArray[idx].Clear();
			saveStateLength[idx] =  0;
			saveStateLengthCnt[idx] =  0;
			saveStatePlay[idx]=false;
			
			saveStatePlayTime[idx]=0;
			
			saveStateHurt[idx]=false;
			
			isInterrupt[idx] = false;
			
			getTransitionInfoState[idx] = 0;
			saveStatePlayThrowGrenade[idx]=false;
		}
		
		
		saveNeedCloseArray.Clear();
		
		completeNeedCloseArray.Clear();
		
		giddyState=0;
		giddyCnt=0;
		
		runState=0;
		runCnt=0;
		
		shotgunLoopCnt = -1;
		loopLength = 0;
		loopLengthCnt = 0;
		animator.SetFloat("Reload Speed", reloadSpeed);
		animator.SetFloat("Load Speed", loadSpeed);
	}
	
	/// <summary>
	/// Non-Animal rigs reset Giddy as a float and every other name as a false bool; Animal rigs do
	/// the same with Run. The float path only nudges the value and sets a ramp state, which
	/// resetData then zeroes.
	/// </summary>
	public void initAllParameters()
	{
		int j=0;
		
		for(j=0; j<myAnimationList.Length;j++)
		{
			if(animatorDataIdx!=AnimatorData.Animal)
			{
				if(myAnimationList[j].name == "Giddy")
					Play(myAnimationList[j].name, (0.0f), false);
				else
					Play(myAnimationList[j].name, (false), false);
			}
			else if(animatorDataIdx==AnimatorData.Hostage
				||animatorDataIdx==AnimatorData.Animal)
			{
				if(myAnimationList[j].name == "Run")
					Play(myAnimationList[j].name, (0.0f),false);
				else
					Play(myAnimationList[j].name, (false),false);
			}
				
		}
	}
	
	/// <summary>
	/// Only Snipe and M60 rigs track hand changes; the null check covers calls before Start.
	/// </summary>
	public void initGunChangeHandData()
	{
		if(animatorDataIdx==AnimatorData.Snipe||animatorDataIdx==AnimatorData.M60)
		{
			if(saveStateChangeHand!=null)
			{
				for(int j=0;j<saveStateChangeHand.Length;j++)
				{
					saveStateChangeHand[j]=0;
				}
				gunChangeHand = 0;
			}
		}
	}
	
	/// <summary>
	/// True when layer 1 has no one-shot running; false with fewer than two layers.
	/// </summary>
	public bool getCanFire()
	{
		bool re=false;
		if(saveStatePlay.Length>1)
			re=!saveStatePlay[1];
		
		return re;
	}
	
	/// <summary>
	/// Reads layer 1's early-clearing grenade flag.
	/// </summary>
	public bool getCanThrowGrenade()
	{
		bool re=false;
		if(saveStatePlayThrowGrenade.Length>1)
			re=!saveStatePlayThrowGrenade[1];
		
		return re;
	}
	
	/// <summary>
	/// Same test on layer 2; false with fewer than three layers.
	/// </summary>
	public bool getCanHurt()
	{
		bool re=false;
		if(saveStatePlay.Length>2)
			re=(!saveStatePlay[2]);
		
		return re;
	}
	
	/// <summary>
	/// Debug panel, shown only with onGUIDebug, laying out Play buttons in four columns; buttons
	/// are 80 by 30 when both screen sides are under 960 pixels, else 160 by 60.
	/// </summary>
	public void OnGUI()
	{
		if(!onGUIDebug) return;
		
		float clipTime;
		
		var height = 5.0f;
		var width = 5.0f;
		
		float bwidth;
		float bheight;
		
		bwidth = (Screen.width < 960 && Screen.height < 960) ? 80 : 160;
		bheight = (Screen.width < 960 && Screen.height < 960) ? 30 : 60;
	
		var add_height = bheight + 5.0f;
		
		width = 5.0f;
		height = 20.0f;
		
		
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Aim"))
		{
			// Toggle buttons flip the current bool; turning it off bypasses AddStateArray.
			Play("Aim", !animator.GetBool("Aim"));
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Run Left"))
		{
			Play("Run Left", true);
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Run Right"))
		{
			Play("Run Right", true);
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Reload"))
		{
			Play("Reload", true);
			
			
			
			// Recomputes weapon times from the Animator's current speed parameters, the same
			// mapping SetReloadSpeed and SetLoadSpeed use.
			clipTime = Mathf.Lerp(AnimatorData.getTimeReload(getAnimatorDataIdx()), AnimatorData.getTimeReloadMax(getAnimatorDataIdx()), animator.GetFloat("Reload Speed"));
			Debug.Log("Reload save_speed : "+clipTime
				+" , Reload Speed :"+animator.GetFloat("Reload Speed"));
			bodyScript.weaponSetReloadTime(clipTime);
				
			clipTime = Mathf.Lerp(AnimatorData.getTimeLoad(getAnimatorDataIdx()), AnimatorData.getTimeLoadMax(getAnimatorDataIdx()), animator.GetFloat("Load Speed"));
			Debug.Log("Load save_speed : "+clipTime
				+" ,  Load Speed :"+animator.GetFloat("Load Speed"));
			bodyScript.weaponSetLoadTime(clipTime);
				
				
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Giddy"))
		{
			Play("Giddy", 1.0f, false);
			
		
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Giddy Stop"))
		{
			Play("Giddy", 0.0f, false);
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Hide"))
		{
			Play("Hide", true);
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Hide Over"))
		{
			Play("Hide Over",true);
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Hide Right"))
		{
			Play("Hide Right",true);
		}
		
		width += bwidth;
		
		height = 20.0f;
		
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Change"))
		{
			Play("Change");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Load"))
		{
			Play("Load");
			
			
			clipTime = Mathf.Lerp(AnimatorData.getTimeLoad(getAnimatorDataIdx()), AnimatorData.getTimeLoadMax(getAnimatorDataIdx()), animator.GetFloat("Load Speed"));
			Debug.Log("Load save_speed : "+clipTime
				+" , Load Speed:"+animator.GetFloat("Load Speed"));
			bodyScript.weaponSetLoadTime(clipTime);
				
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Shot"))
		{
			Play("Shot");
			
			// Grenade and Mgl rigs fire with the main camera position and differ only in the final
			// flag; other rigs use the parameterless call.
			if(animatorDataIdx==AnimatorData.Grenade)
			{
				bodyScript.weaponFire(1, Camera.mainCamera.transform.position, false);
			}
			else if(animatorDataIdx==AnimatorData.Mgl)
			{
				bodyScript.weaponFire(1, Camera.mainCamera.transform.position, true);
			}
			else
				bodyScript.weaponFire();
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Kneel"))
		{
			Play("Kneel");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Hurt1"))
		{
			Play("Hurt1");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Hurt2"))
		{
			Play("Hurt2");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Die1"))
		{
			Play("Die1");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Die2"))
		{
			Play("Die2");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Hide Left"))
		{
			Play("Hide Left",true);
		}
		
		width += bwidth;
		
		height = 20.0f;
		
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Roll"))
		{
			Play("Roll");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Idle"))
		{
			Play("Idle");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Victory"))
		{
			Play("Victory");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Reload2"))
		{
			Play("Reload2");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Lanuch"))
		{
			Play("Lanuch");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Reload Shotgun"))
		{
			Play("Reload Shotgun");
		}
		height += add_height;
		
		width += bwidth;
		
		height = 20.0f;
		
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Run"))
		{
			Play("Run");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Lift"))
		{
			Play("Lift", !animator.GetBool("Lift"));
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Hostage Die"))
		{
			Play("Hostage Die");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Thank"))
		{
			Play("Thank", !animator.GetBool("Thank"));
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Walk"))
		{
			Play("Walk", !animator.GetBool("Walk"));
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Idle1"))
		{
			Play("Idle1", !animator.GetBool("Idle1"));
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Idle2"))
		{
			Play("Idle2", !animator.GetBool("Idle2"));
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Action"))
		{
			Play("Action");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Action2"))
		{
			Play("Action2");
		}
		height += add_height;
		if (GUI.Button(new Rect(width,height,bwidth,bheight), "Action3"))
		{
			Play("Action3");
		}
		height += add_height;
		
	
	}
}
