/*
 * Manages a row of tabs with one in focus. The focused tab is raised by OnFocusShift, drawn at
 * OnFocusDepth and given its focus sprite; every other tab sits at the first tab's starting height
 * with its normal sprite. Start caches each tab's child UISprite and selects the first tab shown,
 * and OnClick handles later clicks.
 */
using UnityEngine;

public class TabHandler : MonoBehaviour 
{
	public GameObject[] Tabs;
	
	/*
		tab Sprite
	*/
	private UISprite[]	TabSprite;
	
	/// <summary>
	/// Indexed by tab position, so both arrays need one entry per element of Tabs.
	/// </summary>
	public string[] TabFocusSpriteName;
	public string[] TabNormalSpriteName;
	
	/*
		座標控制
	*/
	private	    float   yPos;
	
	public int			OnFocusDepth  			= 3;
	public int		   	OffFocusDepth 			= 1;
	public float		OnFocusShift			= 4;
	
	
	
	/*--------------------------------------------------

		Initial 
			(1) 取得 UISprite
			(2) 儲存初始高度
	
	--------------------------------------------------*/	
	public bool		   	isGunShop				= true;
	public void Start () 
	{
		if(Tabs.Length!=0)
		{
			TabSprite		=	new UISprite[Tabs.Length];
			
			for(int i=0; i<Tabs.Length; i++){
				TabSprite[i]	= Tabs[i].GetComponentInChildren(typeof(UISprite)) as UISprite;
			}
			
			
			// 儲存初始座標
			yPos			=	Tabs[0].transform.localPosition.y;
			
			// Outside the shop, or when the shop launched training, the tab chosen there is
			// restored; otherwise tab 0 opens.
			if(!isGunShop || ConstInstance.openTrainingfromStore){
				
				// Training
				tabIndex		=	ConstInstance.GunShopTryTabIndex;
			}
			
			OnClick( Tabs[ tabIndex ] );
		}
	}
	
	
	/* Getter */
	
	private int tabIndex	= 0;
	private int itemIndex	= 0;
	
	public int getTabIndex()
	{
		return tabIndex;
	}
	
	public int getItemIndex()
	{
		return itemIndex;
	}
	

	/*--------------------------------------------------

		Button Listener
	
	●	按鈕按下去啦
		
		過程：
		(1) 判定是哪個 (Tab Index)
		(2) 按鈕按下時：得到焦點，其他按鈕失去焦點
		
		例如：Gun1 (焦點時，位置y上移，反之回復 )

	--------------------------------------------------*/
	public void OnClick(GameObject gameObject)
	{
		if(Debug.isDebugBuild)	Debug.Log("TabHandler OnClick");
		
		// Tab Index
		for(int i=0; i<Tabs.Length; i++)
		{
			// A GameObject matching no tab still runs the else branch for every tab, leaving all
			// of them unfocused and tabIndex unchanged.
			if(gameObject == Tabs[i]){
				/*
					(1) 成為 Focus
					(2) Sprite 換圖
					(3) 儲存目前的 Tabs[i] Index
				*/
				getFocus(i);
				setTabSprite( i, true);
				tabIndex	=	i;
			}else{
				/*
					(1) 遺失 Focus
					(2) Sprite 換圖
				*/
				lostFocus(i);
				setTabSprite(i, false);
			}
		}
	}
	
	/*

		[Shifting]
			[得到、失去] 焦點時的情形		
	*/
	public void getFocus(int index)
	{
		setTabDepth(index, OnFocusDepth, OnFocusShift);
	}
	
	public void lostFocus(int index)
	{
		setTabDepth(index, OffFocusDepth, 0);
	}
	
	
	
	/* 
		設定深度順序 
		
		[Setting]
			Depth 設定
			Shifting 設定
			實體重置
	*/
	public void setTabDepth(int index, int depth, float shift)
	{
		// Every tab uses the y saved from Tabs[0]. Example: yPos 100 and shift 4 put the focused
		// tab at 104 and the others at 100.
		float local_y	=	yPos + shift;
		
		Vector3 pos		=	Tabs[ index ].transform.localPosition;
					
		pos.y			=	local_y;
		
		Tabs[ index ].transform.localPosition = pos;
		
		TabSprite[ index ].depth		=	depth;
	}
	
	
	
	public void setTabSprite(int index, bool onFocus)
	{
		TabSprite[index].spriteName	= !onFocus ? TabNormalSpriteName[index]: TabFocusSpriteName[index];
	}
}
