/*
 * Displays one shop slot. Init copies a SHOPINGAME record's quantity, gold price and icon into the
 * UI. The buy and restock actions pass that same record to the ShopInGame singleton, which runs
 * the checks and the saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShopIngame : MonoBehaviour
{
    public Button bt_buy;
    public Text tx_number;
    public Text tx_gold;
    public Image icon;
    public GameObject panelClock;
    public SHOPINGAME shopingame;

    void Awake()
    {
        bt_buy.onClick.AddListener(OnBuy);
    }
    public void Init(SHOPINGAME _shopingame)
    {
        shopingame = _shopingame;
        tx_number.text = _shopingame.NUMBER.ToString();
        tx_gold.text = _shopingame.GOLD.ToString();
        icon.sprite = Configuration.Instance.GetIconProduct(shopingame.ID);
        // An ISBUY of 0 hides the clock panel, and any other value shows it.
        if (_shopingame.ISBUY == 0)
        {
            DisRestock();
        }
        else
        {
            DisBuy();
        }
    }
    void DisBuy()
    {
        panelClock.gameObject.SetActive(true);
    }
    void DisRestock()
    {
        panelClock.gameObject.SetActive(false);
    }

    void OnBuy()
    {
        ShopInGame.Instance.CaculatorBuy(shopingame);
    }

    public void OnRestock()
    {
        ShopInGame.Instance.CaculatorRestock(shopingame);
    }
}
