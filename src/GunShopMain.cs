/*
 * Runs the shop scene's ads, back navigation and saving. showAD creates an ad viewer chosen by
 * ConstInstance flags and shows or hides its banner. Back input and the button handler fade to the
 * level select scene, and OnDestroy stores equipment, player info and gun reminder data, then
 * writes the file.
 */
using System;
using Paladin.Util;
using UnityEngine;

[Serializable]
public class GunShopMain : MonoBehaviour
{
    private object adViewer;
    private object adViewer2;

    public virtual void Start()
    {
    }

    public virtual void showAD(bool isShow)
    {
        // Viewers are created only on the first call. The flags are checked in a fixed order, so
        // at most one branch runs.
        if (this.adViewer == null)
        {
            if (ConstInstance.useAdMob)
            {
                this.adViewer = new AdMobViewer((int) ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false);
            }
            else if (ConstInstance.useAdwo)
            {
                this.adViewer = new AdwoViewer((int) ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false);
            }
            else if (ConstInstance.useUmeng)
            {
                this.adViewer = new UmengViewer((int) ConstInstance.operatorChannel, (int) ConstInstance.buildLocal, false);
                // Umeng can be paired with a DianJin offer wall, which is kept separately in
                // adViewer2.
                if (ConstInstance.useDianJinOfferWall)
                {
                    this.adViewer2 = new DianJinViewer();
                }
            }
            else if (ConstInstance.useDianJinOfferBanner)
            {
                this.adViewer = new DianJinViewer();
            }
            else if (ConstInstance.useYijifenOfferWall)
            {
                // Offer-wall-only options set adViewer2 and leave adViewer null, so the setup
                // block below skips them.
                this.adViewer2 = new YijifenViewer();
            }
            else if (ConstInstance.useTNKOfferWall)
            {
                this.adViewer2 = new TNKViewer();
            }
        }
        if (this.adViewer != null)
        {
            // Checks the flags in the same order as creation, so each cast matches the type built
            // above.
            if (ConstInstance.useAdMob)
            {
                (this.adViewer as AdMobViewer).setupAds(isShow, 49, ConstInstance.showAdMobDebug);
            }
            else if (ConstInstance.useAdwo)
            {
                (this.adViewer as AdwoViewer).setupAds(isShow, 49, ConstInstance.showAdMobDebug);
            }
            else if (ConstInstance.useUmeng)
            {
                (this.adViewer as UmengViewer).setupAds(isShow, 49, ConstInstance.showAdMobDebug);
            }
            else if (ConstInstance.useDianJinOfferBanner)
            {
                (this.adViewer as DianJinViewer).setupAds(isShow, 49, ConstInstance.showAdMobDebug);
            }
        }
    }

    public virtual void Update()
    {
        // The back input returns to level select without the cancel sound.
        if (Utility.onBack_check())
        {
            this.openLevelSelect();
        }
    }

    /// <summary>
    /// The overload taking a GameObject plays the cancel sound before leaving.
    /// </summary>
    public virtual void openLevelSelect(GameObject gameObject)
    {
        ConstInstance.PlaySound(SoundType.Cancel);
        this.openLevelSelect();
    }

    public virtual void openLevelSelect()
    {
        ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect");
    }

    public virtual void OnDestroy()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("GunShopMain OnDestroy ()");
        }
        // The three storeData calls come before writeFile.
        ConstInstance.storeData(StoreDataType.Equipments, true);
        ConstInstance.storeData(StoreDataType.PlayerInfo, true);
        ConstInstance.storeData(StoreDataType.GunRemind, true);
        ConstInstance.writeFile();
    }
}
