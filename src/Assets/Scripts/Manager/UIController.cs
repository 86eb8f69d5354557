/*
 * Owns three modal panels: a plain message, a gem purchase list and a level-up reward. The
 * ShowDialog overloads fill the purchase panel through ShowDialogBuy and store one pending
 * callback, which BuyItem runs after charging gems. Closing the panel clears that callback, so
 * only the latest dialog's callback can fire. The level-up panel opens with ShowLevelUp, is filled
 * by UpdateLevelUp, and its continue button calls GameManager.UpdateLevel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : GenericSingletonClass<UIController>
{
    [Header("Dialog")]
    public GameObject panel_dialog;
    public Text tx_dialog;
    public Button bt_dialog_ok;

    [Header("Dialog buy items")]
    public GameObject panel_buy;
    public Text tx_buy_title;
    public Text tx_buy_content;
    public Image[] arr_icon_item;
    public Text[] arr_tx_item;
    public Text tx_buy_gem;
    public Button bt_buy_ok;
    public Button bt_buy_cancel;

    [Header("Level up")]
    public GameObject panel_levelup;
    public Text tx_levelup_level;
    public Text tx_levelup_gold;
    public Text tx_levelup_gem;
    public Text tx_levelup_item;
    public Button bt_levelup_continue;

    /// <summary>
    /// Items actually shown and charged, kept parallel with ls_number and rebuilt on every
    /// ShowDialogBuy.
    /// </summary>
    private List<string> ls_id = new List<string>();
    private List<int> ls_number = new List<int>();
    private int totalGem;
    /// <summary>
    /// True for the Action&lt;string&gt; overloads; BuyItem then hands each item to
    /// CallBackBuyResources before running the callback.
    /// </summary>
    private bool isBuyResources;
    private Action callback;
    private Action<string> callbackID;
    private string idCallback;

    public override void Awake()
    {
        // Registers this object as the singleton before the buttons are wired.
        base.Awake();
        bt_dialog_ok.onClick.AddListener(HideDialog);
        bt_buy_ok.onClick.AddListener(BuyItem);
        bt_buy_cancel.onClick.AddListener(HideDialogBuy);
        bt_levelup_continue.onClick.AddListener(ContinueLevelUp);
    }

    #region Dialog
    public void ShowDialog(string content)
    {
        tx_dialog.text = content;
        panel_dialog.SetActive(true);
    }

    void HideDialog()
    {
        panel_dialog.SetActive(false);
    }
    #endregion

    #region Dialog buy items
    public void ShowDialog(string title, string content, List<string> ids, List<int> gems, List<int> numbers, Action<string> _callback)
    {
        // Same as the next overload, with an empty id passed to the callback.
        ShowDialog(title, content, ids, gems, numbers, _callback, string.Empty);
    }

    public void ShowDialog(string title, string content, List<string> ids, List<int> gems, List<int> numbers, Action<string> _callback, string id)
    {
        // isBuyResources is true, so BuyItem grants the items before calling _callback with id.
        ShowDialogBuy(title, content, ids, gems, numbers, true);
        callback = null;
        callbackID = _callback;
        idCallback = id;
    }

    public void ShowDialog(string title, string content, string id, int number, int gem, Action<string> _callback, string arg)
    {
        ShowDialogBuy(title, content, new List<string> { id }, new List<int> { gem }, new List<int> { number }, true);
        callback = null;
        callbackID = _callback;
        idCallback = arg;
    }

    public void ShowDialog(string title, string content, string id, int number, int gem, Action _callback)
    {
        // isBuyResources is false, so paying only runs _callback and BuyItem grants no items.
        ShowDialogBuy(title, content, new List<string> { id }, new List<int> { gem }, new List<int> { number }, false);
        callback = _callback;
        callbackID = null;
        idCallback = null;
    }

    void ShowDialogBuy(string title, string content, List<string> ids, List<int> gems, List<int> numbers, bool _isBuyResources)
    {
        ls_id.Clear();
        ls_number.Clear();
        totalGem = 0;
        isBuyResources = _isBuyResources;
        // Skips entries whose count is zero, negative or missing; a missing gem price counts as 0.
        // Example: gems [5, 3] with numbers [2, 0] keeps only the first item, for a total of 5 × 2
        // = 10.
        for (int i = 0; i < ids.Count; i++)
        {
            int number = i < numbers.Count ? numbers[i] : 0;
            if (number <= 0)
                continue;
            ls_id.Add(ids[i]);
            ls_number.Add(number);
            totalGem += (i < gems.Count ? gems[i] : 0) * number;
        }
        tx_buy_title.text = title;
        tx_buy_content.text = content;
        tx_buy_gem.text = totalGem.ToString();
        // Fills one slot per kept item and hides the rest; names fall back to the raw ID when
        // DataManager has no storage entry.
        for (int i = 0; i < arr_icon_item.Length; i++)
        {
            if (i < ls_id.Count)
            {
                arr_icon_item[i].gameObject.SetActive(true);
                arr_icon_item[i].sprite = GenericSingletonClass<Configuration>.Instance.GetIconProduct(ls_id[i]);
                CENTERSTORAGE centerstorage = GenericSingletonClass<DataManager>.Instance.GetCenterstorage(ls_id[i]);
                string nameItem = centerstorage != null ? centerstorage.Name : ls_id[i];
                if (i < arr_tx_item.Length)
                    arr_tx_item[i].text = nameItem + " x" + ls_number[i];
            }
            else
            {
                arr_icon_item[i].gameObject.SetActive(false);
            }
        }
        panel_buy.SetActive(true);
    }

    void BuyItem()
    {
        // If UpdateGem refuses the charge, the dialog stays open and nothing is granted.
        if (!GenericSingletonClass<GameManager>.Instance.UpdateGem(-totalGem))
            return;
        if (isBuyResources)
        {
            for (int i = 0; i < ls_id.Count; i++)
            {
                GenericSingletonClass<GameManager>.Instance.CallBackBuyResources(ls_id[i], ls_number[i]);
            }
        }
        // The callbacks are copied because HideDialogBuy nulls them. They run after the panel
        // closes, so a callback can open a new dialog without that dialog being cleared.
        Action _callback = callback;
        Action<string> _callbackID = callbackID;
        string _id = idCallback;
        HideDialogBuy();
        if (_callback != null)
            _callback();
        if (_callbackID != null)
            _callbackID(_id);
    }

    void HideDialogBuy()
    {
        callback = null;
        callbackID = null;
        idCallback = null;
        panel_buy.SetActive(false);
    }
    #endregion

    #region Level up
    public void ShowLevelUp()
    {
        panel_levelup.SetActive(true);
    }

    public void UpdateLevelUp(List<LEVELUP> ls_levelup)
    {
        if (ls_levelup == null || ls_levelup.Count == 0)
            return;
        // Level, gold and gem come from the first entry only; item names from every entry that has
        // one are joined with commas.
        tx_levelup_level.text = GenericSingletonClass<DataManager>.Instance.GetContent(1) + " " + ls_levelup[0].LEVEL;
        tx_levelup_gold.text = "+" + ls_levelup[0].GOLD;
        tx_levelup_gem.text = "+" + ls_levelup[0].GEM;
        string items = string.Empty;
        for (int i = 0; i < ls_levelup.Count; i++)
        {
            if (string.IsNullOrEmpty(ls_levelup[i].NAME))
                continue;
            items += (items == string.Empty ? "" : ", ") + ls_levelup[i].NAME;
        }
        tx_levelup_item.text = items;
    }

    void ContinueLevelUp()
    {
        // Ignores the button while the panel is hidden, so UpdateLevel runs only from a shown
        // panel.
        if (!panel_levelup.activeSelf)
            return;
        panel_levelup.SetActive(false);
        GenericSingletonClass<GameManager>.Instance.UpdateLevel();
    }
    #endregion
}
