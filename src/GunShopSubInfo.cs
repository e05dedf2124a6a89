/*
 * Shows and sells ammo for one shop item. setLayout finds the item's equipment row, hides the
 * panel when that row's per-round cost is zero, and otherwise shows held/limit and the price of
 * filling up. doBuyAmmo writes the limit into the held count in ConstInstance.StoreItemData and
 * resets the labels; the caller charges getAmmoCost on its own.
 */
using UnityEngine;

public class GunShopSubInfo : MonoBehaviour 
{
	public UISprite AmmoSprite;
	public UILabel	AmmoText;
	
	public UIButton BuyButton;
	public UILabel	BuyText;

	private int		typeIndex;
	private int		itemIndex;
	private int		equitmentID;
	private int		ammoCost;
	/// <summary>
	/// The refill cost, kept until the next setLayout and read through getAmmoCost.
	/// </summary>
	private int		ammoBuyCost;
	
	public void setLayout(GunShopItem gunShopItem)	
	{
		// 顯式定義屬性，增加可讀性
		setLayout(gunShopItem.getItemType(), gunShopItem.getItemIndex());
	}
	
	
	public void setLayout(int _typeIndex, int _itemIndex)
	{
		typeIndex 		= 	_typeIndex;
		itemIndex		=	_itemIndex;
		// Element 0 of a StoreItemData entry links the shop item to its LevelData equipment row;
		// element 2 is the held ammo.
		equitmentID		=	ConstInstance.StoreItemData[ typeIndex ][ itemIndex ][0];
		
		// 判定[是否具有彈藥購置權]
		ammoCost		=	int.Parse( LevelData.ItemFullData[ typeIndex ][ equitmentID ][ LevelData.ITEM_SUBITEM_COST ] );
		
		gameObject.SetActive( ammoCost != 0);
		
		if(ammoCost!=0)
		{
			// 判定[彈藥圖示]
			AmmoSprite.spriteName     = LevelData.ItemFullData[ typeIndex ][ equitmentID ][ LevelData.ITEM_SUBITEM_TEXTURE ];
			
			// 判定[彈藥文字]
			// e.g. 120/120
			AmmoText.text 			=	ConstInstance.StoreItemData[ typeIndex ][ itemIndex ][ 2 ] 
											+ "/"
											+ LevelData.ItemFullData[ typeIndex ][ equitmentID ][ LevelData.ITEM_SUBITEM_LIMIT ];
			
			// 子彈
			
			ammoBuyCost 			=	ammoCost * ( int.Parse( LevelData.ItemFullData[ typeIndex ][ equitmentID ][ LevelData.ITEM_SUBITEM_LIMIT ])  
														- ConstInstance.StoreItemData[ typeIndex ][ itemIndex ][ 2 ] );
			
			// Example: cost 5, limit 120, held 100 gives 5 × 20 = 100. A full or overfull count
			// gives 0 or less, which disables the button and shows 0.
			BuyButton.isEnabled     =	ammoBuyCost>0;
			
			BuyText.text 			= 	""+ (ammoBuyCost<=0?0:ammoBuyCost);
			
			BuyText.color			=	ConstInstance.getPlayerCash() < ammoBuyCost?
											Color.red:
											Color.white;
		}
	}// end of setLayout()

	
	
	/*
	 * 
	 * 將目前（必要）的資訊存入
	 *
	*/
	public void doBuyAmmo()
	{
		/*
			記錄回去
		*/
		if(ammoCost!=0)
		{
			// Ammo is filled straight to the limit; there is no partial purchase.
			ConstInstance.StoreItemData[ typeIndex ][ itemIndex ][ 2 ]	=	int.Parse( LevelData.ItemFullData[ typeIndex ][ equitmentID ][ LevelData.ITEM_SUBITEM_LIMIT ] );
			
			/*--------------------
			
			介面改變
			
			--------------------*/
			AmmoText.text 			=	ConstInstance.StoreItemData[ typeIndex ][ itemIndex ][ 2 ] 
											+ "/"
											+ LevelData.ItemFullData[ typeIndex ][ equitmentID ][ LevelData.ITEM_SUBITEM_LIMIT ];
			
			BuyButton.isEnabled     =	false;
			
			BuyText.text			=	"0";
			
			BuyText.color			=	Color.white;
		}
	}
	
	
	
	public int getAmmoCost()
	{
		return ammoBuyCost;
	}
}
