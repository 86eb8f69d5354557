/*
 * The sell panel for central storage. Opening it or flipping a toggle rebuilds the grid from the
 * silo or barn list, skipping entries with Current zero. Each item gets an ItemSale cell wired to
 * ShowSaleItem, and the first entry is then selected. Selecting an item sets a unit price and a
 * starting quantity, and the arrow buttons adjust the quantity. OnSale pays quantity times price
 * in gold, removes those units and rebuilds the grid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Sale : MonoBehaviour
{
    public Button btClearUp;
    public Button btSale;
    public Button btdecrease;
    public Button btincrease;
    public Toggle tg_silo;
    public Toggle tg_barn;
    public GameObject panestorage;
    public GameObject panelclearup;
    public RectTransform content;
    public GameObject grid;
    public GameObject itemsale;
    public GameObject effect;
    public Text tx_effetNumber;


    [Header("Sale")]
    public GameObject panelproduct;
    public Image icon;
    public Text tx_number;
    public Text tx_gold;
    private List<CENTERSTORAGE> lscenterstorage;
    private CENTERSTORAGE centerstorageCurrent;
    private int goldOneItem;
    private int numbercurrent;


    void Awake()
    {
        btClearUp.onClick.AddListener(() => OnClearUp());
        tg_silo.onValueChanged.AddListener(x => ConfirmStorage());
        tg_barn.onValueChanged.AddListener(x => ConfirmStorage());
        btSale.onClick.AddListener(() => OnSale());
        btdecrease.onClick.AddListener(() => DecreaseNumber());
        btincrease.onClick.AddListener(() => IncreaseNumber());
    }

    private void OnClearUp()
    {
        panestorage.SetActive(false);
        panelclearup.SetActive(true);
        ConfirmStorage();
    }

    private void ConfirmStorage()
    {
        // The barn check runs second, so it replaces the silo list when both toggles are on; with
        // neither on, the previous list is kept.
        if (tg_silo.isOn)
        {
            lscenterstorage = GenericSingletonClass<DataManager>.Instance.ListSilo().Where(x => x.Current != 0).ToList();
        }
        if (tg_barn.isOn)
        {
            lscenterstorage = GenericSingletonClass<DataManager>.Instance.ListBarn().Where(x => x.Current != 0).ToList();
        }


        // Destroy is deferred to the end of the frame, so the old cells are still children while
        // the new ones are added.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);

        }
        for (int i = 0; i < lscenterstorage.Count; i++)
        {
            var item = Instantiate(itemsale, grid.transform);
            item.GetComponent<ItemSale>().Init(lscenterstorage[i], ShowSaleItem);
            item.SetActive(true);
        }

        Reset();

    }

    private void Reset()
    {
        content.offsetMax = new Vector2(0, 0);

        // An empty list hides the product panel and leaves the previous selection fields
        // untouched.
        if (lscenterstorage.Count > 0)
        {
            panelproduct.SetActive(true);
            ShowSaleItem(lscenterstorage[0]);
        }
        else
        {
            panelproduct.SetActive(false);
        }


    }
    private void ShowSaleItem(CENTERSTORAGE centerstorage)
    {
        centerstorageCurrent = centerstorage;
        icon.sprite = GenericSingletonClass<Configuration>.Instance.GetIconProduct(centerstorage.ID);
        // Prices are looked up in the order crop, product, good, supplies, and a later match
        // overwrites an earlier one. Supplies sell at GEM times 100, so 3 gems give 300 gold. With
        // no match, the previous item's price stays.
        CROP crop = GenericSingletonClass<DataManager>.Instance.GetCrop(centerstorage.ID);
        if (crop != null)
        {
            goldOneItem = crop.Gold;
        }
        PRODUCT product = GenericSingletonClass<DataManager>.Instance.GetProductByID(centerstorage.ID);
        if (product != null)
        {
            goldOneItem = product.Price;
        }
        GOOD good = GenericSingletonClass<DataManager>.Instance.GetGood(centerstorage.ID);
        if (good != null)
        {
            goldOneItem = good.PriceMax;
        }
        SUPPLIES supplies= GenericSingletonClass<DataManager>.Instance.GetSupplies(centerstorage.ID);
        if(supplies != null)
        {
            goldOneItem = supplies.GEM * 100;
        }
        numbercurrent = centerstorageCurrent.Current;
        // The starting quantity is half the held amount, rounded down, so 7 gives 3, while 1 stays
        // 1.
        if (numbercurrent > 1)
        {
            numbercurrent = numbercurrent / 2;
        }
        ShowDetail(numbercurrent);

    }
    public void DecreaseNumber()
    {
        // Keeps the quantity at 1 or more, and IncreaseNumber caps it at the amount held, so with
        // 7 held it ranges from 1 to 7.
        if (numbercurrent <= 1)
        {
            return;
        }
        numbercurrent--;
        ShowDetail(numbercurrent);
    }

    public void IncreaseNumber()
    {
        if (numbercurrent >= centerstorageCurrent.Current)
        {
            return;
        }
        numbercurrent++;
        ShowDetail(numbercurrent);
    }

    void ShowDetail(int number)
    {
        tx_number.text = number.ToString();
        tx_gold.text = (number * goldOneItem).ToString();

    }
    // Thực hiện sale tiền
    public void OnSale()
    {
        // Add tien 
        tx_effetNumber.text = (numbercurrent * goldOneItem).ToString();
        effect.SetActive(true);
        // DisEffect hides the gold popup two seconds later.
        Invoke("DisEffect", 2);
        GenericSingletonClass<GameManager>.Instance.UpdateGold(numbercurrent * goldOneItem);
        GenericSingletonClass<DataManager>.Instance.UpdateCenterStorage(centerstorageCurrent.ID, -numbercurrent);
        // ConfirmStorage reselects the first item, so the sold entry is saved first and reselected
        // if its Current is still nonzero.
        CENTERSTORAGE centerstorageSold = centerstorageCurrent;
        ConfirmStorage();
        if (centerstorageSold.Current != 0)
        {
            ShowSaleItem(centerstorageSold);
        }

    }
    private void DisEffect()
    {
        effect.SetActive(false);

    }
}
