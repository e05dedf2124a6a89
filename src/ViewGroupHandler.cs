/*
 * Shows only the view group whose array position matches tabHandler's current index and
 * deactivates all others. Start applies the initial tab silently, then enables the button sound
 * for later tab clicks.
 */
using UnityEngine;

[System.Serializable]
public class ViewGroupHandler : MonoBehaviour {
	public GameObject[] viewGroups;
	public TabHandler	tabHandler;
	private bool		isCanPlaySound;
	
	public virtual void Start () {
		OnClickTab(viewGroups[tabHandler.getTabIndex()]);
		isCanPlaySound = true;
	}
	
	public virtual void OnClickTab (GameObject gameObject) {
		if(isCanPlaySound) ConstInstance.PlaySound(SoundType.Button);
		for(int i=0; i<viewGroups.Length;i++) {
			if(tabHandler.getTabIndex()==i) {
				getFocus(i);
			} else {
				lostFocus(i);
			}
		}
	}
	
	public virtual void getFocus (int index) {
		setTabDepth(index,true);
	}
	
	public virtual void lostFocus (int index) {
		setTabDepth(index,false);
	}	
	
	public virtual void setTabDepth (int index, bool active) {
		viewGroups[index].SetActive(active);
	}		
}
