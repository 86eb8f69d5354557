/*
 * Builds one order card from an in-game order record. It splits the order's required IDs and
 * counts, looks each ID up as a crop, good or product, sums the gold and experience, and records
 * any shortfall against central storage. Active orders show the location and doubled rewards.
 * Inactive ones show a clock and poll a TimeSet each second until it reports state 2, then ask
 * OrderManager to update the order by its ST. Clicks pass the card, or the card with its timer, to
 * OrderManager.ConfirmItemOrder.
 */
using DoozyUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemOrder : MonoBehaviour
{
    [HideInInspector]
    public int totalGold, totalExp;
    [HideInInspector]
    public INGAMEORDER ingamorder;
    public Text tx_Location, tx_Gold, tx_Exp;
    private Button bt;
    public GameObject BackgroundEnabled, Oclock, Tick;
    public TimeSet timeset;
    [HideInInspector]
    public ORDER order;
    [HideInInspector]
    public List<string> IDProduct = new List<string>();
    [HideInInspector]
    public List<string> IDProductWaiting = new List<string>();
    [HideInInspector]
    public List<int> Number = new List<int>();
    [HideInInspector]
    public List<int> NumberWaiting = new List<int>();
    [HideInInspector]
    public List<int> Current = new List<int>();
    [HideInInspector]
    public List<int> Gem = new List<int>();
    [HideInInspector]
    public List<int> GemWaiting = new List<int>();
    /// <summary>
    /// Init leaves this true only when no required item is short; any shortfall clears it.
    /// </summary>
    public bool IsBuy = true;
    /// <summary>
    /// Duration passed to TimeSet.InitTimeSet together with the order's start time.
    /// </summary>
    private int duration = 5;

    private void Start()
    {
        bt = GetComponent<Button>();
        bt.onClick.AddListener(OnClick);
    }

    public void Init(INGAMEORDER _ingameorder)
    {

        ingamorder = _ingameorder;
        order = GenericSingletonClass<DataManager>.Instance.GetOrder(_ingameorder.ID);
        // REQUIRE and NUMBER are dash-separated lists matched by position. For example, REQUIRE
        // "a-b" with NUMBER "3-1" means 3 of a and 1 of b.
        string[] IDP = order.REQUIRE.Split('-');
        string[] IDN = order.NUMBER.Split('-');
        // Lists, totals and flags are reset because Init can be called again on the same card.
        IDProduct.Clear();
        IDProductWaiting.Clear();
        Number.Clear();
        NumberWaiting.Clear();
        Current.Clear();
        Gem.Clear();
        GemWaiting.Clear();
        IsBuy = true;
        totalGold = 0;
        totalExp = 0;
        Tick.SetActive(true);
        for (int i = 0; i < IDP.Length; i++)
        {
            int gem = 0;
            CROP crop = GenericSingletonClass<DataManager>.Instance.GetCrop(IDP[i]);
            Number.Add(int.Parse(IDN[i]));
            /* Get Data from IDp[i]*/
            if (crop != null)
            {
                gem = crop.Gem;
                IDProduct.Add(IDP[i]);
                Gem.Add(gem);
                ConfirmGoldAndExp(crop.Gold, crop.Exp);
                Current.Add(GenericSingletonClass<DataManager>.Instance.GetCenterstorage(crop.ID).Current);
            }
            // Each ID is checked against all three tables. Every table that knows the ID appends
            // an entry and adds to the totals.
            GOOD good = GenericSingletonClass<DataManager>.Instance.GetGood(IDP[i]);
            if (good != null)
            {
                gem = good.Gem;
                IDProduct.Add(IDP[i]);
                Gem.Add(gem);
                ConfirmGoldAndExp(good.PriceMax, good.ExpMax);
                Current.Add(GenericSingletonClass<DataManager>.Instance.GetCenterstorage(good.ID).Current);
            }
            PRODUCT product = GenericSingletonClass<DataManager>.Instance.GetProductByID(IDP[i]);
            if (product != null)
            {
                gem = product.Gem;
                IDProduct.Add(IDP[i]);
                Gem.Add(gem);
                ConfirmGoldAndExp(product.Price, product.Exp);
                Current.Add(GenericSingletonClass<DataManager>.Instance.GetCenterstorage(product.ID).Current);
            }

            /* Confirm product current */

            if (Number[i] > Current[i])
            {
                // An item whose required number exceeds the stored amount marks the order as not
                // buyable and hides the tick. For example, 5 required with 2 stored queues 3 in
                // the waiting lists, with the item's gem value alongside.
                IsBuy = false;
                Tick.SetActive(false);
                int value = Number[i] - Current[i];
                IDProductWaiting.Add(IDProduct[i]);
                NumberWaiting.Add(value);
                GemWaiting.Add(gem);
            }
        }

        // Active orders show rewards at twice the summed totals, so gold 40 shows as 80. Inactive
        // orders show the clock and hide the tick whatever the stock.
        if (ingamorder.ACTIVE == 1)
        {
            BackgroundEnabled.SetActive(true);
            Oclock.SetActive(false);
            ingamorder = _ingameorder;
            tx_Location.text = order.LOCATION;
            tx_Gold.text = (totalGold * 2).ToString();
            tx_Exp.text = (totalExp * 2).ToString();

        }
        else
        {
            BackgroundEnabled.SetActive(false);
            Oclock.SetActive(true);
            Tick.SetActive(false);
        }
        // The TimeSet is created lazily and reused on later Init calls.
        if (timeset == null)
        {
            timeset = new TimeSet();
        }
        timeset.InitTimeSet(DateTime.Parse(ingamorder.TIMESTART), duration, 2);
        // Cancelling first keeps repeated Init calls from stacking several countdowns.
        CancelInvoke();
        InvokeRepeating("CountDownTime", 0, 1f);
    }
    //Confrim totalgold and totalexp
    private void ConfirmGoldAndExp(int gold, int exp)
    {
        totalGold += gold;
        totalExp += exp;
    }

    //Count down time
    private void CountDownTime()
    {
        // Runs every second. It stops once the order is active. When the TimeSet reports state 2,
        // it hands the order's ST to OrderManager.UpdateOrder and then stops.
        if (ingamorder.ACTIVE == 1) { CancelInvoke(); return; }
        if (timeset.GetStateToTime() == 2)
        {
            GenericSingletonClass<OrderManager>.Instance.UpdateOrder(ingamorder.ST);
            CancelInvoke();
            return;
        }
    }
    private void OnClick()
    {
        // Active orders are confirmed with the card alone; inactive ones also pass their timer.
        if (ingamorder.ACTIVE == 1)
        {
            GenericSingletonClass<OrderManager>.Instance.ConfirmItemOrder(this);
        }
        else
        {
            GenericSingletonClass<OrderManager>.Instance.ConfirmItemOrder(this.timeset, this);
        }
    }
}
