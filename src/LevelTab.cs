/*
 * Holds one level tab's sprite and lock overlay and wires the UI components on the same GameObject
 * to a drag camera, button targets and an arrow handler. LevelTabHandler creates the tabs, sets
 * each one's index and lock state, and reads the sprites back when focus changes.
 */
using UnityEngine;

[System.Serializable]
public class LevelTab : MonoBehaviour {
	
	public UISprite tabSprite;
	public UISprite tabLocked;
	private int tabIndex=0;
	private bool tabStatus=true;
	
	//setItemSprite
    public virtual void setItemSprite(string spriteName){
    	tabSprite.spriteName = spriteName;
    }
    
    public virtual UISprite getSprite(){
    	return tabSprite;
    }
    
    public virtual UISprite getLocked(){
    	return tabLocked;
    }
    
    //setLocked
    public virtual void setTabLocked(bool _locked){
        // tabStatus mirrors the overlay's active state, so getTabLocked reports what the player
        // sees.
        tabStatus=_locked;
    	tabLocked.gameObject.SetActive(_locked);
    }
    
    public virtual bool getTabLocked(){
    	return tabStatus;
    }
    
    public virtual float getTabWidth(){
    	// Width is read from the sprite's local x scale, not from its rendered bounds.
    	return tabSprite.transform.localScale.x;
    }
    
    public virtual int setTabIndex (int index) {
        tabIndex = index;
        return 0;
    }

    public virtual int getTabIndex() {
        return tabIndex;
    }
    
    //setFocus
    public virtual void setFocus(UISprite itemFocus){
    }
    
    //view
    public virtual void setViewCamera(UIDraggableCamera viewCamera){
    	// The prefab must carry UIDragCamera, UIButtonMessage and TabArrowHandler; these setters
    	// use GetComponent and assign to the result directly.
    	UIDragCamera script = this.GetComponent(typeof(UIDragCamera)) as UIDragCamera;
    	script.draggableCamera = viewCamera;
    }
    
    public virtual void setButtonMessageTarget(GameObject gameObject){
        UIButtonMessage script = this.GetComponent(typeof(UIButtonMessage)) as UIButtonMessage;
        script.target = gameObject;
    }
    
    public virtual void addButtonMessageTarget(GameObject targetGO,string functionName){
        // Adds a second UIButtonMessage instead of reusing the existing one, so one click notifies
        // both targets.
        UIButtonMessage script = this.gameObject.AddComponent(typeof(UIButtonMessage)) as UIButtonMessage;
        script.target = targetGO;
        script.functionName = functionName;
    }
    
    public virtual void setDragTarget(UIDraggableCamera viewCamera,UIButton arrowLeft, UIButton arrowRight){
    	TabArrowHandler script = this.gameObject.GetComponent(typeof(TabArrowHandler)) as TabArrowHandler;
    	script.draggableCamera = viewCamera;
    	script.arrowLeft = arrowLeft;
    	script.arrowRight = arrowRight;
    }
    
    //OnClick event
    public virtual void OnClick(){}
}
