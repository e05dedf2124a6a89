/*
 * Drives the level-select screen: Start shows the total star count and a banner ad, and the back
 * input or a button hides the ad and fades to the main menu or the gun shop. The ad viewer is
 * built on the first showAD call that finds an enabled network flag, and is then reused for every
 * later show or hide.
 */
using UnityEngine;
using Paladin.Util;

[System.Serializable]
public class GameLevelSelectMain : MonoBehaviour {
	public UILabel totalStar;
	
	/// <summary>
	/// Held as System.Object because its concrete type depends on which ad network flag is set;
	/// showAD casts it back by checking the flags in the same order.
	/// </summary>
	private System.Object adViewer;
	public virtual void Start () {
		totalStar.text=""+ConstInstance.getAllStageStar();
        showAD(true);
	}
    public virtual void showAD (bool isShow) {
    	if( adViewer== null ) {
      	   // Flags are tried in a fixed priority (AdMob, Adwo, Umeng, DianJin); if none is set,
      	   // adViewer stays null, nothing is shown, and the next call tries again.
      	   if(ConstInstance.useAdMob)
      	       	adViewer = new AdMobViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
      	    else if(ConstInstance.useAdwo)
      	       	adViewer = new AdwoViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
      	    else if(ConstInstance.useUmeng)
      	       	adViewer = new UmengViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
      	    else if(ConstInstance.useDianJinOfferBanner)
      	    	adViewer = new DianJinViewer();
        }
        
        //position 81=下
        if(adViewer!=null)
        {
        	// isShow is passed through unchanged; the methods that leave this scene call with
        	// false before loading.
        	if(ConstInstance.useAdMob)
      	       	(adViewer as AdMobViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
      	    else if(ConstInstance.useAdwo)
      	       	(adViewer as AdwoViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
      	    else if(ConstInstance.useUmeng)
      	       	(adViewer as UmengViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);
			else if(ConstInstance.useDianJinOfferBanner)
				(adViewer as DianJinViewer).setupAds(isShow,81,ConstInstance.showAdMobDebug);	
        }
    }
	public virtual void Update () {
	  // Polled every frame, so the back input takes the same path as the main menu button, minus
	  // its sound.
	  if(Utility.onBack_check())
	  {
	    openMainMenu();
	  }
	}
	
	/// <summary>
	/// These button-message overloads take the sender GameObject, play a sound, then run the
	/// parameterless version.
	/// </summary>
	public virtual void openStore(GameObject gameObject){
	    ConstInstance.PlaySound(SoundType.Button);
	    openStore();
	}
	public virtual void openStore () {
		showAD(false);
		// Reset before the load so the GunShop scene sees false for this entry path.
		ConstInstance.openStorefromGame = false;
	    ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GunShop");
	}
 
	public virtual void openMainMenu(GameObject gameObject){
	    ConstInstance.PlaySound(SoundType.Cancel);
	    openMainMenu();
	}
	
	public virtual void openMainMenu () {
		showAD(false);
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("MainMenu");
	}
}
