/*
 * Builds and runs a tabbed, horizontally scrolling item list for a shop or try-out screen. Start
 * sizes the per-tab arrays from itemAtlas and picks each tab's starting selection. createItems
 * then makes one prefab instance per row of ConstInstance.StoreItemData, and setTabItemView shows
 * the active tab. Each item gets this object as its button message target, and OnClickTab and
 * OnClickItem update the per-tab selection, the info panel and, in shop mode, the character model.
 * The gunShopItem field is shared working state: createItems sets it before setItemProperty reads
 * it, and later it holds the item that getEquitmentID reports.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class GunShopItemHandler : MonoBehaviour
{
    public UIAtlas[] itemAtlas;
    public GameObject[] itemsGroupRoot;
    public GameObject gunShopItemPrefab;
    public UISprite itemFocus;
    public UIDraggableCamera viewCamera;
    public TabHandler tabHandler;
    public GunShopMainInfo gunshopMainInfo;
    public GunShopSubInfo gunshopSubInfo;
    public UIButton arrowLeft;
    public UIButton arrowRight;
    /// <summary>
    /// One inner Array per tab, each holding that tab's item GameObjects in item-index order.
    /// </summary>
    private Array itemsGroup;
    /// <summary>
    /// Selected item index per tab, kept while other tabs are shown.
    /// </summary>
    private int[] currentItemIndex;
    private GunShopItem gunShopItem;
    /// <summary>
    /// -1 means no tab has been shown yet, so the first setTabItemView always runs and skips saving
    /// a camera position.
    /// </summary>
    private int currentTabIndex = -1;
    public float item_width = 160;
    private float viewCameraBasePos;
    /// <summary>
    /// Camera x remembered per tab and restored when that tab is shown again.
    /// </summary>
    private float[] viewCameraPos;
    /// <summary>
    /// Number of items that fit across the screen.
    /// </summary>
    private int item_column;
    public CharacterControl characterCtlScript;
    public bool isGunShop = true;
    private int itemTypeCount;
    /// <summary>
    /// True only when the last unlocked click hit the item that was already selected.
    /// </summary>
    private bool checkDoubleClick;
    /// <summary>
    /// Stays false during Start's first setTabItemView, so that initial auto-selection calls
    /// OnClick with false.
    /// </summary>
    private bool isCanPlaySound;

    public virtual void Start()
    {
        this.itemTypeCount = this.itemAtlas.Length;
        this.itemsGroup = new Array(this.itemTypeCount);
        this.currentItemIndex = new int[this.itemTypeCount];
        this.viewCameraPos = new float[this.itemTypeCount];
        this.viewCameraBasePos = this.viewCamera.transform.localPosition.x;
        // For example, a screen width of 800 with item_width 160 gives 5 columns.
        this.item_column = Mathf.FloorToInt(Screen.width / this.item_width);
        for (int i = 0; i < this.itemTypeCount; i++)
        {
            // The training flag applies only to the currently selected tab. It is cleared on first
            // use, so the remaining tabs and later Starts fall to the other branches.
            if (this.isGunShop && (i == this.tabHandler.getTabIndex()) && ConstInstance.openTrainingfromStore)
            {
                ConstInstance.openTrainingfromStore = false;
                this.currentItemIndex[i] = ConstInstance.GunShopTryItemIndex[i];
            }
            else if (this.isGunShop)
            {
                this.currentItemIndex[i] = ConstInstance.playerInfo.EquipmentIndex[i];
            }
            else
            {
                this.currentItemIndex[i] = ConstInstance.GunShopTryItemIndex[i];
            }
            if (Debug.isDebugBuild)
            {
                Debug.Log("currentItemIndex[i]=" + this.currentItemIndex[i]);
            }
            // If the selected item lies beyond the first screenful, the camera starts scrolled so
            // that item is at the left edge. Index 7 with 5 columns gives base + 1120, while index
            // 3 keeps the base position.
            this.viewCameraPos[i] = this.viewCameraBasePos + ((this.currentItemIndex[i] >= this.item_column) ? (this.currentItemIndex[i] * this.item_width) : 0);
        }
        this.setAllItems();
        this.setTabItemView();
        this.isCanPlaySound = true;
    }

    public virtual void setAllItems()
    {
        for (int i = 0; i < this.itemTypeCount; i++)
        {
            this.createItems(i);
        }
    }

    public virtual void createItems(int tabIndex)
    {
        // One item is made per row of StoreItemData for this tab. Column 1 of a row is read as the
        // status and column 0 as the id of tab 3.
        int itemCount = ConstInstance.StoreItemData[tabIndex].Length;
        this.itemsGroup[tabIndex] = new Array(itemCount);
        GameObject itemObject = null;
        for (int i = 0; i < itemCount; i++)
        {
            itemObject = Instantiate(this.gunShopItemPrefab) as GameObject;
            itemObject.SetActive(true);
            itemObject.name = "Item_" + tabIndex + "_" + i;
            itemObject.transform.parent = this.itemsGroupRoot[tabIndex].transform;
            // Position and scale are reset after reparenting, then x is set so item i sits at i *
            // item_width, e.g. item 3 at 480.
            itemObject.transform.localPosition = Vector3.zero;
            itemObject.transform.localScale = Vector3.one;
            Vector3 localPosition = itemObject.transform.localPosition;
            localPosition.x = i * this.item_width;
            itemObject.transform.localPosition = localPosition;
            // Kept in the field because the two-argument setItemProperty works on
            // this.gunShopItem.
            this.gunShopItem = itemObject.GetComponent(typeof(GunShopItem)) as GunShopItem;
            this.gunShopItem.setFocus(this.itemFocus);
            this.gunShopItem.setViewCamera(this.viewCamera);
            this.gunShopItem.setButtonMessageTarget(this.gameObject);
            this.gunShopItem.setItemType(tabIndex);
            this.gunShopItem.setItemIndex(i);
            this.setItemProperty(tabIndex, i);
            (this.itemsGroup[tabIndex] as Array)[i] = itemObject;
        }
    }

    public virtual void setItemProperty(int tabIndex, int itemIndex)
    {
        // This form assumes gunShopItem already points at the item, as it does inside createItems.
        this.setItemProperty(tabIndex, itemIndex, false);
    }

    public virtual void setItemProperty(int tabIndex, int itemIndex, bool resetItemObject)
    {
        // With resetItemObject set, the item is looked up in itemsGroup, so an already created
        // item can be refreshed.
        if (resetItemObject)
        {
            this.gunShopItem = ((this.itemsGroup[tabIndex] as Array)[itemIndex] as GameObject).GetComponent(typeof(GunShopItem)) as GunShopItem;
        }
        this.gunShopItem.setItemSprite(this.itemAtlas[tabIndex]);
        if (this.isGunShop)
        {
            // Shop mode shows the status from column 1 and the price; the other mode shows only
            // the name.
            this.gunShopItem.setItemStatus((ItemStatus) ConstInstance.StoreItemData[tabIndex][itemIndex][1]);
            this.gunShopItem.setMoney();
        }
        else
        {
            this.gunShopItem.setItemName();
        }
    }

    public virtual void setTabItemView()
    {
        // Does nothing when the tab has not changed.
        if (this.currentTabIndex != this.tabHandler.getTabIndex())
        {
            if (this.currentTabIndex != -1)
            {
                // Saves the outgoing tab's scroll position before switching.
                this.viewCameraPos[this.currentTabIndex] = this.viewCamera.transform.localPosition.x;
            }
            this.currentTabIndex = this.tabHandler.getTabIndex();
            for (int i = 0; i < this.itemsGroupRoot.Length; i++)
            {
                this.itemsGroupRoot[i].SetActive(i == this.currentTabIndex);
            }
            // Reselects the tab's remembered item, which also sets gunShopItem for getEquitmentID.
            this.gunShopItem = ((this.itemsGroup[this.currentTabIndex] as Array)[this.currentItemIndex[this.currentTabIndex]] as GameObject).GetComponent(typeof(GunShopItem)) as GunShopItem;
            this.gunShopItem.OnClick(this.isCanPlaySound);
            if (this.gunshopMainInfo)
            {
                this.gunshopMainInfo.setLayout(this.gunShopItem);
            }
            Vector3 localPosition = this.viewCamera.transform.localPosition;
            localPosition.x = this.viewCameraPos[this.currentTabIndex];
            this.viewCamera.transform.localPosition = localPosition;
            this.viewCamera.Press(true);
            if (this.arrowLeft && this.arrowRight)
            {
                // Arrows are shown only when the tab holds more items than fit on screen.
                bool activeState = (this.itemsGroup[this.currentTabIndex] as Array).length > this.item_column;
                TabArrowHandler.instance.showArrow(activeState);
                if (activeState)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("currentItemIndex=" + this.currentItemIndex[this.currentTabIndex]);
                    }
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("length=" + (this.itemsGroup[this.currentTabIndex] as Array).length);
                    }
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("item_column=" + this.item_column);
                    }
                    // The right arrow shows while the index is below length minus columns; with 12
                    // items and 5 columns that is index 0 to 6. The left arrow shows from index 5,
                    // matching the scrolled start in Start.
                    this.arrowRight.gameObject.SetActive(this.currentItemIndex[this.currentTabIndex] < ((this.itemsGroup[this.currentTabIndex] as Array).length - this.item_column));
                    this.arrowLeft.gameObject.SetActive(this.currentItemIndex[this.currentTabIndex] >= this.item_column);
                }
            }
        }
    }

    public virtual void OnClickTab(GameObject gameObject)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("GunShopItemHandler OnClickTab");
        }
        this.setTabItemView();
    }

    public virtual void OnClickItem(GameObject gameObject)
    {
        GunShopItem gunShopItem = gameObject.GetComponent(typeof(GunShopItem)) as GunShopItem;
        if (Debug.isDebugBuild)
        {
            Debug.Log("GunShopItemHandler OnClickItem - getItemType():" + gunShopItem.getItemType() + " ,getEquitmentID():" + gunShopItem.getEquitmentID());
        }
        // A locked item changes nothing except clearing the double-click flag.
        if (gunShopItem.isLocked())
        {
            this.checkDoubleClick = false;
            if (Debug.isDebugBuild)
            {
                Debug.Log("GunShopItemHandler OnClickItem - Item Locked!");
            }
        }
        else
        {
            this.gunShopItem = gunShopItem;
            // Compared before the index is overwritten, so a second click on the same item reads
            // as a double click through isDoubleClick.
            this.checkDoubleClick = this.gunShopItem.getItemIndex() == this.currentItemIndex[this.currentTabIndex];
            this.currentItemIndex[this.currentTabIndex] = this.gunShopItem.getItemIndex();
            if (this.gunshopMainInfo)
            {
                this.gunshopMainInfo.setLayout(this.gunShopItem);
            }
            if (this.isGunShop && this.characterCtlScript)
            {
                // Tab type 3 rebuilds the character model from LevelData using column 0 of the
                // item's row. Other types change the weapon and animator.
                if (this.gunShopItem.getItemType() == 3)
                {
                    string[] characterData = LevelData.getCharacterData(ConstInstance.StoreItemData[3][this.gunShopItem.getItemIndex()][0]);
                    this.characterCtlScript.createCharacterModel(characterData[0], UnityBuiltins.parseInt(characterData[1]), UnityBuiltins.parseInt(characterData[2]));
                }
                else
                {
                    this.characterCtlScript.setAnimatorControllerAndWeapon(this.gunShopItem.getItemType(), this.gunShopItem.getEquitmentID(), this.gunShopItem.getItemIndex());
                }
            }
        }
    }

    public virtual bool isDoubleClick()
    {
        return this.checkDoubleClick;
    }

    public virtual int getTabIndex()
    {
        return this.currentTabIndex;
    }

    public virtual int getItemIndex()
    {
        // Needs a tab to have been shown; while currentTabIndex is still -1 this indexing fails.
        return this.currentItemIndex[this.currentTabIndex];
    }

    public virtual int[] getCurrentItemIndex()
    {
        // Returns the live array, not a copy, so changes by callers affect the selections.
        return this.currentItemIndex;
    }

    public virtual int getEquitmentID()
    {
        // Reports the item most recently stored in gunShopItem by creation, tab switching or an
        // unlocked click.
        return this.gunShopItem.getEquitmentID();
    }
}
