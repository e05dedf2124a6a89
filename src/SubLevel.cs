/*
 * Shows one campaign level button. setLevelData fills the label, thumbnail, lock, stars and focus
 * from LevelData and CampaignLevelData[main][sub], where element 0 equal to 0 means locked and
 * element 1 is the star count.
 */
using UnityEngine;

[System.Serializable]
public class SubLevel : MonoBehaviour
{
	public UILabel levelText;
	public UISprite levelmap;
	public UISprite maskSprite;
	public UISprite lockSprite;
	public UISprite[] starSprite = new UISprite[3];
	int mainLevelIndex = 1;
	int itemIndex;
	int starLevel;
	bool isLocked = true;
	bool isFocus;
	
	public virtual int setLevelData(int mainIndex, int subIndex, string map, bool focus) //set Level Data
	{
		mainLevelIndex = mainIndex;
		setItemIndex(subIndex);
		levelmap.spriteName = map;
		
		int[] levelData = LevelData.getLevelData(mainIndex, subIndex);
		int cLevelNameIndex = levelData[0];
		// Main index 2 and sub index 0 give "2-1 " followed by the mission name. Main index 0 gets
		// no number prefix.
		levelText.text = ((mainIndex != 0)?mainIndex+"-"+(subIndex+1) + " " : string.Empty) + LevelData.GameMode_Mission_Text[(int)ConstInstance.buildLocal][0][cLevelNameIndex];
		
		setLocked(ConstInstance.CampaignLevelData[mainIndex][subIndex][0]==0? true: false);
		setStarLevel(ConstInstance.CampaignLevelData[mainIndex][subIndex][1]);
		// A locked level is never shown focused, even when focus is requested.
		this.setFocus((focus && !isLocked)? true : false);
		return 0;
	}
	
	public virtual int setItemIndex(int index)
	{
		itemIndex = index;
		return 0;
	}
	public virtual int getItemIndex()
	{
		return itemIndex;
	}
	
	public virtual int setLocked(bool locked) //set locked
	{
		isLocked = locked;
		lockSprite.gameObject.SetActive(locked);
		return 0;
	}
	public virtual bool getLocked() //Get locked
	{
		return isLocked;
	}
	
	public virtual void setStarLevel(int _starLevel)
	{
		starLevel = _starLevel;
		for(int i=0; i< starSprite.Length;i++)
		{
			// Shows the first starLevel stars; for example, 2 shows stars 0 and 1. Any value at or
			// above the array length shows all of them.
			starSprite[i].gameObject.SetActive(i<starLevel);
		}
	}
	public virtual int getStarLevel()
	{
		return starLevel;
	}
	
	public virtual void setFocus(bool focus)
	{
		isFocus = focus;
		// Focus is indicated by hiding the mask sprite.
		maskSprite.gameObject.SetActive(!isFocus);
	}
	
	public virtual void setButtonMessageTarget(GameObject gameObject)
	{
		UIButtonMessage buttonMessage = this.GetComponent(typeof(UIButtonMessage)) as UIButtonMessage;
		buttonMessage.target = gameObject;
	}
}
