/*
 * One slot of a machine's production wait queue. Init stores the machine and product read by
 * ShowContentProduct. InitNone, InitWaitFirst, InitWait or InitWaitEnd then chooses what shows:
 * nothing, the icon with a use-gem button, the icon only, or a buy-slot button with its gem price.
 * The buttons wired in Awake charge gems through GameManager and run the callback from
 * InitWaitFirst or InitWaitEnd only if the charge succeeds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class PiWait : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject iconProductWait;
    public GameObject UseGame;
    public Text tx_Use_Gem;
    public GameObject BuyWait;
    public Text tx_Buywait;
    public GameObject emty;
    Action actionBuyWait;
    Action actionUseGem;
    int UseDiamond;
    int GemBuyWait;
    bool isRun;
    PRODUCTION production;
    PRODUCT product;
    void Awake()
    {
        // BuyWait is optional, which is why every use of it is null-checked.
        UseGame.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(InvokeActionUseGem);
        if (BuyWait != null)
            BuyWait.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(InvokeActionBuyWait);
    }
    public void Init(PRODUCTION _production,PRODUCT _product)
    {
        this.production = _production;
        this.product = _product;
    }

    /// <summary>
    /// Hides all four children, leaving the slot blank.
    /// </summary>
    public void InitNone()
    {
        iconProductWait.SetActive(false);
        UseGame.SetActive(false);
        if (BuyWait != null)
            BuyWait.SetActive(false);
        emty.SetActive(false);
    }
    public void InitWaitFirst(Action _actionusegem,Sprite spr_icon)
    {
        LoadSprite(spr_icon);
        actionUseGem = _actionusegem;
        emty.SetActive(false); 
        UseGame.SetActive(true);
        if (BuyWait != null)
            BuyWait.SetActive(false);                
    }

    /// <summary>
    /// SetGem is refreshed every second by ShopProduct for slot 0, so the charged price tracks the
    /// remaining time.
    /// </summary>
    public void SetGem(int Gem)
    {
        UseDiamond = Gem;
        tx_Use_Gem.text = Gem.ToString();
    }
    public void InitWait(Sprite spr_icon)
    {
        LoadSprite(spr_icon);
        UseGame.SetActive(false);
        if (BuyWait != null)  
            BuyWait.SetActive(false);
        emty.SetActive(false);      
    }
    /// <summary>
    /// GemBuyWait is what the buy button charges, but its label only shows if BuyWait exists.
    /// </summary>
    public void InitWaitEnd(Action _actionBuyWait,int Gem)
    {
        this.GemBuyWait = Gem;
        actionBuyWait = _actionBuyWait;
        UseGame.SetActive(false);
        if (BuyWait != null)
        {
            tx_Buywait.text = Gem.ToString();
            BuyWait.SetActive(true);
        }
        emty.SetActive(false);
    }
    void LoadSprite(Sprite sprite)
    {
        iconProductWait.SetActive(true);
        iconProductWait.GetComponent<Image>().sprite = sprite;
    }
    /// <summary>
    /// Init must have run first, because both product and production are read here. The time text
    /// is Duration followed by "m".
    /// </summary>
    public void ShowContentProduct(Text Name,Text Content,Text time)
    {
        Name.text = product.Name;
        Content.text = DataManager.Instance.GetContent(49) + " " + production.Name;
        time.text = product.Duration + "m";
    }
    void InvokeActionBuyWait()
    {
        Debug.Log("vao day rooi");
        // A negative amount spends gems. If UpdateGem returns false, nothing happens and the
        // callback is not run.
        if (!GameManager.Instance.UpdateGem(-GemBuyWait))
        {
            return;
        }
        StartCoroutine(Reset());   
        actionBuyWait.Invoke();
    }
    void InvokeActionUseGem()
    {
        if (!GameManager.Instance.UpdateGem(-UseDiamond))
        {
            return;
        }
        StartCoroutine(Reset());
        actionUseGem.Invoke();
    }
    IEnumerator Reset()
    {
        yield return new WaitForSeconds(3);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Enter");
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("Exit");
    }
}
