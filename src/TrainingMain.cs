/*
 * Closes the training-range weapon picker and hands the choice back to the game. A double click on
 * an item or the back button hides the panel and re-enables the game UI camera. It then compares
 * the handler's primary and secondary indices with those stored in ConstInstance, records them,
 * and, when a game controller exists, unpauses it and switches the weapons that changed.
 */
using UnityEngine;

public class TrainingMain : MonoBehaviour {
	
	public GunShopItemHandler gunShopItemHandler;
	
	public UICamera gameUICamera;
	
	public void OnClickItem (GameObject gameObject)
	{
		
		ConstInstance.PlaySound(SoundType.Button);
		
		GunShopItem item =	gameObject.GetComponent( typeof(GunShopItem) )	as GunShopItem;
		
		// A single click only plays the sound; a double click closes the picker.
		if( gunShopItemHandler.isDoubleClick() ){
			
			if(Debug.isDebugBuild)	Debug.Log("TrainingMain OnClickItem - getItemType():"+gunShopItemHandler.getTabIndex()+" ,getEquitmentID():"+gunShopItemHandler.getItemIndex());
			
			OnButtonBack();
		}
	}
	
	public void OnButtonBack(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Cancel);
		
		if(Debug.isDebugBuild)	Debug.Log("TrainingMain OnButtonBack - getItemType():"+gunShopItemHandler.getTabIndex()+" ,getEquitmentID():"+gunShopItemHandler.getItemIndex());
		
		OnButtonBack();
	}
	
	// gunShopItemHandler should get back equiped weapon index and send to game controller, causing changing weapon
	public void OnButtonBack()
	{
		showPanel(false);
		
		ConstInstance.GunShopTryTabIndex 		= 	gunShopItemHandler.getTabIndex();

		int[] _indexs							=	gunShopItemHandler.getCurrentItemIndex();
		
		bool primaryChange						=	!(ConstInstance.GunShopTryItemIndex[0] == _indexs[0]);
		
		bool secondaryChange					=	!(ConstInstance.GunShopTryItemIndex[1] == _indexs[1]);
		
		if(Debug.isDebugBuild)	Debug.Log("TrainingMain OnButtonBack primaryChange:"+primaryChange+",secondaryChange:"+secondaryChange);
		
		// Tab to return to: both changed gives the handler's current tab, only primary gives 0,
		// only secondary gives 1, and neither keeps the current tab set above.
		if( primaryChange && secondaryChange ){
			// 同時都改變的時候
			ConstInstance.GunShopTryTabIndex	=	gunShopItemHandler.getTabIndex();
		}else if( primaryChange ){
			// 紀錄 ConstInstance.GunShopTryTabIndex
			ConstInstance.GunShopTryTabIndex	=	0;
		}else if( secondaryChange ){
			// 紀錄 ConstInstance.GunShopTryTabIndex
			ConstInstance.GunShopTryTabIndex	=	1;
		}
		
		// Stored only after the comparison, because the change flags need the old indices.
		for(int i=0; i<2; i++)	ConstInstance.GunShopTryItemIndex[i]	=	_indexs[i];
		
		// re-active player control script
		if(ConstInstance.gameControl )	ConstInstance.gameControl.setPause(false);

		// set new weapon to player controller script
		if(ConstInstance.gameControl )	ConstInstance.gameControl.setSelectWeapon(  primaryChange , secondaryChange );
	}
	
	public void showPanel(bool isShow)
	{
		this.gameObject.SetActive(isShow);
		
		// The game UI camera is disabled while the panel shows, so the game UI does not take
		// clicks meant for the panel.
		gameUICamera.enabled	=	!isShow;	
	}
}
