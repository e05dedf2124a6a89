/*
 * Returns from the help panel to the main menu, either when the back input is polled in Update or
 * when the back button is pressed. It also opens the mail link held in MainMenuHandler's shared
 * link table.
 */
using UnityEngine;
using Paladin.Util;

[System.Serializable]
public class HelpHandler : MonoBehaviour
{
	public UIPanel helpPanel;
	public TabHandler tabHandler;
	public MainMenuHandler mainMenuHandler;
	public Color fadeColor = Color.white;

	// Update is called once per frame
	public virtual void Update(){
		if(Utility.onBack_check()){
		OnButtonBack();
		}
	}

	public virtual void  showPage (bool isShow)
	{
		helpPanel.gameObject.SetActive(isShow);	
	}

	/// <summary>
	/// The button callback plays the cancel sound and then calls the plain overload. Update calls
	/// that overload directly, so the back input plays no sound.
	/// </summary>
	public virtual void  OnButtonBack (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Cancel);
		if(Debug.isDebugBuild)Debug.Log("HelpHandler OnButtonBack()");
		OnButtonBack();
	}
	
	public virtual void  OnButtonBack ()
	{
		showPage(false);
		mainMenuHandler.showPage(true);
	}
	
	public virtual void  OnButtonMail (GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)Debug.Log("HelpHandler OnButtonMail()");
		Application.OpenURL(MainMenuHandler.webURL[2]);
		FlurryUtil.FlurryWebLink(MainMenuHandler.webURL[2]);
	}
}
