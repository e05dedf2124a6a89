/*
 * On Start, starts the analytics session and logs build info, guarded by a shared flag so this
 * happens only once. Then, on every Start, it additively loads the versioned MainMenuButton scene,
 * so that scene is loaded alongside the current one.
 */
using UnityEngine;

[System.Serializable]
public class LoadMainButtonScene : MonoBehaviour
{
	public MusicObject musicScript;
	public float timeToPlayMusic =0.5f;
	// Use this for initialization
	public virtual void Awake ()
	{
	}
	
	public virtual void Start ()
	{
		// 2*60*1000 = 120000 ms, which is two minutes, passed below as the session continuation
		// time.
		float SessionContinueMillis = 2*60*1000;

		// Once the flag is set, later runs of this Start skip the session start and the build-info
		// event.
		if(!ConstInstance.isFlurryInit)
		{
			ConstInstance.isFlurryInit = true;

			var buildInfoParams = new System.Collections.Generic.Dictionary<string,string>();
			buildInfoParams.Add("Device", SystemInfo.deviceModel+"_"+SystemInfo.operatingSystem);
			FlurryAndroid.setContinueSessionMillis((long)SessionContinueMillis);
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false, false);

			buildInfoParams.Add("Channel", ConstInstance.operatorChannel + "_" + ConstInstance.buildLocal);
			FlurryAndroid.logEvent("BuildInfo", buildInfoParams);
			FlurryAndroid.onPageView();
		}

		Application.LoadLevelAdditive(LevelLoadFade.GetSceneVersion("MainMenuButton"));

	}

	// Update is called once per frame
	public virtual void Update ()
	{
	
	}
}
