using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the order board: six order slots, the selected order's products, and buying, skipping or
/// deleting orders through DataManager.
/// </summary>
public class OrderManager : GenericSingletonClass<OrderManager>
{
    public ItemOrder[] grid_itemorder;
    public ItemOrderProduct[] grid_itemorderProduct;
    [Header("UI Order")]
    public GameObject[] gridorder;
    public GameObject order;
    public GameObject buyorder;
    public GameObject resources;
    public GameObject dialogProduct;
    public Text tx_Name;
    public Text tx_Content;
    public Text tx_Time;
    public Text tx_time;
    public Text tx_Location;
    public Text tx_gold;
    public Text tx_exp;
    public Text tx_dialogBuyOrder;
    public Image iconLocation;
    public Button bt_Buy;
    public Button bt_BuyOrder;
    public Button bt_DeleteOder;
    private List<INGAMEORDER> ls_ingamorder = new List<INGAMEORDER>();
    private ItemOrder itemOrderCurrent;
    public Trucks truck;

    private void Start()
    {
        ls_ingamorder = DataManager.Instance.GetAllOrder();
        bt_Buy.onClick.AddListener(BuyProduct);
        bt_BuyOrder.onClick.AddListener(BuyOrder);
        bt_DeleteOder.onClick.AddListener(DeleteOrder);
        Init();
    }
    private void Update()
    {
        // Runs every frame, so while the truck STATE is 1 the buy button stays hidden even after
        // ConfirmItemOrder turns it on.
        if (truck.TRUCK.STATE == 1)
        {
            bt_Buy.gameObject.SetActive(false);
        }
    }
    public void Init()
    {
        // Expects at least six orders and six grid entries in every array, or indexing throws.
        for (int i = 0; i < 6; i++)
        {
            grid_itemorder[i].Init(ls_ingamorder[i]);
        }
        // Re-shows the current selection so the detail panel reflects the refreshed order data.
        ConfirmFirstItemOrder();
    }
    /// <summary>
    /// Detail view for an active order: mirrors each slot's background and tick into gridorder and
    /// lists the order's products.
    /// </summary>
    public void ConfirmItemOrder(ItemOrder itemorder)
    {
        itemOrderCurrent = null;
        itemOrderCurrent = itemorder;
        for (int i = 0; i < 6; i++)
        {
            grid_itemorderProduct[i].gameObject.SetActive(false);
            gridorder[i].SetActive(grid_itemorder[i].BackgroundEnabled.activeSelf);
            gridorder[i].transform.GetChild(0).gameObject.SetActive(grid_itemorder[i].Tick.activeSelf);
            // Only the first six products can be shown, and entries past the order's product count
            // stay hidden.
            if (i < itemorder.IDProduct.Count)
            {
                grid_itemorderProduct[i].gameObject.SetActive(true);
                grid_itemorderProduct[i].Ini(itemorder.IDProduct[i], itemorder.Current[i], itemorder.Number[i]);
            }
        }
        resources.SetActive(true);
        tx_time.gameObject.SetActive(false);
        buyorder.SetActive(false);
        bt_BuyOrder.gameObject.SetActive(false);
        bt_DeleteOder.gameObject.SetActive(true);
        // Buying is offered only while the truck's GOLD is 0.
        if (truck.TRUCK.GOLD == 0)
        {
            bt_Buy.gameObject.SetActive(true);
        }
        else
        {
            bt_Buy.gameObject.SetActive(false);
        }
        tx_Location.text = itemorder.tx_Location.text;
        tx_gold.text = itemorder.tx_Gold.text;
        tx_exp.text = itemorder.tx_Exp.text;
        // TT picks the location icon, and index 6 is the one the waiting view uses.
        iconLocation.sprite = Configuration.Instance.sprite_icon_location_order[itemorder.order.TT];
    }
    /// <summary>
    /// Detail view for a waiting order: shows the countdown and the gem-skip button in place of
    /// products, buy and delete.
    /// </summary>
    public void ConfirmItemOrder(TimeSet timeset, ItemOrder itemorder)
    {
        itemOrderCurrent = null;
        itemOrderCurrent = itemorder;
        resources.SetActive(false);
        tx_time.gameObject.SetActive(true);
        buyorder.SetActive(true);
        bt_DeleteOder.gameObject.SetActive(false);
        bt_Buy.gameObject.SetActive(false);
        bt_BuyOrder.gameObject.SetActive(true);
        tx_Location.text = DataManager.Instance.GetContent(26);
        tx_dialogBuyOrder.text = DataManager.Instance.GetContent(25);
        iconLocation.sprite = Configuration.Instance.sprite_icon_location_order[6];
        // TimeOrder on this text re-reads the TimeSet once per second.
        tx_time.GetComponent<TimeOrder>().timeset = timeset;
        for (int i = 0; i < 6; i++)
        {
            grid_itemorderProduct[i].gameObject.SetActive(false);
        }
    }
    public void ShowUIOrder()
    {
        Init();
        order.SetActive(true);
    }
    private void ConfirmFirstItemOrder()
    {
        // Keeps the previous selection across refreshes and falls back to slot 0 when nothing is
        // selected yet. ACTIVE 0 picks the waiting view.
        if (itemOrderCurrent != null)
        {
            if (itemOrderCurrent.ingamorder.ACTIVE == 0)
            {
                ConfirmItemOrder(itemOrderCurrent.timeset, itemOrderCurrent);
            }
            else
            {
                ConfirmItemOrder(itemOrderCurrent);
            }
        }
        else
        {
            if (grid_itemorder[0].ingamorder.ACTIVE == 0)
            {
                ConfirmItemOrder(grid_itemorder[0].timeset, grid_itemorder[0]);
            }
            else
            {
                ConfirmItemOrder(grid_itemorder[0]);
            }
        }
    }
    private void BuyProduct()
    {
        // When the order can't be filled yet, open the shortfall dialog and pass
        // UserDiamondBuyOrder as its callback instead of delivering.
        if (!itemOrderCurrent.IsBuy)
        {
            List<int> listNumberMissing = new List<int>();
            for (var i = 0; i < itemOrderCurrent.IDProductWaiting.Count; i++)
            {
                CENTERSTORAGE centerstorageQuest = DataManager.Instance.GetCenterstorage(itemOrderCurrent.IDProductWaiting[i]);
                // Shortfall is required minus stored, e.g. need 5 and have 2 gives 3. This can be
                // zero or negative for products already covered.
                listNumberMissing.Add(itemOrderCurrent.NumberWaiting[i] - centerstorageQuest.Current);
            }
            UIController.Instance.ShowDialog(DataManager.Instance.GetContent(28), DataManager.Instance.GetContent(29), itemOrderCurrent.IDProductWaiting, itemOrderCurrent.GemWaiting, listNumberMissing,UserDiamondBuyOrder);
            return;
        }
        else
        {
            Debug.Log("vuot qua return");
        }
        order.SetActive(false);
        // Take each product out of storage and play its effect at the truck.
        for (var i = 0; i < itemOrderCurrent.IDProduct.Count; i++)
        {
            DataManager.Instance.UpdateCenterStorage(itemOrderCurrent.IDProduct[i], -itemOrderCurrent.Number[i]);
            PoolManager.Instance.EffectSeed(itemOrderCurrent.IDProduct[i], truck.transform.position, itemOrderCurrent.Number[i]);
        }
        // The truck pays double the order's totals, e.g. 40 gold and 10 exp become 80 and 20.
        truck.GoBuyProduct(itemOrderCurrent.totalGold * 2, itemOrderCurrent.totalExp * 2);
        // DataManager replaces the order with this ST and returns the new list, and Init then
        // rebinds the slots from it.
        ls_ingamorder = DataManager.Instance.UpdateOrder(itemOrderCurrent.ingamorder.ST);
        Init();


        Achievements.Instance.TruckDeliveries();
        Achievements.Instance.TurbTrucker();
    }
    /// <summary>
    /// Same delivery as BuyProduct, run from the shortfall dialog's callback.
    /// </summary>
    void UserDiamondBuyOrder(string s)
    {
        order.SetActive(false);
        for (var i = 0; i < itemOrderCurrent.IDProduct.Count; i++)
        {
            Debug.Log(itemOrderCurrent.Number[i]);
            DataManager.Instance.UpdateCenterStorage(itemOrderCurrent.IDProduct[i], -itemOrderCurrent.Number[i]);
            PoolManager.Instance.EffectSeed(itemOrderCurrent.IDProduct[i], truck.transform.position, itemOrderCurrent.Number[i]);
        }
        truck.GoBuyProduct(itemOrderCurrent.totalGold * 2, itemOrderCurrent.totalExp * 2);
        ls_ingamorder = DataManager.Instance.UpdateOrder(itemOrderCurrent.ingamorder.ST);
        Init();
    }
    private void DeleteOrder()
    {
        ls_ingamorder = DataManager.Instance.DeleteOrder(itemOrderCurrent.ingamorder.ST);
        Init();
    }
    public void UpdateOrder(int ST)
    {
        ls_ingamorder = DataManager.Instance.UpdateOrder(ST);
        Init();
    }
    /// <summary>
    /// Costs 3 gems, and nothing changes when UpdateGem refuses the charge.
    /// </summary>
    public void BuyOrder()
    {
        if (!GameManager.Instance.UpdateGem(-3))
        {
            return;
        }
        DataManager.Instance.UpdateOrder(itemOrderCurrent.ingamorder.ST);
        Init();
    }
    /// <summary>
    /// Tooltip 2.5 units above pos. The ID is tried as a crop, good and product, and each match
    /// overwrites the text.
    /// </summary>
    public void ShowDialog(string ID, Vector2 pos)
    {

        dialogProduct.SetActive(true);
        dialogProduct.transform.position = new Vector2(pos.x, pos.y + 2.5f);
        CROP crop = DataManager.Instance.GetCrop(ID);
        GOOD good = DataManager.Instance.GetGood(ID);
        PRODUCT product = DataManager.Instance.GetProductByID(ID);
        if (crop != null)
        {
            string timecampaign = CovertTime(crop.Duration);
            Content(
                crop.Name,
                DataManager.Instance.GetContent(48)
                + " " + timecampaign,
                timecampaign);
        }
        if (good != null)
        {
            ANIMAL animal = DataManager.Instance.GetAnimalGood(good.ID);
            string time = CovertTime(animal.Duration);
            Content(
                good.Name,
                DataManager.Instance.GetContent(50)
                + " " + animal.Name,
                time);
        }
        if (product != null)
        {
            PRODUCTION production = DataManager.Instance.GetProduction(product.IDP);
            string time = CovertTime(product.Duration);
            Content(
                product.Name,
                DataManager.Instance.GetContent(49)
                + " " + production.Name,
                time);
        }
    }
    private void Content(
        string Name,
        string Content,
        string Time
        )
    {
        tx_Name.text = Name;
        tx_Content.text = Content;
        tx_Time.text = Time;
    }
    /// <summary>
    /// Takes minutes and drops only zero leading units, e.g. 1500 gives 1 day 1 hour 0 minutes and
    /// 75 gives 1 hour 15 minutes.
    /// </summary>
    string CovertTime(int time)
    {
        string day = DataManager.Instance.GetContent(43);
        string hours = DataManager.Instance.GetContent(44);
        string minutes = DataManager.Instance.GetContent(45);
        string display = string.Empty;
        int dd = time / 1440;
        int HH = (time - dd * 1440) / 60;
        int mm = time - dd * 24 * 60 - HH * 60;

        if (dd != 0)
        {
            display = dd + " " + day + " " + HH + " " + hours + " " + mm + " " + minutes;
        }
        else if (HH != 0)
        {
            display = HH + " " + hours + " " + mm + " " + minutes;
        }
        else
        {
            display = mm + " " + minutes;
        }
        return display;
    }
    public void DisDialog()
    {
        dialogProduct.SetActive(false);
    }
}
