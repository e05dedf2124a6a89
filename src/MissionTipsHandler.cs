/*
 * Runs the mission briefing panel shown before play. When the panel is shown, its labels are
 * filled with the stage number, map and mode name, the success and failure conditions and a random
 * tip, all taken from LevelData text tables by ConstInstance.buildLocal. While the game status is
 * the mission-tips status, Update waits for the back key, a touch or an editor mouse click and
 * blinks the continue sprite. Dismissal goes through doContinue, which sets isPause and hides the
 * panel. Once isPause is set, Update does nothing further.
 */
using System;

using UnityEngine;



using Paladin;

[Serializable]public class MissionTipsHandler : MonoBehaviour {
    
    //--tips
    public UILabel StageText;
    public UILabel gameModeText;
    public UILabel successFailText;
    
    public UILabel tipsText;
    
    public Color hightlightColor;
    
    //--continue
    public UISprite continueSprite;
    public float continueFlashTime=1;
    float continuePassTime = 0;
    
    public UIPanel uiPanel;
    public GameControl gameControl;
    public HexConverter hexConverter;
    bool isPause=false;
    [HideInInspector]public bool isShow=false;
	
    public virtual void Start () {		
    }
    public virtual void showMissionTips(bool _isShow){
        isShow = _isShow;
        uiPanel.gameObject.SetActive(isShow);
        if(isShow) setMissionTips();
    }
    /// <summary>
    /// Highlighted parts are wrapped as "[hex]...[-]". The stage label shows the main index as is
    /// and the sub index plus one, so main 2, sub 0 reads "2-1".
    /// </summary>
    public virtual void setMissionTips(){
        //-----StageText
        string highlight = hexConverter.RGBToHex(hightlightColor);
        
        //--prefix
        StageText.text = "["+highlight+"]"+LevelData.Mission_Prefix_Text[(int)ConstInstance.buildLocal][0] + " " +ConstInstance.mainLevelSelectIndex+ "-" + (ConstInstance.subLevelSelectIndex+1) + "[-]";
        // The map name comes from LevelResourceLoader.getLevelMapName; the mode name is row 0 of
        // GameMode_Mission_Text, indexed by ConstInstance.gameMode.
        gameModeText.text = "["+highlight+"]"+LevelResourceLoader.getLevelMapName() + "-" + LevelData.GameMode_Mission_Text[(int)ConstInstance.buildLocal][0][(int)ConstInstance.gameMode] + "[-]";
        
        successFailText.pivot = UIWidget.Pivot.Center;
        // Two lines joined by "\n": the highlighted prefix at index 1 with the success text, then
        // the prefix at index 2 with the failure text.
        successFailText.text = "["+highlight+"]"+LevelData.Mission_Prefix_Text[(int)ConstInstance.buildLocal][1] + "[-]"+getMissionSuccessText()
                                +"\n"+"["+highlight+"]"+LevelData.Mission_Prefix_Text[(int)ConstInstance.buildLocal][2] + "[-]"+getMissionFailText();
        successFailText.pivot = UIWidget.Pivot.Left;
        
        tipsText.pivot = UIWidget.Pivot.Center;
        tipsText.text =  getLoadingTip();
        tipsText.pivot = UIWidget.Pivot.Left;
    }
    public virtual void Update () {
        // Set by doContinue, so input handling and blinking stop after the first dismissal.
        if(isPause) return;
        
        
        // Input is ignored in any other game status.
        if(gameControl.getGameStatus()!=GameControl.GAME_STATUS_SHOW_MISSION_TIPS) return;
        
        //-------------back key for android
        if(Paladin.Util.Utility.onBack_check()){
            // Returning here keeps a touch in the same frame from calling doContinue a second
            // time.
            doContinue();
            return;
        }
        
        //-------------touch for ios and android
        int  count = Input.touchCount;
        // Any touch at all dismisses; with no return, the blink step below still runs in that
        // frame.
        if(count!=0) doContinue();
        
        //-------------for editor
        if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor){    
            // Mouse input is checked only in the macOS and Windows editors.
            if (Input.GetKeyDown(KeyCode.Mouse0)) doContinue();            
        }   
        //++++++++++++++
        continuePassTime += Time.deltaTime;
        // Toggles the sprite each time continueFlashTime passes; with 1, it is on for one second,
        // then off for one.
        if(continuePassTime >= continueFlashTime){
            continueSprite.gameObject.SetActive(!continueSprite.gameObject.activeInHierarchy);
            continuePassTime = 0;
        }

        
    }
    
    public virtual void doContinue(){        
        isPause=true;
        showMissionTips(false);
    }
    
    /// <summary>
    /// Rolls 0..99 and picks the first bucket whose threshold exceeds the roll. With hypothetical
    /// thresholds {60,90,100}, a roll of 75 picks bucket 1. If no threshold exceeds the roll,
    /// pIndex ends equal to the array length.
    /// </summary>
    public virtual string getLoadingTip(){
        int randomPriority = UnityEngine.Random.Range(0, 100);
        int pIndex;
        for(pIndex=0;pIndex<LevelData.Loading_Tips_Priority.Length;pIndex++){
            if(randomPriority < LevelData.Loading_Tips_Priority[pIndex]) break;
        }        
        // The integer Random.Range excludes its maximum, so the index stays inside the chosen
        // bucket.
        int arrayIndex = UnityEngine.Random.Range(0, LevelData.Loading_Tips[(int)ConstInstance.buildLocal][pIndex].Length);

        return LevelData.Loading_Tips[(int)ConstInstance.buildLocal][pIndex][arrayIndex];
    }
    
    /// <summary>
    /// The template is row 1 of GameMode_Mission_Text. Campaign, Assault and Hunting fill "##1"
    /// from level_data column 2, and Hunting also fills "##2" from column 3; the other modes return
    /// the template unchanged.
    /// </summary>
    public virtual string getMissionSuccessText(){
        string outStr = LevelData.GameMode_Mission_Text[(int)ConstInstance.buildLocal][1][(int)ConstInstance.gameMode];
        
        int[] level_data= gameControl.getLevelData();
        switch(ConstInstance.gameMode){
            case GameMode.Campaign:
                outStr=outStr.Replace("##1",string.Empty+ level_data[2]);
                break;  
            case GameMode.Survival:
                break;            
            case GameMode.Hostage:  
                break;            
            case GameMode.VIP:
                break;     
            case GameMode.Boss:
                break;            
            case GameMode.Assault:
                outStr=outStr.Replace("##1",string.Empty+ level_data[2]);
                break;                          
            case GameMode.Hunting:
                outStr=outStr.Replace("##1",string.Empty+ level_data[2]);
                outStr=outStr.Replace("##2",string.Empty+ level_data[3]);
                break;    
            case GameMode.Training:
                break;            
            case GameMode.FixTarget:
                break;            
            case GameMode.MovingTarget: 
                break;            
            case GameMode.Barrel:
                break;            
            case GameMode.Bottle: 
                break;            
        }
        
        return outStr;
    }
    
    /// <summary>
    /// The template is row 2 of GameMode_Mission_Text; only Hostage fills "##1", using level_data
    /// column 3.
    /// </summary>
    public virtual string getMissionFailText(){
        string outStr = LevelData.GameMode_Mission_Text[(int)ConstInstance.buildLocal][2][(int)ConstInstance.gameMode];
        
        int[] level_data= gameControl.getLevelData();
        switch(ConstInstance.gameMode){
            case GameMode.Campaign:
                break;  
            case GameMode.Survival:
                break; 
            case GameMode.Hostage:            
                outStr=outStr.Replace("##1",string.Empty+ level_data[3]);
                break;     
            case GameMode.VIP:   
                break;            
            case GameMode.Boss:
                break;            
            case GameMode.Assault:
                break; 
            case GameMode.Hunting:
                break; 
            case GameMode.Training:
                break;            
            case GameMode.FixTarget:
                break;            
            case GameMode.MovingTarget: 
                break;            
            case GameMode.Barrel:
                break;            
            case GameMode.Bottle: 
                break; 
        }
        
        return outStr;
    }
}
