/*
 * Runs the in-game pause panel. It toggles pausePanel and gamePanel, passes the pause, resume and
 * exit buttons on to GameControlBase.showPauseMenu and setGameOver, and hands over to the options
 * page. Once exit is pressed, isQuit stays true; after that, showPauseMenu and the pause button do
 * nothing.
 */
using UnityEngine;

public class GamePauseHandler : MonoBehaviour {

	public OptionHandler optionHandler;
	public GameObject pausePanel;
	public GameObject gamePanel;
	public GameControlBase gameControl;
	
	protected bool isPause = false;
	protected bool isQuit = false;

	public virtual void showPauseMenu(bool isShow)
	{
		// Single-argument form shows or hides the pause panel and the game UI together; the options
		// page uses it to hide both.
		showPauseMenu(isShow, isShow);
	}
	
	public virtual void showPauseMenu(bool isShow, bool showGameUI)
	{
		if(!isQuit)
		{
			// Records the shown state. It is not updated once isQuit is set.
			isPause = isShow;
			pausePanel.SetActive(isShow);
			gamePanel.SetActive(showGameUI);
		}
	}
	
	public virtual void OnButtonPause(GameObject gameObject)
	{
		if(!isQuit)
		{
			ConstInstance.PlaySound(SoundType.Button);
			if(Debug.isDebugBuild)
				Debug.Log("GamePauseHandler OnButtonPause()");
			
			gameControl.showPauseMenu(true);
		}
	}
	
	public virtual void OnButtonResume(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)
			Debug.Log("GamePauseHandler OnButtonResume()");
		
		OnButtonResume();
	}
	
	public virtual void OnButtonResume()
	{
		gameControl.showPauseMenu(false);
	}
	
	public virtual void OnButtonOption(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild)
			Debug.Log("GamePauseHandler OnButtonOption()");
		// Hides both the pause panel and the game UI before the options page opens.
		showPauseMenu(false);
		optionHandler.setDisplayMode(OptionMode.GamePage);
		optionHandler.showPage(true);
	}
	
	public virtual void OnButtonExit(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Cancel);
		if(Debug.isDebugBuild)
			Debug.Log("GamePauseHandler OnButtonExit()");
		
		// The game is ended first and the menu hidden next. isQuit is set last because
		// gameControl.showPauseMenu(false) calls back into this handler, and that call is skipped
		// once isQuit is true.
		gameControl.setGameOver(false, false);//with false slow motion
		
		gameControl.showPauseMenu(false);
		isQuit = true;
	}

}
