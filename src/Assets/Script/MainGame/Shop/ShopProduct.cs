/*
 * Singleton behind a machine's product panel. Init caches the given Production's data and queues,
 * fills up to 12 product tiles, and lays out the wait slots. Start loops forever, once a second.
 * While the panel is visible and the machine has a current product, it updates the remaining-time
 * text and slot 0's gem price; otherwise it clears the time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class ShopProduct : GenericSingletonClass<ShopProduct>
{
    public Text tx_time, tx_nameProduct;
    public GameObject g_panelshop;
    public GameObject[] arr_itemproduct;
    public PiWait[] arr_piwait;
    public Production production;
    PRODUCTION pRODUCTION;    
    INGAMEPRODUCTION ingameproduction;
    List<INGAMEPRODUCT> ingameproductwait;
    List<INGAMEPRODUCT> ingameproductdone;

    public int NumberProduct;
    IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (production != null && g_panelshop.activeSelf)
            {
                if (production.ingamproductcurrent != null)
                {
                    tx_time.text = production.timeset.Remaining();
                    arr_piwait[0].SetGem(SetDiamond(production.timeset));
                } else
                    tx_time.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Price tiers by seconds left: up to 300 costs 1, up to 900 costs 3, up to 1800 costs 7, up to
    /// 3600 costs 10, up to 9000 costs 15, up to 16200 costs 25, and beyond that 50. For example,
    /// 1000 seconds left costs 7.
    /// </summary>
    int SetDiamond(TimeSet timeSet)
    {
        if(timeSet.RemainSeconds() <= 300)
        {
            return 1;
        }
        if (timeSet.RemainSeconds() <= 900)
        {
            return 3;
        }
        if (timeSet.RemainSeconds() <= 1800)
        {
            return 7;
        }
        if (timeSet.RemainSeconds() <= 3600)
        {
            return 10;
        }
        if (timeSet.RemainSeconds() <= 9000)
        {
            return 15;
        }
        if (timeSet.RemainSeconds() <= 16200)
        {
            return 25;
        }
        else return 50;
    }
    public void Init(Production _production)
    {
        production = _production;
        pRODUCTION = production.production;
        ingameproduction = production.ingameproduction;
        ingameproductdone = production.ingameproductDone;
        ingameproductwait = production.ingameproductWait;
        ShowItemProduction();
        ShowPiWait();
    }
    void ShowItemProduction()
    {
        tx_nameProduct.text = pRODUCTION.Name;
        List<PRODUCT> productdata = DataManager.Instance.GetProductByIDP(production.ID).ToList();
        // Twelve fixed tiles, each taking its sprite from sprite_product indexed by the product's
        // ST. Products past the twelfth are not shown.
        for (int i = 0; i < 12; i++)
        {
            if (i < productdata.Count)
            {
                arr_itemproduct[i].SetActive(true);
                arr_itemproduct[i].GetComponent<ItemShop>().ShowDataProduct(productdata[i], Configuration.Instance.sprite_product[productdata[i].ST]);
            }
            else
                arr_itemproduct[i].SetActive(false);
        }
        NumberProduct = productdata.Count;
    }
    void ShowspriteItem (Sprite[] arr_spr_product,List<PRODUCT> product)
    {
        for(int i = 0; i < product.Count; i++)
        {
            arr_itemproduct[i].GetComponent<ItemShop>().ShowDataProduct(product[i], arr_spr_product[i]);
        }
    }
    void ShowPiWait()
    {
        // The first NUMBERWAIT slots are owned: queued products fill them in order, and owned
        // slots without a product are blanked. Only slot 0 gets the use-gem button, wired to
        // callbackusediamond. Slots past NUMBERWAIT are hidden.
        for(int i = 0; i < pRODUCTION.NumberWaitMax; i++)
        {
            if (i < ingameproduction.NUMBERWAIT)
            {
                arr_piwait[i].gameObject.SetActive(true);
                if (i < ingameproductwait.Count)
                {
                    PRODUCT productData = DataManager.Instance.GetProductByID(ingameproductwait[i].ID);
                    arr_piwait[i].Init(pRODUCTION,productData);
                    if (i == 0)
                    {
                        arr_piwait[i].InitWaitFirst(production.callbackusediamond, Configuration.Instance.sprite_product[productData.ST]);
                    }
                    else
                    {
                        arr_piwait[i].InitWait(Configuration.Instance.sprite_product[productData.ST]);
                    }
                }
                else
                {
                    arr_piwait[i].InitNone();
                }                    
            }
            else
                arr_piwait[i].gameObject.SetActive(false);
        }    
        // If more slots can be bought, the first unowned slot is re-shown as a buy button. For
        // example, with GemWait 5, NumberWaitStart 2 and NUMBERWAIT 3, the price is 5 × (3 − 2 +
        // 1) = 10.
        if(ingameproduction.NUMBERWAIT < pRODUCTION.NumberWaitMax)
        {
            arr_piwait[ingameproduction.NUMBERWAIT].gameObject.SetActive(true);
            int gem = pRODUCTION.GemWait * (ingameproduction.NUMBERWAIT - pRODUCTION.NumberWaitStart + 1);
            arr_piwait[ingameproduction.NUMBERWAIT].InitWaitEnd(production.CallbackBuyWait, gem);
        }    
    }
    
}
