/*
 * Fades a loading panel in, then loads a scene. FadeAndLoadLevel starts a coroutine that shows
 * loadObject, lets Update ramp loadPanel.alpha from 0 to 1 over the fade length, waits that long
 * and loads the scene. OnLevelWasLoaded then hides the overlay. The shared flag
 * ConstInstance.isFadeLoadingLevel blocks a second load until the scene has loaded.
 */
using UnityEngine;
using System.Collections;

public class LevelLoadFade : MonoBehaviour 
{
	public GameObject loadObject;
	public UIPanel loadPanel;
	public float mfadeLength = 0.2f;

	private bool isFadeIn;
	private bool isFadeOut;
	private float fadeTime;
	private float fadeLength;
	
	public void  Update ()
	{
		if(isFadeIn)
		{
			fadeTime += Time.deltaTime;
			if(fadeTime >= fadeLength)
			{
				loadPanel.alpha = 1f;
				isFadeIn = false;
			}
			else
			    loadPanel.alpha = Mathf.InverseLerp(0, 1, fadeTime/fadeLength);
		}
		if(isFadeOut)
		{
			fadeTime += Time.deltaTime;
			if(fadeTime >= fadeLength)
			{
				loadPanel.alpha = 0f;
				isFadeOut = false;
			}
			else
			    loadPanel.alpha = Mathf.InverseLerp(1, 0, fadeTime/fadeLength);
		}
	}
	
	
	public void  OnLevelWasLoaded (int level)
	{
		if(Debug.isDebugBuild)
			Debug.LogWarning("FadeAndLoadLevel DoFadeOut");
		loadObject.SetActive(false);
		// Clearing the flag here lets the next FadeAndLoadLevel call proceed.
		ConstInstance.isFadeLoadingLevel = false;
		if(Debug.isDebugBuild)
			Debug.LogWarning("FadeAndLoadLevel SetActive done");
	}

	public virtual void  FadeAndLoadLevel (string level)
	{
		StartCoroutine(FadeAndLoadLevel(level, mfadeLength));
	}

	public virtual IEnumerator FadeAndLoadLevel (string level, float _fadeLength)
	{
		if(Debug.isDebugBuild)
			Debug.LogWarning("FadeAndLoadLevel Start");
		
		if(ConstInstance.isFadeLoadingLevel)
		{
			if(Debug.isDebugBuild)
				Debug.LogWarning("Another FadeAndLoadLevel processed!!! ");
			yield break;
		}
		
		fadeLength = _fadeLength;
		
		ConstInstance.isFadeLoadingLevel = true;

		if(Debug.isDebugBuild)
			Debug.LogWarning("FadeAndLoadLevel DoFadeIn");
		loadObject.SetActive(true);
		isFadeIn = true;
		fadeTime = 0;
		loadPanel.alpha = 0;
		yield return new WaitForSeconds(fadeLength);
		
		// Saves the current scene name before switching scenes.
		ConstInstance.beforeSceneName = Application.loadedLevelName;
		Application.LoadLevel(GetSceneVersion(level));
	}
	
	public static string  GetSceneVersion (string stage_name)
	{
		var retStageName = stage_name;
		
		switch (retStageName)
		{
			case "MainMenu":
				break;
			
			default:
				if(Debug.isDebugBuild)
				    Debug.Log("**retStageName:"+retStageName);
				break;
		}
		
		// Every name is returned unchanged; the switch only logs names other than MainMenu in
		// debug builds.
		return retStageName;
	}
}
