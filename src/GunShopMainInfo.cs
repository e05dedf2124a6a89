/*
 * Runs the gun shop's main detail panel. setLayout reads the selected GunShopItem's type, index,
 * equipment ID, status and price, then fills the name, price, attribute bars and skill row through
 * the GunShopProperty slots and picks a sprite and enabled state for the two action buttons. The
 * button handlers change the item's status in ConstInstance.StoreItemData, charge cash or coin,
 * move the equipped index, redraw every list item through gunShopItemHandler and call setLayout
 * again, so the panel follows the new state. Ammo is handled by gunShopSubInfo, whose cached
 * refill cost is read back when ammo is bought.
 */
using UnityEngine;

public class GunShopMainInfo : MonoBehaviour 
{
	public UILabel PropertyName;
	
	/*
		物品順序：
		0:Damage
		1:Accuracy
		2:Fire Rate
		3:Clip
		4:Reload
		5:Stable
		6:HP
		7:Skill
		
		也就是說...數量跟物品順序皆不得改變
	*/
	public GunShopProperty[] properties = new GunShopProperty[8];

	/// <summary>
	/// Index 0 uses the buy, equip or select sprite and index 1 the try or upgrade sprite;
	/// setLayout shows index 1 only for the layouts that allow trying.
	/// </summary>
	public UIButton[] buttons = new UIButton[2];
	
	
	
	public UILabel cashText;
	public UILabel coinText;
	
	private int currentCash;
	private int currentCoin;
	/// <summary>
	/// Parallel to attribute_max_value: both are indexed by the integer value of an
	/// AttributeSprite, giving a row's label sprite and the value that fills its bar.
	/// </summary>
	private string[]	attribute_sprite		= { "property_damage", "property_accuracy", "property_firerate", "property_clip", "property_reload", "property_stable", "property_hp", "property_skill" };
	/// <summary>
	/// A bar reaches full width when the shown value equals this maximum; GunShopProperty clamps
	/// larger values to it.
	/// </summary>
	private float[]		attribute_max_value		= { 1000, 100, 200, 120,  100 , 100 , 300, 1 };
	private string[]	descript_sprite			= { "info_flashbang" };
	/// <summary>
	/// Skill sprite templates: '#' becomes the skill type plus one and '$' the skill level plus
	/// one, as built in getSkillIconName and getSkillInfoName.
	/// </summary>
	private string		skill_icon				= "shop_skill_#_$";
	private string		skill_info				= "info_skill_#__$";
	/// <summary>
	/// Indexed by setButtonSprite: 0 buy, 1 try, 2 equip, 3 upgrade, 4 select.
	/// </summary>
	private string[]	button_sprite			= { "shop button_buy", "shop button_try", "shop button_equip", "shop button_upgrade", "shop button_select" };
	
	/// <summary>
	/// One row per layout index, listing in display order the attributes that fill property slots
	/// 0, 1, 2 and on; the FLASHBANG case reads no row.
	/// </summary>
	private AttributeSprite[][] layoutAttributes = 
	/*
		CHARACTER	= 0,
		GUN1		= 1,
		GUN2		= 2,
		SKILL		= 3,
		MAX,
	*/
														    
	{
		new AttributeSprite[] { AttributeSprite.HP },
		new AttributeSprite[] { AttributeSprite.DAMAGE, AttributeSprite.ACCURACY, AttributeSprite.FIRERATE, AttributeSprite.CLIP, AttributeSprite.RELOAD, AttributeSprite.STABLE },
		new AttributeSprite[] { AttributeSprite.DAMAGE, AttributeSprite.FIRERATE, AttributeSprite.CLIP, AttributeSprite.RELOAD, AttributeSprite.STABLE },
		new AttributeSprite[] { AttributeSprite.DAMAGE, AttributeSprite.FIRERATE }
	};
	
	/// <summary>
	/// Indexed by the item's money icon type: 0 is cash and 1 coin, the same split setLayout uses
	/// when checking the balance.
	/// </summary>
	private string[] moneyIconName 			= { "icon_cash_l", "icon_coin_l" };
	
	public UISprite moneyIcon;
	public UILabel moneyText;	
		

	/*--------------------------------------------------

		Initial

	--------------------------------------------------*/
	public void Start ()
	{
		// Fills both balance labels from ConstInstance as the panel starts.
		updateCash();
		updateCoin();
	}
	
	


	public GunShopLayout GunShopLayout = GunShopLayout.CHARACTER;
	
	public GunShopItemHandler 	gunShopItemHandler;
	
	public GunShopSubInfo		gunShopSubInfo;
	
	private GunShopItem			gunShopItem;	
	
	
	
	/// <summary>
	/// tabIndex and itemIndex address ConstInstance.StoreItemData, while equitmentID addresses the
	/// LevelData.ItemFullData rows; setLayout sets them and the button handlers reuse them, so a
	/// handler always acts on the item shown last.
	/// </summary>
	private int tabIndex;
	private int itemIndex;
	private int equitmentID;
	private int itemStatus; // 0=Buy, 1=Try, 2=Equip / Select
	private int moneyType;
	
/// <summary>
/// Steps run in order: identifiers, status and price are read first, the price colour and
/// hasEnoughMoney come next, and the layout switch then uses hasEnoughMoney to enable the first
/// button.
/// </summary>
public void setLayout(GunShopItem _gunShopItem)
{
	/*
		指派資料：
		tabIndex:	0=Primary Weapon / 1=Secondary Weapon
		itemIndex:	Weapon Index
		layoutIndex:	GunShopLayout.cs
						.CHARACTER
						.GUN1
						.GUN2
						
		itemStatus:	0 = Buy
					1 = Try
					2 = Equip
	*/
	gunShopItem	=	_gunShopItem;
	tabIndex	=	gunShopItem.getItemType();
	itemIndex	=	gunShopItem.getItemIndex();
	equitmentID	=	gunShopItem.getEquitmentID();
	

	// Character items (type 3) always use the CHARACTER layout; weapons take a layout per
	// equipment ID from LevelData.
	int layoutIndex	=	(tabIndex==3) 	? 
						(int)GunShopLayout.CHARACTER		:	
						LevelData.getGunShopLayout(tabIndex, equitmentID);
	
	itemStatus	=	gunShopItem.getItemStatus();
	moneyType	=	gunShopItem.getMoneyIconType();


	/* 
		money icon init
	*/
	moneyIcon.gameObject.SetActive(itemStatus==0);
	// The price icon and label appear only for unbought items (status 0). The label copies the
	// list item's price text, which setItemStatus later parses as the amount to charge.
	moneyIcon.spriteName	=	moneyIconName[moneyType];
	
	moneyText.gameObject.SetActive(itemStatus==0);
	moneyText.text			=	gunShopItem.moneyText.text;
	
	//  判定金額是否足夠
	bool hasEnoughMoney = false;
	
	if(itemStatus==0)
	{
		if(moneyType==0){
			// int.Parse throws FormatException if the copied price is not a plain integer.
			// Example: a price of "500" with 450 cash leaves hasEnoughMoney false and paints the
			// price red.
			hasEnoughMoney = ConstInstance.getPlayerCash() >= int.Parse(moneyText.text);
		}else{
			hasEnoughMoney = ConstInstance.getPlayerCoin() >= int.Parse(moneyText.text);
		}
		
		moneyText.color = !hasEnoughMoney ? Color.red: Color.white;
	}
	
	setPropertyName(tabIndex, equitmentID);
	
	
	
	
	/*
		設定屬性
	*/
	switch(layoutIndex)
	{
		case (int)GunShopLayout.CHARACTER:
			// Slot i is shown only while i is below the length of the layout's row, so a
			// five-attribute row fills slots 0 to 4 and hides the rest.
			for(int i=0; i<properties.Length; i++)
			{
				properties[i].gameObject.SetActive(i < layoutAttributes[layoutIndex].Length); 
				
				if(i < layoutAttributes[layoutIndex].Length ){
					
					/*
					[think] 
					屬性的數量會超過屬性的配置，但這部分不會顯示，因此邏輯上不會發生問題。
					*/
					setAttributeValue(	i, 
										layoutAttributes[layoutIndex][i], 
										tabIndex, equitmentID, false );
					
				}
			}
			
			// skill
			string skill_type	=	LevelData.ItemFullData[tabIndex][equitmentID][LevelData.CHARACTER_SKILL_TYPE];
			// A skill type of "-1" in the data means the character has no skill row.
			string skill_level	=	LevelData.ItemFullData[tabIndex][equitmentID][LevelData.CHARACTER_SKILL_LEVEL];
			
			// Slot 6 carries the skill icon and description; in this layout the loop fills only
			// slot 0 (HP), so slot 6 is free for it.
			properties[6].gameObject.SetActive(skill_type!="-1");
			
			if(skill_type!="-1")
				properties[6].setSkillValue(	getSkillIconName(skill_type, skill_level),
										getSkillInfoName(skill_type, skill_level)	);
		
		
			// Buttons
			buttons[0].gameObject.SetActive( itemStatus!=2 );
			// Unbought shows buy, bought shows select, and an equipped item hides the button. It
			// is enabled for every status but 0, where it follows hasEnoughMoney.
			setButtonSprite(0, itemStatus!=0 ? 4 : 0);
			buttons[0].isEnabled	=	itemStatus==0 ? hasEnoughMoney : itemStatus!=0 ;
			
			
			// Characters never show the second button.
			buttons[1].gameObject.SetActive(false);

			break;
			
		/*
			property_damage
			property_accuracy
			property_firerate
			property_clip
			property_reload
			property_stable	
		*/
		case (int)GunShopLayout.NORMAL_WEAPON:
			// Normal weapons draw base and plus values (usePlus true).
			for(int i=0; i<properties.Length; i++)
			{
				properties[i].gameObject.SetActive( i < layoutAttributes[layoutIndex].Length ); 
				
				if(i < layoutAttributes[layoutIndex].Length )
					setAttributeValue(	i, 
										layoutAttributes[layoutIndex][i], 
										tabIndex, equitmentID, true );
			}
			
			// Buttons
			buttons[0].gameObject.SetActive( itemStatus!=2 );
			// Same rule as for characters, except that a bought weapon shows equip instead of
			// select.
			setButtonSprite(0, itemStatus!=0 ? 2 : 0);
			buttons[0].isEnabled	=	itemStatus==0 ? hasEnoughMoney : itemStatus!=0 ;
			
			buttons[1].gameObject.SetActive(true);
			// Shows try while unbought and upgrade otherwise. It is clickable only while unbought,
			// the only status in which OnClickButton2 does more than log.
			setButtonSprite(1, itemStatus!=0 ? 3 : 1);
			buttons[1].isEnabled = itemStatus==0;
			
			break;
			
		// Draws exactly as NORMAL_WEAPON does.
		case (int)GunShopLayout.M32:
			for(int i=0; i<properties.Length; i++)
			{
				properties[i].gameObject.SetActive( i < layoutAttributes[layoutIndex].Length ); 
				
				if(i < layoutAttributes[layoutIndex].Length )
					setAttributeValue(	i, 
										layoutAttributes[layoutIndex][i], 
										tabIndex, equitmentID, true );
			}
			
			// Buttons
			buttons[0].gameObject.SetActive( itemStatus!=2 );
			setButtonSprite(0, itemStatus!=0 ? 2 : 0);
			buttons[0].isEnabled	=	itemStatus==0 ? hasEnoughMoney : itemStatus!=0 ;
			
			buttons[1].gameObject.SetActive(true);
			setButtonSprite(1, itemStatus!=0 ? 3 : 1);
			buttons[1].isEnabled = itemStatus==0;
			
			break;	
			
		case (int)GunShopLayout.GRENADE:
			for(int i=0; i<properties.Length; i++)
			{
				properties[i].gameObject.SetActive( i < layoutAttributes[layoutIndex].Length ); 
				
				// Grenades show base values only (usePlus false) and no second button.
				if(i < layoutAttributes[layoutIndex].Length )
					setAttributeValue(	i, 
										layoutAttributes[layoutIndex][i], 
										tabIndex, equitmentID, false );
			}
			
			// Buttons
			buttons[0].gameObject.SetActive( itemStatus!=2 );
			setButtonSprite(0, itemStatus!=0 ? 2 : 0);
			buttons[0].isEnabled	=	itemStatus==0 ? hasEnoughMoney : itemStatus!=0 ;
			
			buttons[1].gameObject.SetActive( false );
			
			break;
			
		case (int)GunShopLayout.FLASHBANG:
			for(int i=0; i<properties.Length; i++)
			{
				// Only slot 7 is shown, holding a description sprite in place of attribute bars.
				properties[i].gameObject.SetActive( i==7 ); 
				
				if(i==7)
					properties[i].setDescription( descript_sprite[0] );
			}
			
			// Buttons
			buttons[0].gameObject.SetActive( itemStatus!=2 );
			setButtonSprite(0, itemStatus!=0 ? 2 : 0);
			buttons[0].isEnabled	=	itemStatus==0 ? hasEnoughMoney : itemStatus!=0 ;
			
			buttons[1].gameObject.SetActive(false);
			
			break;
		
		// An unmatched layout index leaves slots and buttons as the previous item set them.
		default:
			break;
			
	}
	
	// Element 1 of a StoreItemData entry is the item's status; the ammo panel appears only once
	// the item is no longer unbought.
	if(ConstInstance.StoreItemData[tabIndex][itemIndex][1]!=0){
		gunShopSubInfo.gameObject.SetActive(true);
		
		gunShopSubInfo.setLayout( gunShopItem );
	}else
		gunShopSubInfo.gameObject.SetActive(false);
}

public void setPropertyName(int typeIndex, int _equitmentID)
{
 	PropertyName.text	=	LevelData.ItemFullData[ typeIndex ][ _equitmentID ][ LevelData.ITEM_ITEM_NAME ];
}

/// <summary>
/// Fills slot index with one attribute. The base comes from the attribute's first data column. With
/// usePlus, the plus value comes from a later column of the same row, offset by a per-item count
/// from ConstInstance. Example: an offset of 2 makes DAMAGE read ATTRIBUTE_DAMAGE1 as base and
/// ATTRIBUTE_DAMAGE1 + 2 as plus. The offset uses the itemIndex field set by setLayout.
/// </summary>
public void setAttributeValue(int index, AttributeSprite attributeType, int typeIndex, int _equitmentID, bool usePlus)
{
	// 判定基本值
	string BaseValue		=	null;
	
	// Without usePlus the plus stays "0", so the shown number is the base and the plus bar sits at
	// its 0.1 floor.
	string PlusValue		=	"0";
	
	switch(attributeType)
	{
		case AttributeSprite.DAMAGE:
			BaseValue		=	LevelData.ItemFullData[ typeIndex ][ _equitmentID ][ LevelData.ATTRIBUTE_DAMAGE1 ];
			
			if(usePlus){
				PlusValue = LevelData.ItemFullData[ 	typeIndex
													][ 	_equitmentID 
													][ 	LevelData.ATTRIBUTE_DAMAGE1 + 
														ConstInstance.getStoreItemDataDamage(typeIndex, itemIndex)	];
			}
			break;
			
		case AttributeSprite.ACCURACY:
			BaseValue		=	LevelData.ItemFullData[ typeIndex ][ _equitmentID ][ LevelData.ATTRIBUTE_ACCURACY ];
			
			// Accuracy and HP have no plus columns; a fixed 0.1 is used instead.
			if(usePlus)	PlusValue = "0.1";
			break;
			
		case AttributeSprite.FIRERATE:

			BaseValue		=	LevelData.ItemFullData[ typeIndex ][ _equitmentID ][ LevelData.ATTRIBUTE_FIRERATE1 ];
			
			if(usePlus){
				PlusValue = LevelData.ItemFullData[ 	typeIndex
													][ 	_equitmentID 
													][ 	LevelData.ATTRIBUTE_FIRERATE1 + 
														ConstInstance.getStoreItemDataDamage(typeIndex, itemIndex)	];
			}
			break;
			
		case AttributeSprite.CLIP:
			BaseValue		=	LevelData.ItemFullData[ typeIndex ][ _equitmentID ][ LevelData.ATTRIBUTE_CLIP1 ];
			
			if(usePlus){
				PlusValue = LevelData.ItemFullData[ 	typeIndex
													][ 	_equitmentID 
													][ 	LevelData.ATTRIBUTE_CLIP1 + 
														ConstInstance.getStoreItemDataMagazineCount(typeIndex, itemIndex)	];
			}
			break;
			
		case AttributeSprite.RELOAD:
			BaseValue		=	LevelData.ItemFullData[ typeIndex ][ _equitmentID ][ LevelData.ATTRIBUTE_RELOAD1 ];
			
			if(usePlus){
				PlusValue = LevelData.ItemFullData[ 	typeIndex
													][ 	_equitmentID 
													][ 	LevelData.ATTRIBUTE_RELOAD1 + 
														ConstInstance.getStoreItemDataDamage(typeIndex, itemIndex)	];
			}
			break;
		
		case AttributeSprite.STABLE:
			BaseValue		=	LevelData.ItemFullData[ typeIndex ][ _equitmentID ][ LevelData.ATTRIBUTE_STABLE1 ];
			
			if(usePlus){
				PlusValue = LevelData.ItemFullData[ 	typeIndex
													][ 	_equitmentID 
													][ 	LevelData.ATTRIBUTE_STABLE1 + 
														ConstInstance.getStoreItemDataRecoil(typeIndex, itemIndex)	];
			}
			break;

		case AttributeSprite.HP:
			BaseValue		=	LevelData.ItemFullData[ typeIndex ][ _equitmentID ][ LevelData.CHARACTER_HP ];
			
			if(usePlus)		PlusValue = "0.1";
			break;
			
		// Types not handled here leave BaseValue null, and float.Parse below then throws
		// ArgumentNullException.
		default:
			break;
	}
	
	// Must be set before the call below, which scales both bars by value_Max.
	properties[index].value_Max	=	attribute_max_value[ (int)attributeType ];
	
	if(Debug.isDebugBuild)
		Debug.Log( "attributeType="+attributeType+",base_value="+BaseValue+",plus_value="+PlusValue );
		
	properties[index].setAttributeValue( 	attribute_sprite[ (int)attributeType ], 						
											float.Parse( BaseValue ),
											float.Parse( PlusValue )	);
}

/// <summary>
/// Data counts from zero while sprite names count from one: type "2" and level "0" give
/// "shop_skill_3_1".
/// </summary>
public string getSkillIconName(string index, string level)
{
	// 版本一：
	string current		=	skill_icon.Replace("#", "" + (int.Parse(index)+1) );
	current	=	current.Replace("$", "" + (int.Parse(level)+1) );
	
	return current;
}

/// <summary>
/// Same substitution on the info template: type "2" and level "0" give "info_skill_3__1".
/// </summary>
public string getSkillInfoName(string index, string level)
{
	// 版本一：
	string current		=	skill_info.Replace("#", "" + (int.Parse(index)+1) );
	current	=	current.Replace("$", "" + (int.Parse(level)+1) );
	
	
	return current;
}


public void setButtonSprite(int index, int spriteIndex)
{
	// The button's sprite is the one on its tween target, so the name is swapped there.
	UISprite current	=	buttons[index].tweenTarget.GetComponent(typeof(UISprite)) as UISprite;
	
	current.spriteName	=	button_sprite[spriteIndex];
}

/*---------------------------------------------

	Button Listener overload

----------------------------------------------*/

/*
	Buy / Equip
	Buy / Select
*/
public void OnClickButton1(GameObject gameObject)
{
	// From unbought, setItemStatus(TRY) charges the price and then equips at once. From TRY, the
	// item is only equipped. Any other status skips both branches and just redraws.
	if(itemStatus == (int)WEAPON_STATUS.BUY){
		ConstInstance.PlaySound(SoundIdx.Buy);
		
		if(Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickButton Buy");
		
		setItemStatus(  (int)WEAPON_STATUS.TRY, false);
	}
	else if(itemStatus == (int)WEAPON_STATUS.TRY){
		
		ConstInstance.PlaySound(SoundIdx.BuyArmor);
		
		if(Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickButton EQUIP(SELECT)");
		
		setItemStatus(  (int)WEAPON_STATUS.EQUIP, false);
	}
	
	// 設定武器配置
	setAllItemProperty();
	
	// Rebuilds this panel from the same item after every list item has been redrawn.
	setLayout(gunShopItem);
	
	if(gunShopItemHandler.characterCtlScript)
		StartCoroutine( gunShopItemHandler.characterCtlScript.setAnimatoriVictory() );
}

/*
	拆成兩個子程式：
		setItemStatus : 設定狀況
		doEquip: 執行替換
*/
public bool setItemStatus(int status, bool useMoney)																	
{
	// Element 1 is written at once; for TRY it is overwritten with EQUIP below, so a purchase
	// never stays at TRY.
	ConstInstance.StoreItemData[tabIndex][itemIndex][1]	=	status;
	
	if(status==(int)WEAPON_STATUS.TRY)
	{
		/* 資本主義的剝削 */
		if(moneyType==0)
		{
			// The amount charged is the price label copied by setLayout, so setLayout must have
			// run for this item.
			ConstInstance.updatePlayerCash( -int.Parse( moneyText.text ) );
			
			updateCash();
			
			
		}else{
		
			ConstInstance.updatePlayerCoin( -int.Parse( moneyText.text ) );
			
			updateCoin();
			
		}	
		
		// Weapons (tabs 0 and 1) start with their bonus ammo in element 2, the held count that
		// GunShopSubInfo shows.
		if(tabIndex==0 || tabIndex==1)
			ConstInstance.StoreItemData[tabIndex][itemIndex][2] 	= int.Parse(	LevelData.ItemFullData[ tabIndex ][ equitmentID ][ LevelData.ITEM_SUBITEM_BONUS ]	);
		
		ConstInstance.StoreItemData[tabIndex][itemIndex][1]	=	(int)WEAPON_STATUS.EQUIP;
		
		doEquip();
		
		ConstInstance.setGunRemindData(tabIndex, itemIndex, (int)WEAPON_STATUS.EQUIP);
		
		ConstInstance.setAllNewGunRemindData();
		
	}else if(status==(int)WEAPON_STATUS.EQUIP){

		doEquip();
	}
	
	
	return true;
}

/*
	根據武器編號進行替換
*/
public void doEquip()
{
	// EquipmentIndex holds one item index per tab, or -1 when that tab has nothing equipped.
	int preEquip	=	ConstInstance.playerInfo.EquipmentIndex[tabIndex];
	
	if(Debug.isDebugBuild)	Debug.Log("doEquip() preEquip Index ="+preEquip);
	
	// The previous item, when there is one, goes back to TRY; the new index is stored either way.
	if(preEquip!=-1)
	{
		// 原有的取消
		ConstInstance.StoreItemData[tabIndex][preEquip][1]		=	(int)WEAPON_STATUS.TRY;
		
		// 重繪一次，改變UI外觀
		gunShopItemHandler.setItemProperty(tabIndex, preEquip, true);
	}
	ConstInstance.playerInfo.EquipmentIndex[tabIndex]		=	itemIndex;
	
}// end of doEquip()


/*
	Try
*/
public void OnClickButton2(GameObject gameObject)
{
	ConstInstance.PlaySound(SoundType.Button);
	
	// Try the gun shop item in a play mode...
	if( itemStatus == (int)WEAPON_STATUS.BUY)
	{
		if(Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickButton TRY");
			
		// Saves the shop's tab and item so that TabHandler and the training range can open on
		// them.
		ConstInstance.GunShopTryTabIndex = gunShopItemHandler.getTabIndex();
		ConstInstance.GunShopTryItemIndex[ ConstInstance.GunShopTryTabIndex ] = gunShopItemHandler.getItemIndex();

		ConstInstance.openTrainingfromStore 	= 	true;
		// The range reads its level row from the selected level, as level select sets it.
		ConstInstance.mainLevelSelectIndex = ConstInstance.subLevelSelectIndex = 0;
		
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel( 	LevelResourceLoader.getLevelName(0,0) );
	}
	else if( itemStatus == (int)WEAPON_STATUS.TRY){
		
		if(Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickButton UPGRADE");
		
	}
}




/*
 * 
 * 子程式：儲存購買彈藥的按鈕功能
 *
 */
public void OnClickBuyAmmo(GameObject gameObject)
{
	if(Debug.isDebugBuild) Debug.Log("GameShopSubInfo OnClickBuyAmmo");
	
	// ammoBuyCost comes from gunShopSubInfo.setLayout and doBuyAmmo leaves it unchanged. The
	// charge is therefore the refill cost for the count shown before the purchase.
	if(ConstInstance.getPlayerCash() >= gunShopSubInfo.getAmmoCost())
	{
		ConstInstance.PlaySound(SoundIdx.BuyBullet);
		
		gunShopSubInfo.doBuyAmmo();
		
		ConstInstance.setPlayerCash( -( gunShopSubInfo.getAmmoCost() ) );
		
		updateCash();
		setAllItemProperty();
	}
}




/*
 * 
 * 子程式：應該是儲存 ADD CASH 的 Button 按鈕功能
 *
 */
public void OnClickAddCash(GameObject gameObject)
{
	ConstInstance.PlaySound(SoundType.Button);
	
	if(Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickAddCash");
	
	updateCash();
}

/*
 * 
 * 子程式：儲存顯示現金的Text物件
 *
 */
public void updateCash()
{
	currentCash			=	ConstInstance.getPlayerCash();
		
	cashText.text		=	""+ currentCash;
		
	// A zero balance is painted red; any other value, negative included, is white.
	cashText.color 		= 	currentCash!=0? Color.white: Color.red;
}

// Every item is redrawn, so that each price colour follows the new balance.
public void setAllItemProperty()
{
	for(int t=0; t<ConstInstance.StoreItemData.Length; t++)
	{
		for(int i=0; i<ConstInstance.StoreItemData[t].Length; i++)
		{
			gunShopItemHandler.setItemProperty(t, i, true);
		}
	}
}






/*
 * 
 * 子程式：應該是儲存 ADD COIN 的 Button 按鈕功能
 *
 */
public void OnClickAddCoin(GameObject gameObject)
{
	ConstInstance.PlaySound(SoundType.Button);
	
	if(Debug.isDebugBuild) Debug.Log("GameShopMainInfo OnClickAddCoin");
	
	updateCoin();
}


/*
 * 
 * 子程式：儲存顯示金幣的Text物件
 *
 */
public void updateCoin()
{
	currentCoin			=	ConstInstance.getPlayerCoin();
	
	coinText.text		=	""+ currentCoin;
	
	// Same colour rule as updateCash, applied to coins.
	coinText.color 		= 	currentCoin!=0? Color.white: Color.red;
}

}
