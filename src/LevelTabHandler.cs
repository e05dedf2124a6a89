using UnityEngine;

[System.Serializable]
public class LevelTabHandler : MonoBehaviour {
	public UIDraggableCamera viewCamera;
	//our objects to create
    public GameObject LevelTabPrefab;
    public GameObject LevelTabRoot;
    public UIButton arrowLeft;
    public UIButton arrowRight;
    public UIButton playButton;
    public GameObject levelLockTip;
    public UISprite levelLockText;
    //tab focus setting
    public int OnFocusDepth=4;
    public int OffFocusDepth=1;
    public float OnFocusShift=4f;
    
    public SubLevelHandler subLevelHandler;
    public GameLevelSelectMain gameLevelSelectMain;
    
    //tab initial
    public float item_width=167f;
    private int item_column;
    
    private string TabNormalSpriteName = "level_";
    private string TabFocusSpritePrefix = "f";
    
    private GameObject[] Tabs;
	private UISprite[] TabSprite;
	private UISprite[] TabLocked;
    
    private float yPos;//all tab use this position
    
    //save tab and subTab index
    private int tabIndex=1;
    private int itemIndex;
    
    /// <summary>
    /// The unlock hint for each main level index. Every locked tab index needs an entry here, so
    /// only the first 9 tabs can show a hint.
    /// </summary>
    private string[] MainLevelLockSprite = {"unlock_010","unlock_010","unlock_010","unlock_025","unlock_050","unlock_080","unlock_120","unlock_150","unlock_180"};
    
    public virtual void Start () {
    	
		//save and initial from Start
		tabIndex = ConstInstance.mainLevelSelectIndex;
		// For example, a width of 800 gives 800/167 = 4.79, so 4 columns. The right arrow shows
		// only when there are more tabs than that.
		item_column = Mathf.FloorToInt(Screen.width/item_width);
		//Enable Arrow Right
    	arrowRight.gameObject.SetActive(ConstInstance.MainLevelData[0].Length>item_column);
    	arrowLeft.gameObject.SetActive(false);
    	//setup Level Master Tab
    	Tabs = new GameObject[ConstInstance.MainLevelData[0].Length];
    	TabSprite = new UISprite[Tabs.Length];
    	TabLocked = new UISprite[Tabs.Length];
    	GameObject tabGameObject = null;
    	LevelTab levelTab = null;
    	for(int i=0;i < Tabs.Length;i++){
	     	//create Tab
	     	tabGameObject = Instantiate(LevelTabPrefab) as GameObject;
	     	tabGameObject.name = "Level_"+(i+1);
	     	tabGameObject.transform.parent = LevelTabRoot.transform;
	     	tabGameObject.transform.localPosition = Vector3.zero;
	     	tabGameObject.transform.localScale = Vector3.one;
			//Update Tab Position by index
         	tabGameObject.transform.localPosition = new Vector3((i*item_width),tabGameObject.transform.localPosition.y,tabGameObject.transform.localPosition.z);
         	//initialTab
         	levelTab = tabGameObject.GetComponent(typeof(LevelTab)) as LevelTab;
         	levelTab.setViewCamera(viewCamera);//for change the Tab Sprite come with Drag
         	//OnClick==> Call tab Sprite change (could call back)
         	levelTab.setButtonMessageTarget(this.gameObject);
         	// A second UIButtonMessage, so a click reaches both this handler and subLevelHandler's
         	// OnClickTab.
         	levelTab.addButtonMessageTarget(subLevelHandler.gameObject, "OnClickTab");
         	//Allow dragging, so set up for the index to change sprite
         	levelTab.setDragTarget(viewCamera,arrowLeft,arrowRight);
         	//check level status,set lock 
         	levelTab.setTabLocked(ConstInstance.MainLevelData[0][i]==0 || !ConstInstance.VersionLevelCheck(i));
         	levelTab.setTabIndex(i);//Sprite Name on the right is tab Name
         	
         	//save into our new delicious array
         	Tabs[i] = tabGameObject;
         	TabSprite[i] = levelTab.getSprite();
         	TabLocked[i] = levelTab.getLocked();
         	//initial Tab Focus Setting 
         	setTabSprite(i,false);
    	}
    	
    	//initial yPos
    	yPos = Tabs[0].transform.localPosition.y;
    	//load ConstInstance last status
    	OnClickTab(Tabs[tabIndex]);
    }
    
    //save data when quit this scene
    public virtual void OnDestroy () {
        // Keeps the selection for the next time the scene opens.
        ConstInstance.mainLevelSelectIndex=tabIndex;
    }

    public virtual int getTabIndex() {
        return tabIndex;
    }

    public virtual int getItemIndex() {
        return itemIndex;
    }
    
    public virtual string getLevelSpriteName(int index,bool focus) {
        // For example, index 3 with focus gives "level_03f", and index 12 without focus gives
        // "level_12".
        return TabNormalSpriteName + string.Format("{0:00}",index) + ((focus) ? TabFocusSpritePrefix : "");
    }
    
    
    public virtual void OnClickTab (GameObject gameObject) {
        if(Debug.isDebugBuild)
    		Debug.Log("LevelTabHandler OnClickTab");
    	
        LevelTab levelTab=null;//new Tab select
        for (int i=0; i<Tabs.Length; i++)
        {
            // Tabs are matched by reference. An object that is not a tab leaves every tab
            // unfocused and tabIndex unchanged.
            if (gameObject == Tabs[i])
            {
                getFocus(i);
                setTabSprite(i,true);
                tabIndex = i;
                //check tab Status
                levelTab = gameObject.GetComponent(typeof(LevelTab)) as LevelTab;
                levelLockTip.SetActive(levelTab.getTabLocked());
                if(levelTab.getTabLocked())
                	levelLockText.spriteName = MainLevelLockSprite[i];
                playButton.isEnabled=!levelTab.getTabLocked();
            }
            else 
            {
                lostFocus(i);
                setTabSprite(i,false);
            }
        }
        
        
    }
    
    public virtual void OnClickPlay (GameObject gameObject) {
    	if(Debug.isDebugBuild)
    		Debug.Log("LevelTabHandler OnClickPlay");
    	
		if(canPlay()){
    		//for sound
    		ConstInstance.PlaySound(SoundType.Button);
    		AudioAmountManager.StopMusic();
    		LoadLevel();
    	}else
    		ConstInstance.PlaySound(SoundIdx.Error);
    }
    
    public virtual bool canPlay(){
    	// Play needs all three: the version allows the level, the main level is 1, and field 0 of
    	// the chosen sub level is 1.
    	bool result=ConstInstance.VersionLevelCheck(tabIndex);
    	if(result)
    		result=ConstInstance.MainLevelData[0][tabIndex]==1;
    	if(result)
    		result=ConstInstance.CampaignLevelData[tabIndex][subLevelHandler.getSubLevelIndex()][0]==1;
    	return result;
    }

    public virtual void LoadLevel() {

    	gameLevelSelectMain.showAD(false);
        // Saved before loading, so the chosen level is kept for the next scene.
        ConstInstance.mainLevelSelectIndex = tabIndex;
        ConstInstance.subLevelSelectIndex = subLevelHandler.getSubLevelIndex();
        //Tutorial
        if(tabIndex==0)
        {
        	// On tab 0, the gun shop trial selection is reset to the player's item in equipment
        	// slots 0 and 1.
        	ConstInstance.GunShopTryTabIndex=0;
        	ConstInstance.GunShopTryItemIndex[0]=ConstInstance.playerInfo.EquipmentIndex[0];
        	ConstInstance.GunShopTryItemIndex[1]=ConstInstance.playerInfo.EquipmentIndex[1];
        	ConstInstance.openTrainingfromStore=false;
        }
        
        if(Debug.isDebugBuild)
        	Debug.Log("LevelTabHandler LoadLevel() main = " + ConstInstance.mainLevelSelectIndex+",sub = "+ ConstInstance.subLevelSelectIndex);
        	
        ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
    }


    public virtual void getFocus(int index) {
        setTabDepth(index, OnFocusDepth, OnFocusShift);
    }

    public virtual void lostFocus(int index) {
        setTabDepth(index, OffFocusDepth, 0);
    }
    
    public virtual void setTabDepth(int index, int depth, float shift) {
        //Update Tab Position by shift
        float yFocus = yPos + shift;
        // The focused tab is raised by OnFocusShift (4 by default). The others go back to yPos.
        Tabs[index].transform.localPosition = new Vector3(Tabs[index].transform.localPosition.x,yFocus,Tabs[index].transform.localPosition.z);
        TabSprite[index].depth = depth;
        //update lock sprite depth
        TabLocked[index].depth = depth+1;
    }
    
    public virtual void setTabSprite (int index, bool onFocus) {//setup for tab Sprite
    	//tab
		TabSprite[index].spriteName=getLevelSpriteName(index,onFocus);
		TabLocked[index].spriteName = (onFocus==false)?"level_locked":"level_locked_f";
    }
    
    public virtual void OnSpringFinished (SpringPosition spring) {
    	if(Debug.isDebugBuild)
    		Debug.Log("LevelTabHandler OnSpringFinished() spring.target = " + spring.target);
    }
}
