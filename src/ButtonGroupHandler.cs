/*
 * Keeps one tab of a group highlighted. Start finds each tab's child UISprite, then OnClick gives
 * the clicked tab OnFocusColor, gives every other tab OnNormalColor and stores the clicked index;
 * setTabIndex goes through the same OnClick path. An object not in Tabs leaves every tab unfocused
 * and tabIndex unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonGroupHandler : MonoBehaviour
{
	public GameObject[] Tabs;
	public Color OnFocusColor = Color.white;
	public Color OnNormalColor = Color.gray;
 	private UISprite[] TabSprite;
	private int tabIndex;
	
	public void Start ()
	{

		if (Tabs.Length != 0) {
		     TabSprite = new UISprite[Tabs.Length];
		     for (int i = 0; i<Tabs.Length; i++) {
		        TabSprite[i] = Tabs[i].GetComponentInChildren(typeof(UISprite)) as UISprite;
		     }
		     OnClick(Tabs[tabIndex]);
		}
	}
	
	public int getTabIndex ()
	{
		return tabIndex;
	}
	
	public void setTabIndex (int index)
	{
		tabIndex = index;
		OnClick(Tabs[tabIndex]);
	}
	
	public void OnClick (GameObject gameObject)
	{
		for (int i = 0; i < Tabs.Length; i++) {
			if (gameObject== Tabs[i]) {
				getFocus(i);
				tabIndex = i;
			} else {
	        	lostFocus(i);
			}
		}	
	}
	
	public void getFocus (int index)
	{ 
		setTabDepth(index, OnFocusColor);
	}
	
	public void lostFocus (int index)
	{
		setTabDepth(index, OnNormalColor);
	}
  	
	public void setTabDepth (int index, Color color)
	{
		// Does nothing before Start has filled the sprite cache, or when a tab has no child
		// sprite.
		if(TabSprite != null && TabSprite[index]){
			TabSprite[index].color = color;
		}
	}
}
