/*
 * Builds the grid of SubLevel tiles for the selected campaign tab. Tile objects in subLevelGroup
 * are reused across tabs, and surplus tiles are hidden. UITable padding is sized from the screen
 * area between topLeft and bottomRight. currentSubLevelIndex tracks the focused tile: clicking it
 * again starts play, and clicking another unlocked tile moves the focus. The index is written back
 * to ConstInstance on destroy.
 */
using UnityEngine;

[System.Serializable]
public class SubLevelHandler : MonoBehaviour {
	
	/// <summary>
	/// Per tab: column count, tile scale, x offset and y offset.
	/// </summary>
	private static float[][] subLevelLayout = new float[][] {new float[]{1, 1.5f, 60, 60}, new float[]{3, 1, 60, 60}, new float[]{3, 1, 60, 60},
															new float[]{4, 1, 60, 60}, new float[]{4, 1, 60, 60}, new float[]{4, 1, 60, 60}, new float[]{4, 1, 60, 60},
															new float[]{5, 0.85f, 60, 60}, new float[]{5, 0.85f, 60, 60}};
	private static int[][] subLevelMapIndex = new int[][] {new int[1], new int[6]{0,1,2,3,4,5}, new int[6]{0,1,2,3,4,5},
															new int[8]{0,1,2,3,4,5,6,7}, new int[8]{0,1,2,3,4,5,6,7}, new int[8]{0,1,2,3,4,5,6,7}, new int[8]{0,1,2,3,4,5,6,7},
															new int[10]{0,1,2,3,4,5,6,7,8,9}, new int[10]{0,1,2,3,4,5,6,7,8,9}};
	private static string subLevelMapPreFix = "_Thumb";
	public GameObject subLevelPrefab;
	public LevelTabHandler levelTabHandler;
	
	public UITable uiTable;
	public Camera sourceCamera;
	
	public Transform topLeft;
	public Transform bottomRight;
	private Rect mRect;
	private UnityScript.Lang.Array subLevelGroup;
	SubLevel subLevel;
	
	private int currentTabIndex = -1;
	private int currentSubLevelIndex = 0;
	
	//layout
	private int item_column = 3;
	private int item_row = 2;
	private float item_width_base = 209;
	private float item_height_base = 169;
	private float item_x_offset = 60;
	private float item_y_offset = 60;
	
	//--------
	public void Start()
	{
		// Restores the last tab and level selected.
		currentTabIndex = ConstInstance.mainLevelSelectIndex;
		currentSubLevelIndex = ConstInstance.subLevelSelectIndex;
		
		subLevelGroup = new UnityScript.Lang.Array();
		createSubLevel();
	}
	
	public void OnDestroy()
	{
		ConstInstance.subLevelSelectIndex = currentSubLevelIndex;
	}

	public virtual void getTableRect()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 upperLeft = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 lowerRight = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Spans the full screen width and the vertical distance between the two markers, in
			// screen pixels.
			Rect rect = new Rect(0, lowerRight.y, Screen.width, upperLeft.y-lowerRight.y);
			if (mRect != rect)
				mRect = rect;
		}
	}
	
	//===
	public virtual void createSubLevel()
	{	
		int num_of_items = ConstInstance.CampaignLevelData[currentTabIndex].Length;
		int num_of_subLevelGroup = subLevelGroup.length;
		// Loops over the larger count, so tiles left over from a bigger tab get hidden.
		int num_of_max = Mathf.Max(num_of_items, num_of_subLevelGroup);
		
		GameObject go = null;
		
		item_column = (int)subLevelLayout[currentTabIndex][0];
		// A part row counts, so 7 items in 3 columns gives 3 rows.
		item_row = Mathf.CeilToInt((float)num_of_items/item_column);
		
		float item_width = item_width_base*subLevelLayout[currentTabIndex][1];
		float item_height = item_height_base*subLevelLayout[currentTabIndex][1];
		item_x_offset = subLevelLayout[currentTabIndex][2];
		item_y_offset = subLevelLayout[currentTabIndex][3];
		
		for(int i=0;i< num_of_max ; i++)
		{
			if(i<num_of_items)
			{
				if (i<num_of_subLevelGroup && (subLevelGroup[i] as GameObject) != null)
				{	
					go = (GameObject)subLevelGroup[i];
					go.SetActive(true);
				}
				else
				{
					go = Instantiate(subLevelPrefab) as GameObject;
					go.transform.parent = this.transform;
					subLevelGroup.Add(go);
				}
				
				go.name = "SubLevel_"+currentTabIndex+"_" +i;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one*subLevelLayout[currentTabIndex][1];
				Vector3 localPos = go.transform.localPosition;
				// For example, in tab 1 (3 columns, scale 1), item 4 sits in column 1 and row 1: x
				// = 60 + 209 = 269 and y = 60 - 169 = -109.
				localPos.x = item_x_offset + (i%item_column) * item_width;
				localPos.y = item_y_offset - (i/item_column) * item_height;
				go.transform.localPosition = localPos;
				
				subLevel = (go.GetComponent(typeof(SubLevel)) as SubLevel);
				// The thumbnail is the level name plus "_Thumb"; only the tile matching
				// currentSubLevelIndex is asked to focus.
				subLevel.setLevelData(currentTabIndex, i, LevelResourceLoader.level_name[currentTabIndex][i][0] + subLevelMapPreFix, (i==currentSubLevelIndex));
				subLevel.setButtonMessageTarget(this.gameObject);
			}
			else
			{
				(subLevelGroup[i] as GameObject).SetActive(false);
			}
			
		}
		
		getTableRect();
		uiTable.columns = item_column;
		item_width = subLevelLayout[currentTabIndex][1]*item_width_base;
		item_height = subLevelLayout[currentTabIndex][1]*item_height_base;
		
		float rScale = Paladin.Util.ScreenParameter.getReverseScaleY();
		// Splits the space left beside the tiles evenly on both sides of each column. For example,
		// a width of 1000 with 3 columns of 209 gives (1000 - 627) / 6 ≈ 62.2.
		uiTable.padding.x = ((mRect.width*rScale) - item_column*item_width) / (2*item_column);
		uiTable.padding.y = ((mRect.height*rScale) - item_row*item_height) / (2*item_row);
		
		uiTable.Reposition();
	}
	
	public virtual void setTabItemView()
	{
		// Rebuilds only when the tab actually changed, and moves the focus to the first level.
		if(currentTabIndex != levelTabHandler.getTabIndex())
		{
			currentTabIndex = levelTabHandler.getTabIndex();
			
			currentSubLevelIndex = 0;
			createSubLevel();
		}
	}
	//----------Callback Function-----------------
	public virtual void OnClickTab(GameObject gameObject)
	{
		ConstInstance.PlaySound(SoundType.Button);
		if (Debug.isDebugBuild) Debug.Log("SubLevelHandler OnClickTab");
		setTabItemView();
	}
	public virtual void OnClickItem(GameObject gameObject)
	{
		if (Debug.isDebugBuild) Debug.Log("SubLevelHandler OnClickItem");
		subLevel = (gameObject.GetComponent(typeof(SubLevel)) as SubLevel);
		if(subLevel.getLocked())
			ConstInstance.PlaySound(SoundIdx.Error);
		else
		{
			ConstInstance.PlaySound(SoundType.Button);
			
			// A second click on the focused tile starts the level.
			if(currentSubLevelIndex == subLevel.getItemIndex())
				levelTabHandler.OnClickPlay(gameObject);
			else
			{
				int focusIndex = subLevel.getItemIndex();
				subLevel.setFocus(true); // current sublevel
				
				// The previously focused tile is found by its index in subLevelGroup.
				subLevel = (subLevelGroup[currentSubLevelIndex] as GameObject).GetComponent(typeof(SubLevel)) as SubLevel;
				subLevel.setFocus(false); // last sublevel
				
				currentSubLevelIndex = focusIndex;
			}
		}
	}
	
	public virtual int getSubLevelIndex()
	{
		return currentSubLevelIndex;
	}
	
}
