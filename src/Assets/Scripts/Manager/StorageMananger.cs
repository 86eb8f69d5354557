/*
 * Drives the storage window for two stores, silo and barn, and their upgrade screen. SiloItem or
 * BarnItem records which store is open in typestore and fills the item grid from DataManager.
 * BTShowUpgrade then uses typestore to load that store's next upgrade requirements into the
 * upgrade grid. ConfirmStorage sets the shared isUpgrade flag, ls_upgradeStorage and
 * actionConfirmUpgrade, and OnUpgrade reads them when the upgrade button is pressed. A successful
 * upgrade deducts the required items, refreshes the item view and reopens the upgrade view with
 * the next level's requirements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StorageMananger : GenericSingletonClass<StorageMananger>
{
    public enum TypeStorage
    {
        SiloStorage,
        BarnStorage,
    }
    /// <summary>
    /// Set by SiloItem or BarnItem and read by BTShowUpgrade and UpdateTool, so an upgrade always
    /// targets the store whose contents were last shown.
    /// </summary>
    public TypeStorage typestore;

    [Header("Ui storage")]
    public GameObject panelshowitemstorage;
    public Text tx_title;
    public Text tx_state;
    public Slider slider;

    public Button BtAction;
    public GameObject grid_item;

    public GameObject panelupgradestore;
    public Button Btback;
    public GameObject grid_item_upgrade;
    /// <summary>
    /// Holds exactly one handler, the silo or barn confirm method, because ConfirmStorage clears it
    /// before adding one.
    /// </summary>
    public Action<List<UPGRADESTORAGE>> actionConfirmUpgrade;

    /// <summary>
    /// True only when every requirement row shown by the last ConfirmStorage reported success from
    /// Init; OnUpgrade refuses to upgrade while it is false.
    /// </summary>
    private bool isUpgrade = false;
    /// <summary>
    /// Requirement list from the last ConfirmStorage call; UpdateTool deducts each entry's NUMBER
    /// from storage.
    /// </summary>
    private List<UPGRADESTORAGE> ls_upgradeStorage = new List<UPGRADESTORAGE>();
    public Button BtUpgrade;

    public GameObject dialog;

    /// <summary>
    /// Starting anchored positions of the two grids' parents, captured in Start so each reopening
    /// can scroll the list back to its top.
    /// </summary>
    Vector2 rt_item;
    Vector2 rt_item_upgrade;

    public GameObject dialogdetail;
    public Text tx_tile;
    public Text tx_content;

    public Text tx_time;
    /// <summary>
    /// Captures the grids' initial positions before anything can scroll them, wires the three
    /// buttons, and sets the button captions from DataManager.GetContent.
    /// </summary>
    private void Start()
    {
       
        rt_item = grid_item.transform.parent.GetComponent<RectTransform>().anchoredPosition;
        rt_item_upgrade = grid_item_upgrade.transform.parent.GetComponent<RectTransform>().anchoredPosition;
        BtAction.onClick.AddListener(BTShowUpgrade);
        Btback.onClick.AddListener(OnBack);
        BtAction.GetComponentInChildren<Text>().text = GenericSingletonClass<DataManager>.Instance.GetContent(12);
        Btback.GetComponentInChildren<Text>().text = GenericSingletonClass<DataManager>.Instance.GetContent(13);

        BtUpgrade.onClick.AddListener(OnUpgrade);

    }

    int testStorageIndex = 1;
    /// <summary>
    /// Keyboard shortcuts: A opens the silo view, B opens the barn view, and S removes one unit of
    /// the item "S1", then "S2", and so on, with the counter advancing on every press whether or
    /// not the update succeeds.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            SiloItem();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            BarnItem();
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            string s = "S"+testStorageIndex;
            if (GenericSingletonClass<DataManager>.Instance.UpdateCenterStorage(s, -1))
            {
            }
            testStorageIndex++;
        }
    }
    /// <summary>
    /// Shows only items with a positive count, so emptied products disappear from the grid; the
    /// fill value comes from CheckFullFieldStorage and the capacity from FIELDSTORAGEMAX.
    /// </summary>
    public void SiloItem()
    {
        typestore = TypeStorage.SiloStorage;
        ShowItemStorage(GenericSingletonClass<DataManager>.Instance.GetContent(10), GenericSingletonClass<DataManager>.Instance.ListSilo().Where(x => x.Current > 0).ToList(), GenericSingletonClass<DataManager>.Instance.CheckFullFieldStorage(),
            GenericSingletonClass<DataManager>.Instance.Getstorage().FIELDSTORAGEMAX);
    }
    public void BarnItem()
    {
        typestore = TypeStorage.BarnStorage;

        ShowItemStorage(GenericSingletonClass<DataManager>.Instance.GetContent(11), GenericSingletonClass<DataManager>.Instance.ListBarn().Where(x => x.Current > 0).ToList(), 
            GenericSingletonClass<DataManager>.Instance.CheckFullBarnStorage(), GenericSingletonClass<DataManager>.Instance.Getstorage().BARNSTORAGEMAX);
    }
    
    /// <summary>
    /// Resets the scroll position, shows the item panel with the upgrade panel hidden, and writes
    /// the fill text and slider. The grid's first child is the template for new rows, so the grid
    /// needs at least one child before this is called.
    /// </summary>
    private void ShowItemStorage(string NameStorage, List<CENTERSTORAGE> ls, int CurrentStorage, int MaxStorage)
    {
        grid_item.transform.parent.GetComponent<RectTransform>().anchoredPosition = rt_item;
        panelshowitemstorage.transform.parent.gameObject.SetActive(true);

        panelupgradestore.SetActive(false);
        panelshowitemstorage.SetActive(true);
        grid_item.SetActive(true);
        grid_item_upgrade.SetActive(false);

        tx_title.text = NameStorage;
        tx_state.text = CurrentStorage + "/" + MaxStorage;
        // Adding 0f forces float division, so 30 of 50 gives 0.6 rather than integer 0.
        slider.value = (CurrentStorage+0f) / (MaxStorage+0f);

        // Hides every existing row first, so rows left over from a longer earlier list stay
        // hidden.
        for (int i = 0; i < grid_item.transform.childCount; i++)
        {
            grid_item.transform.GetChild(i).gameObject.SetActive(false);
        }
        
        for (int i = 0; i < ls.Count; i++)
        {
            // Adds one clone per pass until the grid has as many children as items; for example,
            // with 2 children and 4 items the passes at i=0 and i=1 each add one, giving 4.
            if(grid_item.transform.childCount< ls.Count)
            {
                GameObject g = Instantiate(grid_item.transform.GetChild(0).gameObject);
                g.transform.SetParent(grid_item.transform);
                // Setting the scale after reparenting makes the clone render at the layout's own
                // scale.
                g.transform.localScale = new Vector3(1, 1, 1);
            }
            grid_item.transform.GetChild(i).gameObject.SetActive(true);
            grid_item.transform.GetChild(i).GetComponent<Image>().sprite = GenericSingletonClass<Configuration>.Instance.GetIconProduct(ls[i].ID);
            grid_item.transform.GetChild(i).GetComponentInChildren<Text>().text = ls[i].Current.ToString();
            grid_item.transform.GetChild(i).GetComponent<ItemStorage>().SetID(ls[i].ID);
        }
        // Called after the grid changes, the same step Iconsupplies takes after using up an item.
        GenericSingletonClass<ShopController>.Instance.ResetCanvas();
    }
    #region Upgradestore
    /// <summary>
    /// Resets the upgrade list to its top, then picks the silo or barn loader from typestore.
    /// </summary>
    public void BTShowUpgrade()
    {
        grid_item_upgrade.transform.parent.GetComponent<RectTransform>().anchoredPosition = rt_item_upgrade;
        switch (typestore)
        {
            case TypeStorage.SiloStorage:
                UpgradeStorageSilo();
                break;
            case TypeStorage.BarnStorage:
                UpgradeStorageBarn();
                break;
        }
    }
    /// <summary>
    /// GetUpgradeStorage receives the current capacity and the "FIELD" tag. Any exception,
    /// including one from ConfirmStorage indexing an empty list, falls back to the item grid with
    /// the upgrade panel hidden.
    /// </summary>
    public void UpgradeStorageSilo()
    {
        try
        {
            ConfirmStorage(GenericSingletonClass<DataManager>.Instance.GetUpgradeStorage(GenericSingletonClass<DataManager>.Instance.Getstorage().FIELDSTORAGEMAX, "FIELD"));
            panelupgradestore.SetActive(true);
            grid_item.SetActive(false);
            grid_item_upgrade.SetActive(true);
        }
        catch (Exception)
        {
            Debug.Log("khoogn thể nâng câp đk nữa");
            panelupgradestore.SetActive(false);
            grid_item.SetActive(true);
            grid_item_upgrade.SetActive(false);
        }
    }
    public void UpgradeStorageBarn()
    {
        try
        {
            ConfirmStorage(GenericSingletonClass<DataManager>.Instance.GetUpgradeStorage(GenericSingletonClass<DataManager>.Instance.Getstorage().BARNSTORAGEMAX,"BARN"));
            panelupgradestore.SetActive(true);
            grid_item.SetActive(false);
            grid_item_upgrade.SetActive(true);
        }
        catch (Exception)
        {
            Debug.Log("khoogn thể nâng câp đk nữa");
            panelupgradestore.SetActive(false);
            grid_item.SetActive(true);
            grid_item_upgrade.SetActive(false);
        }
    }
    /// <summary>
    /// The first entry's NAMESTORAGE decides which confirm handler is bound, so every entry is
    /// expected to belong to the same store. Rows are reused rather than cloned, so at most as many
    /// requirements are shown as the grid has children.
    /// </summary>
    private void ConfirmStorage(List<UPGRADESTORAGE> ls)
    {
        isUpgrade = true;
        actionConfirmUpgrade = null;
        if(ls[0].NAMESTORAGE == "FIELD")
        {
            actionConfirmUpgrade += ConfirmUpgradeSiloStorage;
        }
        else
        {
            actionConfirmUpgrade += ConfirmUpgradeBarnStorage;
        }
        ls_upgradeStorage = ls;
        for (int i = 0; i < grid_item_upgrade.transform.childCount; i++)
        {
            grid_item_upgrade.transform.GetChild(i).gameObject.SetActive(false);
            if (i < ls.Count)
            {
                grid_item_upgrade.transform.GetChild(i).gameObject.SetActive(true);
                ItemUpgradestorage item = grid_item_upgrade.transform.GetChild(i).GetComponent<ItemUpgradestorage>();
                // A single row that fails Init blocks the whole upgrade, while the remaining rows
                // are still shown.
                if(!item.Init(ls[i]))
                {
                    isUpgrade = false;
                }
            }

        }
    }
    /// <summary>
    /// Dispatches to whichever confirm handler ConfirmStorage bound, passing the stored requirement
    /// list.
    /// </summary>
    void OnUpgrade()
    {
        if (!isUpgrade)
        {
            Debug.Log("Thieu tai nguyen ko the upgrade");
            ShowDialog(GenericSingletonClass<DataManager>.Instance.GetContent(14));
            return;
        }
        Debug.Log("uPGRADE THANH CONG ");
        actionConfirmUpgrade(ls_upgradeStorage);
    }
    /// <summary>
    /// Only the first entry's NUMBERUPGRADE is passed on as the new field storage value; the other
    /// entries serve solely as costs in UpdateTool.
    /// </summary>
    void ConfirmUpgradeSiloStorage(List<UPGRADESTORAGE> ls)
    {
        int numberupgrade = ls[0].NUMBERUPGRADE;
        GenericSingletonClass<DataManager>.Instance.UpdateNumberFieldStorage(numberupgrade);
        UpdateTool();
    }
    void ConfirmUpgradeBarnStorage(List<UPGRADESTORAGE> ls)
    {
        int numberupgrade = ls[0].NUMBERUPGRADE;
        GenericSingletonClass<DataManager>.Instance.UpdateNumberBarnStorage(numberupgrade);
        UpdateTool();
    }
    /// <summary>
    /// Deducts costs before refreshing, so the grid shows the counts left after the upgrade.
    /// </summary>
    void UpdateTool()
    {
        for(int i = 0; i< ls_upgradeStorage.Count; i++)
        {
            GenericSingletonClass<DataManager>.Instance.UpdateCenterStorage(ls_upgradeStorage[i].ID, -ls_upgradeStorage[i].NUMBER);
        }
        // Reopening the item view hides the upgrade panel. BTShowUpgrade then shows it again with
        // the next level's requirements, or leaves the item grid up if none can be loaded.
        switch (typestore)
        {
            case TypeStorage.SiloStorage:
                SiloItem();
                break;
            case TypeStorage.BarnStorage:
                BarnItem();
                break;
        }
        BTShowUpgrade();
    }
    /// <summary>
    /// Returns to the item grid without touching the pending upgrade state.
    /// </summary>
    void OnBack()
    {
        panelupgradestore.SetActive(false);
        grid_item.SetActive(true);
        grid_item_upgrade.SetActive(false);
    }
    #endregion

    #region Dialog
    /// <summary>
    /// Turning the dialog off and on again makes components on it that react to being enabled run
    /// again, even if it was already showing.
    /// </summary>
    public void ShowDialog(string content)
    {
        dialog.SetActive(false);
        dialog.SetActive(true);
        dialog.GetComponentInChildren<Text>().text = content;
    }
    /// <summary>
    /// Places the detail popup at the given world position and formats the duration, given in
    /// minutes, through CovertTime.
    /// </summary>
    public void ShowDialogdetail(string titlem, string content,int duration,Vector2 pos)
    {
        dialogdetail.SetActive(true);
        dialogdetail.transform.position = pos;
        tx_tile.text = titlem;
        tx_content.text = content;
        tx_time.text = CovertTime(duration);
    }

    /// <summary>
    /// Splits a count of minutes into days, hours and minutes and prints only from the largest
    /// nonzero unit down. For example, 1500 gives day 1, hour (1500−1440)/60 = 1 and min 0, printed
    /// as "1 d 1 h 0 m" with the unit words from GetContent.
    /// </summary>
    private string CovertTime(int time)
    {
        string d = GenericSingletonClass<DataManager>.Instance.GetContent(43);
        string h = GenericSingletonClass<DataManager>.Instance.GetContent(44);
        string m = GenericSingletonClass<DataManager>.Instance.GetContent(45);

        string stringtime = string.Empty;
        int day = time / 1440;

        int hour = (time - day * 1440) / 60;
        int min = time - day * 24 * 60 - hour * 60;
        if (day != 0)
        {
            stringtime = day + " " + d + " " + hour + " " + h + " " + min + " " + m;
        }
        else if (hour != 0)
        {
            stringtime = hour + " " + h + " " + min + " " + m;
        }
        else if (min != 0)
        {
            stringtime = min + " " + m;
        }
        else
        {
            // Zero minutes produce an empty string, so the time field is blank.
            stringtime = string.Empty;
        }
        return stringtime;
    }
    public void DisableDialog()
    {
        dialogdetail.SetActive(false);
    }
    #endregion
}
