/*
 * Runs the gold and gem purchase panel. The buy buttons open it, and ShowData fills six slots from
 * the chosen type's names, amounts, prices and sprites, giving each slot the
 * CallBackConfirmPurchase delegate. A slot click reaches CallBackPurchase, which records the
 * package's index, starts the purchase through the helper and hands it Recive. Recive credits
 * arr_gold or arr_gem at that index through the game manager. The helper is initialised in Awake
 * with the package ids and amounts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IAP : GenericSingletonClass<IAP>
{
    public enum TYPE_IAP
    {
        /// <summary>
        /// Selects which arrays ShowData and Recive read.
        /// </summary>
        gold, gem
    }

    public TYPE_IAP type_iap;
    public string AppKey;
    public string HashKey;
    public string[] PackageGold;
    public string[] NamePackageGold;
    public string[] PackageGem;
    public string[] NamePackagegem;
    public GameObject panelIAP;
    public Button bt_buyGold;
    public Button bt_buyGem;

    [Header("IAP GOLD")]
    public List<int> arr_gold;
    public List<float> arr_gold_price;
    [Header("IAP GEM")]
    public List<int> arr_gem;
    public List<float> arr_gem_price;
    [Header("UI")]
    public Text title;
    public Button bt_continues;
    public Image[] arr_icon;
    public ItemIAP[] arr_itemIAP;
    public Sprite[] arr_prite_gold;
    public Sprite[] arr_prite_gem;

    public Text[] tx_namepackage;
    public Text[] tx_coint;
    public Text[] tx_price;

    [Header("CONFIRM PURCHASE")]
    public Action<string> CallBackConfirmPurchase;

    /// <summary>
    /// Written by CallBackPurchase and read by Recive together with the current type_iap, so both
    /// refer to the panel opened last.
    /// </summary>
    int tmp_i;

    public IAPDemo iapdemo;

    #region Monobehaviour

    public override void Awake()
    {
        base.Awake();
        // Ids and amounts are passed side by side, so index i of each must describe the same
        // package.
        iapdemo.Init(PackageGold, arr_gold.ToArray(), PackageGem, arr_gem.ToArray(), AppKey, HashKey);
    }

    private void Start()
    {
        // Delegates are immutable values, so ShowData hands each slot the delegate as it stands at
        // that moment; it must be subscribed before a panel is filled.
        CallBackConfirmPurchase += CallBackPurchase;
        Init();
    }

    private void Init()
    {
        bt_buyGem.onClick.AddListener(BuyGem);
        bt_buyGold.onClick.AddListener(BuyGold);
        bt_continues.onClick.AddListener(OnCotinues);
    }

    public void IAPGold()
    {
        type_iap = TYPE_IAP.gold;
        ShopController.Instance.ResetCanvas();
        ShowData();
    }

    public void IAPGem()
    {
        type_iap = TYPE_IAP.gem;
        ShopController.Instance.ResetCanvas();
        ShowData();
    }

    private void ShowData()
    {
        // Six slots are filled, so the chosen type's id, name, amount, price and itemIAP arrays
        // need at least six entries and its sprite array at least seven.
        for (int i = 0; i < 6; i++)
        {
            switch (type_iap)
            {
                case TYPE_IAP.gold:
                    title.text = DataManager.Instance.GetContent(38);

                    tx_namepackage[i].text = NamePackageGold[i];
                    tx_coint[i].text = arr_gold[i].ToString();
                    tx_price[i].text = "$" + arr_gold_price[i].ToString();
                    // Every slot's small icon uses sprite 6, while sprite i goes to the slot's own
                    // image through ItemIAP.Init.
                    arr_icon[i].sprite = arr_prite_gold[6];
                    arr_itemIAP[i].Init(arr_prite_gold[i], PackageGold[i], CallBackConfirmPurchase);
                    break;
                case TYPE_IAP.gem:
                    title.text = DataManager.Instance.GetContent(40);
                    
                    tx_namepackage[i].text = NamePackagegem[i];
                    tx_coint[i].text = arr_gem[i].ToString();
                    tx_price[i].text = "$" + arr_gem_price[i].ToString();
                    arr_icon[i].sprite = arr_prite_gem[6];
                    arr_itemIAP[i].Init(arr_prite_gem[i], PackageGem[i], CallBackConfirmPurchase);
                    break;
                default:
                    break;
            }
        }
    }

    #endregion

    #region IAP

    void CallBackPurchase(string package)
    {
        // Scans both id arrays up to arr_icon's length; the last matching index wins, whichever
        // array it came from.
        for (int i = 0; i < arr_icon.Length; i++)
        {
            if (PackageGold[i] == package)
            {
                tmp_i = i;
            }
            if (PackageGem[i] == package)
            {
                tmp_i = i;
            }
        }
        Debug.Log(package);
        iapdemo.PurchaseButtonClick(package);
        iapdemo.PurchaseAction(Recive);
    }

    void BuyGold()
    {
        // Ignored while the camera is moving, as the other panel buttons are.
        if (CameraController.Instance.isMove)
        {
            return;
        }
        panelIAP.SetActive(true);
        IAPGold();
    }

    void BuyGem()
    {
        if (CameraController.Instance.isMove)
        {
            return;
        }
        panelIAP.SetActive(true);
        IAPGem();
    }

    void OnCotinues()
    {
        if (CameraController.Instance.isMove)
        {
            return;
        }
        panelIAP.SetActive(false);
    }

    public void Recive()
    {
        Debug.Log(tmp_i);
        switch (type_iap)
        {
            case TYPE_IAP.gold:
                // Credits the amount at the stored index; for a positive amount, UpdateGold's
                // balance check passes.
                GameManager.Instance.UpdateGold(arr_gold[tmp_i]);
                break;
            case TYPE_IAP.gem:
                GameManager.Instance.UpdateGem(arr_gem[tmp_i]);
                break;
            default:
                break;
        }
    }

    #endregion

}
