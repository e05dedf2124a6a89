using System;
using UnityEngine;
using Paladin.Util;

[Serializable]
public class GameStoreHandler : MonoBehaviour
{
    /// <summary>
    /// Three display slots that showGameStore fills in order, one per paid equipped item; slots
    /// left over are hidden.
    /// </summary>
    public GunShopSubInfo[] GameStoreScripts = new GunShopSubInfo[3];

    public UIButton nextButton;
    public UILabel board_Cash;
    public UIPanel storePanel;
    
    public GameControl gameControl;
    public GameResultHandler gameResultHandler;

    private PlayerInfo playerInfo;
    private int currentCash = -1;
    /// <summary>
    /// Set when play or back is clicked so that Update stops polling the back key; showing the
    /// store clears it again.
    /// </summary>
    private bool isPause = false;

    public virtual void Awake()
    {
        this.playerInfo = ConstInstance.getPlayerInfo();
    }

    public virtual void Start() 
    {
        updateCash();
    }

    public virtual void showGameStore(bool isShow)
    {
        storePanel.gameObject.SetActive(isShow);
        // Next free display slot, so equipment with no item equipped or with zero cost leaves no
        // gap between the slots shown.
        var index = 0;
        if (isShow)
        {
        	// init Gun
            for (var i=0;i<3;i++)
            {
                // Equipment slots holding -1 have nothing equipped and are skipped, for example
                // slot 0 free and slots 1 and 2 paid fill GameStoreScripts[0] and [1] and hide
                // [2].
                if (playerInfo.EquipmentIndex[i]!=-1)
                {
                    // int.Parse throws if the cost text in the level data is not a number.
                    var cost = int.Parse(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_COST]);
                    if (cost!=0)
                    {
                        this.GameStoreScripts[index].setLayout(i, playerInfo.EquipmentIndex[i]);
                        index ++;
                    }
                    
                }

                
            }
            for (;index<this.GameStoreScripts.Length;index++)
            {
                this.GameStoreScripts[index].gameObject.SetActive(false);
            }
        }
        if (isShow==true)
            this.isPause = false;
    }

    public virtual void handleBack()
    {
        // Saving comes first so the purchases made in the store are written before the result
        // screen takes over.
        this.storeData();
        gameResultHandler.showGameResult (true); 
        showGameStore(false);  
    }

    public virtual void Update()
    {
        if (isPause)
            return;
        if (Utility.onBack_check())
            this.handleBack();
    }

    public virtual void updateCash()
    {
        // The label is rewritten only when the cash has changed. currentCash starts at -1, so
        // Start always writes it.
        if (this.currentCash!=ConstInstance.getPlayerCash())
        {
            this.currentCash = ConstInstance.getPlayerCash();
            board_Cash.text = string.Empty+this.currentCash; 
            board_Cash.color = (this.currentCash==0)? Color.red:Color.white;
    	}
    }

    public virtual void storeData()
    {
        ConstInstance.storeData(StoreDataType.Equipments, true);
        ConstInstance.storeData(StoreDataType.PlayerInfo, true);
        ConstInstance.writeFile();
    }

    public virtual void OnClickPlay(GameObject gameObject)
    {
        ConstInstance.PlaySound(SoundType.Button);
        if (Debug.isDebugBuild)
            Debug.Log("GameResultHandler OnClickPlay");
        // Blocks Update from handling a back press while the scene is being loaded.
        this.isPause = true;
        gameResultHandler.showAD(false);
        this.gameControl.reset();
		this.storeData();

        // The level index is advanced before the level name is looked up, so the name below is for
        // the next level.
        if (gameResultHandler.isShowNextLevel)
            ConstInstance.setLevelIndex(ConstInstance.getNextLevel());

        if (Debug.isDebugBuild)
            Debug.Log("GameResultHandler mainIndex="+ConstInstance.mainLevelSelectIndex+",subIndex="+ConstInstance.subLevelSelectIndex);

        // A different scene is loaded through the fade, while the current scene is reloaded
        // directly.
        if (LevelResourceLoader.getLevelName()!=Application.loadedLevelName)
            ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
        else
            Application.LoadLevel(Application.loadedLevelName);
    }

    public virtual void OnClikBack(GameObject gameObject) 
    {
        ConstInstance.PlaySound(SoundType.Cancel);
        this.isPause = true;
        this.handleBack();
    }

    public virtual void OnClickBuyAmmo(GameObject gameObject) 
    {
        ConstInstance.PlaySound(SoundType.Button);
        if (Debug.isDebugBuild)
            Debug.Log("GameShopSubInfo OnClickBuyAmmo");
        // The buy button sits under the slot object, so the slot's GunShopSubInfo is taken from
        // its parent.
        var subInfo = gameObject.transform.parent.gameObject.GetComponent (typeof(GunShopSubInfo)) as GunShopSubInfo;
        // The check is >=, so cash of 50 buys ammo costing 50, leaving 0, which updateCash then
        // shows in red.
        if (ConstInstance.getPlayerCash() >= subInfo.getAmmoCost()) {
            subInfo.doBuyAmmo();
            ConstInstance.setPlayerCash(-subInfo.getAmmoCost());
            this.updateCash();
        }
    }
    
}
