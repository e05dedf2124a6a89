/*
 * Keeps a list of registered objects whose textures or audio clips can be released and later
 * brought back. unloadResource deactivates each registered GameObject and unloads its GUI texture
 * or audio clip, and reloadResource reactivates the objects. OnApplicationPause runs the first on
 * pause and the second on resume, and OnGUI offers buttons for both.
 */
using UnityEngine;
using UnityScript.Lang;

public class ResourceManager : MonoBehaviour
{
	private Array assetToUnload;
	
	public void  Awake ()
	{
		// Awake creates the list, so setAssetToUnload must not be called before it.
		if(assetToUnload == null)
			assetToUnload = new Array();
	}
	
	public virtual void  setAssetToUnload (object asset)
	{
		assetToUnload.Add(asset);
	}

	public virtual void  setAssetToUnload (Array assets)
	{
		foreach(object asset in assets)
		{
			assetToUnload.Add(asset);
		}
	} 
	
	public void  OnGUI ()
	{
		if(GUILayout.Button("Release Resource", GUILayout.Width(200), GUILayout.Height(64)))
		    unloadResource(true);
	
		if(GUILayout.Button("reload Resource", GUILayout.Width(200), GUILayout.Height(64)))
		    reloadResource();
	}
	
	//  release memory
	public virtual void  unloadResource (bool unloadUsedResource)
	{
		if(Debug.isDebugBuild)
		    Debug.LogWarning("ResourceManager unloadResource() : assetToUnload.length=" + assetToUnload.length);
		
		Resources.UnloadUnusedAssets();
	
		if(unloadUsedResource && assetToUnload != null)
		{
			for(int i=0; i<assetToUnload.length; i++)
			{
				// Entries that are not GameObjects are skipped.
				if(assetToUnload[i] as GameObject)
				{
					(assetToUnload[i] as GameObject).SetActive(false);
					
					// Only one asset is unloaded per object: the GUI texture if there is one,
					// otherwise the audio clip.
					if((assetToUnload[i] as GameObject).guiTexture)
					{
						if(Debug.isDebugBuild)
						    Debug.LogWarning("assetToUnload["+i+"]="+(assetToUnload[i] as GameObject).guiTexture.texture);
						Resources.UnloadAsset((assetToUnload[i] as GameObject).guiTexture.texture);
					}
					else if((assetToUnload[i] as GameObject).audio)
					{
						if(Debug.isDebugBuild)
						    Debug.LogWarning("assetToUnload["+i+"]="+(assetToUnload[i] as GameObject).audio.clip);
						Resources.UnloadAsset((assetToUnload[i] as GameObject).audio.clip);
					}
				}
			}
		}
	    System.GC.Collect();
	}

	//  reload memory
	public virtual void  reloadResource ()
	{
		if(Debug.isDebugBuild)
		    Debug.LogWarning("ResourceManager reloadResource() : assetToUnload.length=" + assetToUnload.length);
		System.GC.Collect();
		if(assetToUnload != null)
		{
			for(int i=0; i<assetToUnload.length; i++)
			{
				if(assetToUnload[i] as GameObject)
				{
					if(Debug.isDebugBuild)
					    Debug.LogWarning("assetToUnload["+i+"]="+assetToUnload[i]);
					(assetToUnload[i] as GameObject).SetActive(true);
				}
			}
		}
	}
	
	public void OnApplicationPause(bool pause)
	{
		// Pausing releases the registered assets, and resuming reactivates the objects.
		if (pause)
			unloadResource(true);
		else
			reloadResource();
	}
}
