/*
 * Drives one weapon tile in the gun shop. setItemType must be called before setItemIndex, because
 * setItemIndex looks up equitmentID in StoreItemData for that type. setItemSprite then reads
 * ItemFullData to set the picture and the lock flag. setItemStatus, setMoney, setItemName and
 * OnClick all branch on that lock flag. Clicking an unlocked tile slides the shared focus sprite
 * horizontally onto it.
 */
using UnityEngine;

[System.Serializable]
public class GunShopItem : MonoBehaviour
{
	
	public UISprite itemBackground;
	public UISprite itemSprite;
	
	public UISprite statusIcon;
	private int itemType;
	private int itemIndex;
	private int equitmentID;
	private bool isLock;
	private UISprite uiFocus;
	
	/// <summary>
	/// Indexed by (int)ItemStatus; two status values share the same owned board sprite.
	/// </summary>
	private string[] itemStatusName = new string[] {"board_weapon", "board_weapon_own", "board_weapon_own",  "board_weapon_lock"};
	private ItemStatus itemStatus = ItemStatus.Buy;
	
	public UISprite moneyIcon;
	public UILabel moneyText;
	/// <summary>
	/// Indexed by the MoneyIconType read from the ITEM_USE_COIN column: 0 gives the cash icon, 1
	/// the coin icon.
	/// </summary>
	private string[] moneyIconName = new string[] {"icon_cash_s", "icon_coin_s"};
	private MoneyIconType moneyIconType = MoneyIconType.Cash;
	
	//======
	void Start()
	{
	}
	
	public virtual void setItemSprite(UIAtlas itemAtlas)
	{
		// Needs equitmentID, so setItemIndex must already have run.
		string cSprite = LevelData.ItemFullData[itemType][equitmentID][LevelData.ITEM_LARGE_TEXTURE];
		itemSprite.atlas = itemAtlas;
		itemSprite.spriteName = cSprite;
		itemSprite.MakePixelPerfect();
		Vector3 spritePos = itemSprite.gameObject.transform.localPosition;
		// Moves the sprite slightly forward in z, relative to its parent, after MakePixelPerfect
		// has resized it.
		spritePos.z = -0.1f;
		itemSprite.gameObject.transform.localPosition = spritePos;
		
		// The item is locked when the ITEM_LOCKED column is "0"; any other value leaves it
		// unlocked.
		isLock = LevelData.ItemFullData[itemType][equitmentID][LevelData.ITEM_LOCKED]=="0"? true:false;
		
	}
	
	public virtual bool isLocked()
	{
		return isLock;
	}
	
	public virtual void setItemStatus(ItemStatus _itemStatus)
	{
		// A locked tile ignores the requested status and keeps its background; only the status
		// icon is hidden. The icon shows only for Equip.
		if(!isLock)
		{
			itemStatus = _itemStatus;
			itemBackground.spriteName = itemStatusName[(int)itemStatus];
			statusIcon.gameObject.SetActive(itemStatus == ItemStatus.Equip?true:false);
		}
		else
			statusIcon.gameObject.SetActive(false);
	}
	
	public virtual int getItemStatus()
	{
		return (int)itemStatus;
	}


	public virtual void setMoney()
	{
		if(!isLock)
		{
			// The ITEM_USE_COIN column is parsed as an integer and cast to the currency enum.
			int cUseCoinMoney = int.Parse(LevelData.ItemFullData[itemType][equitmentID][LevelData.ITEM_USE_COIN]);
			string cMoney = LevelData.ItemFullData[itemType][equitmentID][LevelData.ITEM_COST];
			moneyIconType = (MoneyIconType)cUseCoinMoney;
			
			moneyIcon.gameObject.SetActive(itemStatus == ItemStatus.Buy?true:false);
			moneyText.gameObject.SetActive(itemStatus == ItemStatus.Buy?true:false);
			if(itemStatus == ItemStatus.Buy)
			{
				moneyIcon.spriteName = moneyIconName[(int)moneyIconType];
				moneyText.text = cMoney;
				
				// Compares the player's balance in the matching currency with the displayed cost.
				// For example, a cash cost of 500 with 300 cash turns the price red.
				bool cEnough = false;
				if(moneyIconType == MoneyIconType.Cash)
					cEnough = ConstInstance.getPlayerCash() >= int.Parse(moneyText.text);
				else
					cEnough = ConstInstance.getPlayerCoin() >= int.Parse(moneyText.text);
				
				moneyText.color = cEnough? Color.white: Color.red;
			}
		}
		else
		{
			moneyIcon.gameObject.SetActive(false);
			moneyText.gameObject.SetActive(false);
		}
	}
	
	public virtual void setItemName()
	{
		if(!isLock)
		{
			string cITEM_ITEM_NAME = LevelData.ItemFullData[itemType][equitmentID][LevelData.ITEM_ITEM_NAME];
			
			// Writes the item name into the price label, so setItemName and setMoney overwrite
			// each other's text.
			moneyText.gameObject.SetActive(true);
			moneyText.text = cITEM_ITEM_NAME;
		}
		else
		{
			moneyText.gameObject.SetActive(false);
		}
	}
	
	public virtual int getMoneyIconType()
	{		return (int)moneyIconType;	}
	
	public virtual float getItemWidth()
	{
		return itemBackground.transform.localScale.x;
	}
	
	public virtual int setItemType(int type)
	{
		itemType = type;
		return 0;
	}
	public virtual int getItemType()
	{
		return itemType;
	}

	public virtual int setItemIndex(int index)
	{
		itemIndex = index;
		// Column 0 of the store row holds the equipment ID used to index ItemFullData.
		equitmentID = ConstInstance.StoreItemData[itemType][itemIndex][0];
		return 0;
	}

	public virtual int getItemIndex()
	{
		return itemIndex;
	}
	
	public virtual int getEquitmentID()
	{
		return equitmentID;
	}
	
	public virtual void setFocus(UISprite itemFocus)
	{
		uiFocus = itemFocus;
	}
	//--------------------------------------
	public virtual void setViewCamera(UIDraggableCamera viewCamera)
	{
		UIDragCamera tmpScript = this.GetComponent(typeof(UIDragCamera)) as UIDragCamera;
		tmpScript.draggableCamera = viewCamera;
	}
	public virtual void setButtonMessageTarget(GameObject gameObject)
	{
		UIButtonMessage buttonMessage = this.GetComponent(typeof(UIButtonMessage)) as UIButtonMessage;
		buttonMessage.target = gameObject;
	}
	
	//-----Callback Function-------
	public virtual void OnClick() {	OnClick(true);	}
	/// <summary>
	/// The parameterless OnClick plays the sound; passing false selects the tile silently. uiFocus
	/// must have been assigned through setFocus first.
	/// </summary>
	public virtual void OnClick(bool is_play_sound)
	{
		if(Debug.isDebugBuild) Debug.Log("GunShopItem OnClick");
		if(!isLock)
		{
			if(is_play_sound)
				ConstInstance.PlaySound(SoundType.Button);
			// Only x is taken from this tile, so the focus sprite keeps its own height and depth.
			Vector3 focusPos = uiFocus.gameObject.transform.position;
			focusPos.x = gameObject.transform.position.x;
			uiFocus.gameObject.transform.position = focusPos;
		}
		else if(is_play_sound)
		{
			ConstInstance.PlaySound(SoundIdx.Error);
		}
	}
}
