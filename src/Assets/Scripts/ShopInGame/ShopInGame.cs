/*
 * Runs an in-game shop whose stock of ten random entries is renewed every 90 minutes, counted from
 * a timestamp kept in PlayerPrefs. OnEnable loads or creates that timestamp and fills the slot
 * views. It then starts CaculatorTime, a one-second ticker that shows the countdown and renews the
 * stock when the time runs out. Buying and restocking both go through the shared shopingamecurrent
 * field, which is set by the slot's call before the matching confirm action reads it. NewAddItem
 * lets the player pay gems to renew the stock early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopInGame : GenericSingletonClass<ShopInGame>
{
    [Header("UI")]
    public GameObject panelShopingame;
    public Text tx_timeremaining;
    public GameObject panelConfirmBuy;
    public Button btbuy;
    public Text tx_number;
    public Text tx_gold;
    public Image icon;
    //Restock
    public GameObject panelConfirmStock;
    public Text tx_title;
    public Button bt_stock;
    //New Item
    public Button bt_newitem;
    //effect
    public GameObject Effect;
    public Image icon_effect;
    [Header("Field")]
    public List<ItemShopIngame> ls_itemshopingame;
    public SHOPINGAME shopingamecurrent;
    /// <summary>
    /// Start of the current 90-minute stock period, mirrored in PlayerPrefs under N_Date.
    /// </summary>
    private DateTime datetime;
    private string time_remaining;
    private List<SHOPINGAME> ls_shopingame;
    private string N_Date = "DateTime_ShopIngame";
    private void Awake()
    {
        // Keeps the base class's Awake behaviour, which this method would otherwise hide.
        base.Awake();
        btbuy.onClick.AddListener(OnBuy);
        bt_stock.onClick.AddListener(OnStock);
        bt_newitem.onClick.AddListener(NewAddItem);
    }
    private void OnEnable()
    {
        // On the first run, stock is generated and the current time is stored, so the first period
        // starts now.
        if (!PlayerPrefs.HasKey(N_Date))
        {
            ChangedItem();
            PlayerPrefs.SetString(N_Date, DateTime.Now.ToString());
            PlayerPrefs.Save();
            // Reading the value back from the saved string makes the in-memory time match the
            // stored one, because DateTime.ToString() drops fractions of a second.
            datetime = DateTime.Parse(PlayerPrefs.GetString(N_Date));
        }
        else
        {
            datetime = DateTime.Parse(PlayerPrefs.GetString(N_Date));
        }
        ShowItemShop();
        InvokeRepeating("CaculatorTime", 0, 1f);
    }
    public void ShowShopIngame()
    {
        if (CameraController.Instance.CheckCamera() || CameraController.Instance.GetSpeed())
        {
            return;
        }
        if (MoveBuilding.Instance.GetIsDrag)
        {
            return;
        }
        // Below level 6 only a notice is shown, built from content text followed by " 6".
        if (GameManager.Instance.Level < 6)
        {
            string noticelevel = DataManager.Instance.GetContent(1) + " 6";
            UIController.Instance.ShowDialog(noticelevel);
            return;
        }
        ShopController.Instance.ResetCanvas();
        panelShopingame.SetActive(true);
        panelShopingame.SetActive(true);
    }
    private void ShowItemShop()
    {
        // The i-th stored record goes to the i-th slot view, so the stored list must have at least
        // as many entries as there are slots.
        List<SHOPINGAME> ls_shopingame = DataManager.Instance.GetAllShopInGame();
        Debug.Log(ls_itemshopingame.Count);
        for (var i = 0; i < ls_itemshopingame.Count; i++)
        {
            ls_itemshopingame[i].Init(ls_shopingame[i]);
        }
    }
    public void CaculatorTime()
    {
        // Example: with a stored start of 10:00 and a current time of 11:00, the end is 11:30 and
        // ts is 30 minutes.
        DateTime dt = datetime.AddMinutes(90);
        TimeSpan ts = dt.Subtract(DateTime.Now);
        // Only whole minutes count. At ts = -0:00:30 minutesLeft is 0 and nothing happens. At
        // -0:01:00 it is -1, so the stock is renewed and the period restarts at the current time.
        int minutesLeft = ts.Days * 24 * 60 + ts.Hours * 60 + ts.Minutes;
        if (minutesLeft < 0)
        {
            datetime = DateTime.Now;
            PlayerPrefs.SetString(N_Date, DateTime.Now.ToString());
            PlayerPrefs.Save();
            ChangedItem();
            ShowItemShop();
        }
        // Hours and minutes, each followed by a content text, form the countdown string.
        time_remaining = string.Format(
                       "{0}:{1}",
                       ts.Hours + " " + DataManager.Instance.GetContent(44),
                       ts.Minutes + " " + DataManager.Instance.GetContent(45));
        tx_timeremaining.text = DataManager.Instance.GetContent(55) + " " + time_remaining;
    }
    /// <summary>
    /// Builds ten random stock entries from the catalogue for the player's current level. The
    /// entries go into four parallel lists of ID, quantity, gold and gem that line up by index.
    /// </summary>
    private void ChangedItem()
    {
        int level = GameManager.Instance.Level;
        List<string> ListID = new List<string>();
        List<int> ListNumber = new List<int>();
        List<int> List_gold = new List<int>();
        List<int> List_gem = new List<int>();
        List<CROP> crop = DataManager.Instance.GetCrop(level);
        List<GOOD> good = DataManager.Instance.GetAllGood(level);
        List<PRODUCT> product = DataManager.Instance.GetAllProduct(level);
        List<SUPPLIES> supplies = DataManager.Instance.GetSupplies();

        for (int i = 0; i < 10; i++)
        {
            // The integer Random.Range excludes its upper bound, so tyle is 0 to 3. Each value has
            // a case, so every pass adds exactly one item to each list.
            int tyle = UnityEngine.Random.Range(0, 4);
            // The quantity is 1 to 9.
            int number = UnityEngine.Random.Range(1, 10);
            int typegold = 0;
            ListNumber.Add(number);
            switch (tyle)
            {
                case 0:
                    int rdCROP = UnityEngine.Random.Range(0, crop.Count);
                    Debug.Log(crop.Count);
                    ListID.Add(crop[rdCROP].ID);
                    typegold = crop[rdCROP].Gold;
                    List_gold.Add(typegold);
                    List_gem.Add(crop[rdCROP].Gem);
                    break;
                case 1:
                    int rdGOOD = UnityEngine.Random.Range(0, good.Count);
                    Debug.Log(rdGOOD);
                    ListID.Add(good[rdGOOD].ID);
                    // Goods are priced at their PriceMax, crops at Gold and products at Price.
                    typegold = good[rdGOOD].PriceMax;
                    List_gold.Add(typegold);
                    List_gem.Add(good[rdGOOD].Gem);
                    break;
                case 2:
                    int rdPRODUCT = UnityEngine.Random.Range(0, product.Count);
                    ListID.Add(product[rdPRODUCT].ID);
                    typegold = product[rdPRODUCT].Price;
                    List_gold.Add(typegold);
                    List_gem.Add(product[rdPRODUCT].Gem);
                    break;
                case 3:
                    int rdSUPPLIES = UnityEngine.Random.Range(0, supplies.Count);
                    ListID.Add(supplies[rdSUPPLIES].ID);
                    // Supplies have no gold price, so it is derived from gems: 3 gems gives 300
                    // gold.
                    typegold = supplies[rdSUPPLIES].GEM * 100;
                    List_gold.Add(typegold);
                    List_gem.Add(supplies[rdSUPPLIES].GEM);
                    break;
            }
        }
        // Every path that calls this method then calls ShowItemShop, which reads the saved stock
        // back into the slots.
        DataManager.Instance.SaveShopInGame(ListID, ListNumber, List_gold, List_gem);
    }
    /// <summary>
    /// Called from a slot's buy button, this buys at once with no confirm panel.
    /// </summary>
    public void CaculatorBuy(SHOPINGAME shopingame)
    {
        shopingamecurrent = shopingame;
        OnBuy();
    }
    private void OnBuy()
    {
        // With too little gold a dialog is shown and nothing is charged.
        if (GameManager.Instance.Gold < shopingamecurrent.GOLD)
        {
            UIController.Instance.ShowDialog(DataManager.Instance.GetContent(18));
            return;
        }
        // Only FIELD and BARN items get a capacity check, and a false result ends the purchase
        // without a charge. Other storage names go straight to payment.
        CENTERSTORAGE centerstorage = DataManager.Instance.GetCenterstorage(shopingamecurrent.ID);
        switch (centerstorage.NameStorage)
        {
            case "FIELD":
                if (!GameManager.Instance.CheckFullFieldStorage(shopingamecurrent.ID, shopingamecurrent.NUMBER))
                {
                    return;
                }
                break;
            case "BARN":
                if (!GameManager.Instance.CheckFullBarnStorage(shopingamecurrent.ID, shopingamecurrent.NUMBER))
                {
                    return;
                }
                break;
        }
        // Gold is deducted only after every check passes. The record is then updated and the slots
        // are redrawn.
        GameManager.Instance.UpdateGold(-shopingamecurrent.GOLD);
        DataManager.Instance.BuyItem(shopingamecurrent);
        ShowItemShop();
        panelConfirmBuy.SetActive(false);
        icon_effect.sprite = Configuration.Instance.GetIconProduct(shopingamecurrent.ID);
        Effect.SetActive(true);
    }

    /// <summary>
    /// This only opens the confirmation. Gems are charged later, when bt_stock runs OnStock with
    /// the record stored here.
    /// </summary>
    public void CaculatorRestock(SHOPINGAME shopingame)
    {
        panelConfirmStock.SetActive(true);
        shopingamecurrent = shopingame;
        tx_title.text = DataManager.Instance.GetContent(57) + " " + shopingamecurrent.GEM + " " + DataManager.Instance.GetContent(58);
    }
    private void OnStock()
    {
        // The negative amount is the cost, and a false result stops the restock.
        if (!GameManager.Instance.UpdateGem(-shopingamecurrent.GEM))
        {
            return;
        }
        DataManager.Instance.Restock(shopingamecurrent);
        ShowItemShop();
        panelConfirmStock.SetActive(false);
    }


    /// <summary>
    /// Costs 20 gems. It restarts the period at the current time and renews the stock at once, the
    /// same as when the timer runs out.
    /// </summary>
    public void NewAddItem()
    {
        if (!GameManager.Instance.UpdateGem(-20))
        {
            return;
        }
        PlayerPrefs.SetString(N_Date, DateTime.Now.ToString());
        PlayerPrefs.Save();
        datetime = DateTime.Parse(PlayerPrefs.GetString(N_Date));
        ChangedItem();
        ShowItemShop();
    }
}
