/*
 * Writes subLevelIndex into the shared ConstInstance.subLevelSelectIndex, logs it in debug builds,
 * then fades to the scene LevelResourceLoader.getLevelName() returns.
 */
using UnityEngine;

[System.Serializable]
public class GameLevelSelect : MonoBehaviour {
	public int subLevelIndex;

    public virtual void LoadLevel() {
    	ConstInstance.subLevelSelectIndex = subLevelIndex;
    	if(Debug.isDebugBuild)
    		Debug.Log(" GameLevelSelect LoadLevel() ConstInstance.subLevelSelectIndex = "+ConstInstance.subLevelSelectIndex);

        ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
    }
}
