/*
 * Pause menu buttons for training levels: Option swaps the pause menu for the small in-game
 * options page, and Exit leaves through a faded scene load.
 */
using UnityEngine;

[System.Serializable]
public class TrainingGamePauseHandler : GamePauseHandler {
	public override void OnButtonOption(GameObject gameObject) {
		ConstInstance.PlaySound(SoundType.Button);
		if(Debug.isDebugBuild) Debug.Log("TrainingGamePauseHandler OnButtonOption()");
		showPauseMenu(false);
		optionHandler.setDisplayMode(OptionMode.SmallGamePage1);
		optionHandler.showPage(true);
	}
	
	public override void OnButtonExit(GameObject gameObject) {
		ConstInstance.PlaySound(SoundType.Cancel);
		if(Debug.isDebugBuild) Debug.Log("TrainingGamePauseHandler OnButtonExit()");
		
		// Ignored while a fade load is already running, so only one load starts.
		if(ConstInstance.isFadeLoadingLevel) return;
		
		
		gameControl.showPauseMenu(false);

		isQuit = true;
		
		// Goes to level select unless training was opened from the store, in which case it goes to
		// the gun shop.
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(!ConstInstance.openTrainingfromStore?"GameLevelSelect":"GunShop");
	}
}
