/*
 * Fills the logo screen's version and notice labels and blinks a continue prompt. A back input,
 * any touch or, in the editor, a left mouse press fades to the MainMenu scene.
 */
using UnityEngine;
using Paladin.Util;

[System.Serializable]
public class MainLogoHandler : MonoBehaviour
{
	public UILabel versionText;
	public UILabel policyText;
	public Color hightlightColor;
	public UITexture continueSprite;
	public float continueFlashTime = 1;
	private float continuePassTime;
	private string policyStr="感謝您下載本遊戲試玩\n\n"+
							"本遊戲為火線突擊二代Alpha測試版，提供台灣玩家搶先體驗\n"+
							"主要目的為蒐集玩家意見，作為開發改良遊戲的參考依據\n\n"+
							"測試版僅開放部分關卡、武器、角色，紀錄資料將來無法在正式版使用，敬請見諒\n\n"+
							"歡迎您以E-mail或到範例工作室FB粉絲頁，留下您寶貴的建議，謝謝";
	// Use this for initialization
	public virtual void Start ()
	{
		// Builds the label from ConstInstance.bundleVersion; for example, 1.0 gives Alpha版[v1.0].
		versionText.text = "Alpha版[v"+ConstInstance.bundleVersion+"]";
		policyText.text = policyStr;
		policyText.pivot = UIWidget.Pivot.Left;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(Utility.onBack_check()){
			doContinue();
		}else{
		if(Input.touchCount > 0)
					doContinue();
		
		// Editors rarely report touches, so on these two platforms a left mouse press also
		// continues.
		if(Application.platform == RuntimePlatform.WindowsEditor 
			|| Application.platform == RuntimePlatform.OSXEditor)
		if(Input.GetKeyDown(KeyCode.Mouse0))
					doContinue();
		
		// With continueFlashTime 1, the prompt flips visibility every second, so it is shown 1 s
		// and hidden 1 s. The timer also runs on frames that saw a touch.
		continuePassTime+= Time.deltaTime;
			if(continuePassTime >=continueFlashTime)
			{
				continueSprite.gameObject.SetActive(!continueSprite.gameObject.activeInHierarchy);
				continuePassTime =0;
			}
		}

	}
	
	public virtual void doContinue()
	{
		{
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("MainMenu");		
		}
	}
}
