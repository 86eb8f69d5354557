/*
 * A shop entry that displays a shelter, animal, machine, crop, feed, tree or bush, or product, and
 * can be dragged onto the map. Each ShowData method hides the entry on null; otherwise it sets ID,
 * unlock level and storage-capacity checking through ShowItem, and building entries return whether
 * they can be bought now. Starting a drag picks a prefab folder from the ID's prefix and
 * instantiates the prefab. The new object receives Drag.ConfirmMoveStart, and the shop is then
 * hidden for placed objects or has its canvas reset for items. While that drag lasts, each OnDrag
 * tells the camera controller the UI is moving.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemShop : DragUI
{
    public string ID;
    public Image icon;
    public Text tx_name;
    public Text tx_price;
    public Text tx_level;
    public Text tx_number;

    private int lv_unlock;
    /// <summary>
    /// When true, a missing or full center-storage entry locks the item, and the entry shows
    /// Current/Max.
    /// </summary>
    private bool isCheckMax;
    /// <summary>
    /// Only ShowDataProduct sets this, and product entries never start a drag.
    /// </summary>
    private bool isProduct;
    /// <summary>
    /// True only while a drag that created an object is in progress.
    /// </summary>
    private bool isDrag;

    #region ShowData
    public bool ShowDataShelter(SHELTER shelter)
    {
        // True means unlocked and below storage max; a null shelter hides the entry and returns
        // false.
        return shelter == null ? Hide() : ShowBuilding(shelter.ID, shelter.Name, shelter.Lv_UnLock, shelter.Price);
    }

    public bool ShowDataAnimal(ANIMAL animal)
    {
        return animal == null ? Hide() : ShowBuilding(animal.ID, animal.Name, animal.Lv_Unlock, animal.Price);
    }

    public bool ShowDataMachines(PRODUCTION production)
    {
        return production == null ? Hide() : ShowBuilding(production.ID, production.Name, production.Lv_Unlock, production.Price);
    }

    public void ShowDataCrop(CROP crop)
    {
        if (crop == null)
        {
            Hide();
            return;
        }
        ShowItem(crop.ID, crop.Name, crop.Lv_UnLock, false);
        ShowNumberStorage();
    }

    public void ShowDataFeed(ANIMAL animal)
    {
        if (animal == null)
        {
            Hide();
            return;
        }
        // Feed uses unlock level 0 and skips the capacity check, so it is unlocked at any level of
        // 0 or more.
        ShowItem(animal.IDFeed, animal.NameFeed, 0, false);
        ShowNumberStorage();
    }

    public void SHowDataTreeAndBush(CROP crop)
    {
        if (crop == null)
        {
            Hide();
            return;
        }
        ShowItem(crop.ID, crop.Name, crop.Lv_UnLock, false);
        // Trees and bushes show a gold price instead of a stock count.
        ShowPrice(crop.Gold);
    }

    public void ShowDataProduct(PRODUCT product, Sprite sprite)
    {
        if (product == null)
        {
            Hide();
            return;
        }
        ShowItem(product.ID, product.Name, product.Lv_UnLock, false);
        // This must follow ShowItem, which clears the flag; the given sprite then replaces the
        // icon ShowItem looked up.
        isProduct = true;
        if (icon != null)
        {
            icon.sprite = sprite;
        }
    }

    bool Hide()
    {
        gameObject.SetActive(false);
        return false;
    }

    bool ShowBuilding(string _ID, string _name, int _lv_unlock, int price)
    {
        ShowItem(_ID, _name, _lv_unlock, true);
        ShowPrice(price);
        // Example: unlock level 5 at player level 3 returns false, and so does an unlocked
        // building whose storage reads 2/2.
        return !IsLock();
    }

    void ShowItem(string _ID, string _name, int _lv_unlock, bool _isCheckMax)
    {
        gameObject.SetActive(true);
        ID = _ID;
        lv_unlock = _lv_unlock;
        isCheckMax = _isCheckMax;
        isProduct = false;
        bool isLock = IsLock();
        if (icon != null)
        {
            icon.sprite = Configuration.Instance.GetIconProduct(ID);
            // Locked entries are drawn at half brightness.
            icon.color = isLock ? new Color(0.5f, 0.5f, 0.5f, 1) : Color.white;
        }
        if (tx_name != null)
        {
            tx_name.text = _name;
        }
        if (tx_level != null)
        {
            tx_level.text = DataManager.Instance.GetContent(1) + " " + lv_unlock;
            // The level label shows only while the level still locks the item.
            tx_level.gameObject.SetActive(lv_unlock > GameManager.Instance.Level);
        }
        if (isCheckMax && tx_number != null)
        {
            CENTERSTORAGE centerstorage = DataManager.Instance.GetCenterstorage(ID);
            tx_number.text = centerstorage == null ? string.Empty : centerstorage.Current + "/" + centerstorage.Max;
        }
    }

    void ShowPrice(int price)
    {
        if (tx_price != null)
        {
            tx_price.text = price.ToString();
        }
    }

    void ShowNumberStorage()
    {
        if (tx_number == null)
        {
            return;
        }
        CENTERSTORAGE centerstorage = DataManager.Instance.GetCenterstorage(ID);
        tx_number.text = centerstorage == null ? "0" : centerstorage.Current.ToString();
    }

    bool IsLock()
    {
        if (lv_unlock > GameManager.Instance.Level)
        {
            return true;
        }
        if (isCheckMax)
        {
            CENTERSTORAGE centerstorage = DataManager.Instance.GetCenterstorage(ID);
            // A missing entry counts as locked, so a building with no center-storage row cannot be
            // bought.
            return centerstorage == null || centerstorage.Current >= centerstorage.Max;
        }
        return false;
    }
    #endregion

    #region Drag
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        isDrag = false;
        // Products, empty IDs and locked entries leave isDrag false and start nothing.
        if (isProduct || string.IsNullOrEmpty(ID) || IsLock())
        {
            return;
        }
        if (ID == "Harvest")
        {
            isDrag = CreateItem(NameItemResources.Item, "Harvest", false);
        }
        else if (ID.StartsWith("FC") || ID.StartsWith("P") || ID.StartsWith("G"))
        {
            // Instantiate copies component fields, so setting the ID on the prefab asset gives the
            // copy made in CreateItem the same ID.
            GameObject prefab = Constant.GetItem(NameItemResources.Item.ToString(), "ItemDrag") as GameObject;
            if (prefab != null)
            {
                prefab.GetComponent<ItemDrag>().ID = ID;
            }
            isDrag = CreateItem(NameItemResources.Item, "ItemDrag", false);
        }
        else
        {
            // Earlier branches have already taken FC, P and G, so F here means a machine; an ID
            // matching no prefix leaves isDrag false.
            if (ID.StartsWith("TC") || ID.StartsWith("BC"))
                isDrag = CreateItem(NameItemResources.TreeAndBush, ID, true);
            else if (ID.StartsWith("M"))
                isDrag = CreateItem(NameItemResources.Shelter, ID, true);
            else if (ID.StartsWith("A"))
                isDrag = CreateItem(NameItemResources.Animal, ID, false);
            else if (ID.StartsWith("F"))
                isDrag = CreateItem(NameItemResources.Machine, ID, true);
            // Placed objects hide the whole shop, while dragged items only reset its canvas below.
            if (isDrag)
            {
                ShopController.Instance.HideShop();
            }
            return;
        }
        if (isDrag)
        {
            ShopController.Instance.ResetCanvas();
        }
    }

    bool CreateItem(NameItemResources folder, string namePrefab, bool isRound)
    {
        GameObject prefab = Constant.GetItem(folder.ToString(), namePrefab) as GameObject;
        // A missing prefab is logged and returns false, so no drag starts.
        if (prefab == null)
        {
            Debug.Log("Không có prefab " + folder + "/" + namePrefab);
            return false;
        }
        GameObject tmp = Instantiate(prefab);
        tmp.GetComponent<Drag>().ConfirmMoveStart(isRound);
        return true;
    }

    public override void OnDrag(PointerEventData data)
    {
        if (isDrag)
        {
            CameraController.Instance.SetUIMove();
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }
    #endregion
}
