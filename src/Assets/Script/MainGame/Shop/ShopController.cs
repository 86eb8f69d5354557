/*
 * Singleton that drives the farm shop: a sliding main shop toggled by bt_shop with tabbed item
 * panels, and a world-space canvas of popups placed at a given position. Start fills the item
 * tiles from DataManager, building IDs from a prefix and an index. Several loaders light a
 * thongbao badge when any tile reports true. Each popup method usually hides the main shop, calls
 * ResetCanvas to move the world canvas and deactivate all its children, then activates one panel.
 * isShowUI records which animation last played.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
public class ShopController : GenericSingletonClass<ShopController> {
    public Button bt_shop;
    [Header("Wold Shop Crop")]
    public GameObject canvas_shop_wold;
    public GameObject panel_shop_crop;
    public GameObject panel_shop_feed;
    public GameObject panel_time_remaining;
    public GameObject panel_harvest;
    public GameObject panel_product;
    public GameObject panel_supplies;
    [Header("Control")]
    public GameObject[] arr_panel_shop;
    public Toggle[] arr_toggle_control;
    public GameObject[] thongbao;
    [Header("Group Item")]
    public GameObject[] arr_item_crop;
    public GameObject[] arr_item_shelter;
    public GameObject[] arr_item_animal;
    public GameObject[] arr_item_feed;
    public GameObject[] arr_item_machine;
    public GameObject[] arr_item_tree;
    public GameObject[] arr_item_bush;
    public GameObject[] arr_item_decorate;
    public Image icon_supplies;
    public HarvestIconAnimal IconHarvestAnimal;
    Animation animation;
    private string AnimationHideShop = "Hideshop";
    private string AnimationShowShop = "Showshop";
    bool isShowUI;
    DataManager datamanager;
    TimeRemaining timeremaining;
    public override void Awake()
    {
        base.Awake();
        datamanager = DataManager.Instance;
        // The TimeRemaining component is cached here because both time-remaining popups call Init
        // on it.
        timeremaining = panel_time_remaining.GetComponent<TimeRemaining>();
        animation = GetComponent<Animation>();
        bt_shop.onClick.AddListener(ShowShop);
    }
    public void Start()
    {
        LoadDataItem(); 
    }
    /// <summary>
    /// ID indexes both arrays, so each toggle must sit at the same index as its panel.
    /// </summary>
    public void OnClickToggle(int ID)
    {
        if (!arr_toggle_control[ID].isOn)
        {
            arr_panel_shop[ID].SetActive(false);
        }
        else
        {
            arr_panel_shop[ID].SetActive(true);
        }
    }
    public void LoadDataItem()
    {
        LoadDatadShelter();
        LoadDataCrop();
        LoadDataAnimals();
        LoadDataMachine();
        LoadDataTree();
        LoadDataBush();
        // This must run last, because it reads the badges the loaders above have just set.
        LoadThongBaoBTshop();
    }
    void LoadThongBaoBTshop()
    {
        bool isFly = false;
        // The loop skips the last entry, and the summary badge is written to index 5. So the array
        // is expected to hold six badges, with the summary last.
        for (int i = 0; i < thongbao.Length - 1; i++)
        {
            if(thongbao[i].activeSelf == true)
            {
                isFly = true;
            }
        }
        thongbao[5].gameObject.SetActive(isFly);
    }
    void LoadDatadShelter()
    {
        bool isFly = false;
        // Shelters M0 to M7 map straight onto tiles 0 to 7, each of which must carry an ItemShop.
        for (int i = 0; i < 8; i++)
        {
            string ID = "M" + i;
            SHELTER shelter = datamanager.GetShelter(ID);
            ItemShop itemshop = arr_item_shelter[i].GetComponent<ItemShop>();        
            if(itemshop.ShowDataShelter(shelter))
            {
                isFly = true;
            }
        }
        thongbao[0].SetActive(isFly);
    }
    void LoadDataCrop()
    {
        // Crops FC1 to FC21 are packed into tiles, skipping missing IDs. For example, if only FC1,
        // FC2 and FC4 exist, they fill tiles 0, 1 and 2.
        int current = 1;
        for (int i = 1; i < 22; i++)
        {
            string ID = "FC" + i;
            CROP crop = datamanager.GetCrop(ID);
            if (crop != null)
            {
                ItemShop itemshop = arr_item_crop[current - 1].GetComponent<ItemShop>();
                itemshop.ShowDataCrop(crop);
                current++;
            }
        }
    }
    void LoadDataAnimals()
    {
        bool isFly = false;
        // Animals A1 to A7 map to tiles 0 to 6, and badge 1 shows if any tile reports true.
        for (int i = 1; i < 8; i++)
        {
            string ID = "A" + i;
            ANIMAL animaldata = datamanager.GetAnimal(ID);
            ItemShop itemshop = arr_item_animal[i - 1].GetComponent<ItemShop>();
            if(itemshop.ShowDataAnimal(animaldata))
            {
                isFly = true;
            }
        }
        thongbao[1].SetActive(isFly);
    }

    /// <summary>
    /// Shows the harvest icon for this animal and fills the single feed tile from the same animal.
    /// </summary>
    void LoadDataFeed(ANIMAL _animal)
    {
        ShowItemFeed(_animal.ID,_animal.IDFeed);      
        ANIMAL feedAnimal = datamanager.GetAnimal(_animal.IDFeed);
        ItemShop itemshop = arr_item_feed[0].GetComponent<ItemShop>();
        itemshop.ShowDataFeed(_animal);
    }
    void ShowItemFeed(string IDcurrent,string ID)
    {
        IconHarvestAnimal.Init(IDcurrent);
    }
    void LoadDataMachine()
    {
        bool isFly = false;
        // Machines F1 to F14 map to tiles 0 to 13, setting badge 2.
        for (int i = 1; i < 15; i++)
        {
            string ID = "F" + i;
            PRODUCTION data = datamanager.GetProduction(ID);
            ItemShop itemshop = arr_item_machine[i - 1].GetComponent<ItemShop>();
            if(itemshop.ShowDataMachines(data))
            {
                isFly = true;
            }
        }
        thongbao[2].SetActive(isFly);
    }
    void LoadDataTree()
    {
        int current = 1;
        // Trees TC1 to TC22 are packed into tiles the same way as crops, skipping missing IDs.
        for (int i = 1; i < 23; i++)
        {
            string ID = "TC" + i;
            CROP crop = datamanager.GetCrop(ID);
            if (crop != null)
            {
                ItemShop itemshop = arr_item_tree[current - 1].GetComponent<ItemShop>();
                itemshop.SHowDataTreeAndBush(crop);
                current++;
            }
        }
    }
    void LoadDataBush()
    {
        int current = 1;
        // Bushes BC1 to BC22 are packed in the same way.
        for (int i = 1; i < 23; i++)
        {
            string ID = "BC" + i;
            CROP crop = datamanager.GetCrop(ID);
            if (crop != null)
            {
                ItemShop itemshop = arr_item_bush[current - 1].GetComponent<ItemShop>();
                itemshop.SHowDataTreeAndBush(crop);
                current++;
            }
        }
    }
    void LoadSupplies(string id)
    {
        icon_supplies.GetComponent<Iconsupplies>().Init(id);
        icon_supplies.sprite = Configuration.Instance.GetIconProduct(id);
    }

    public void ShowShop()
    {
        // Presses are ignored while the camera is moving.
        if (CameraController.Instance.isMove)
        {
            return;
        }
        // Moving the world canvas to (10000, 10000) and hiding its children clears any open popup
        // whenever the main shop is toggled.
        ResetCanvas(new Vector2(10000,10000));
        // Each click alternates between the show and hide animations.
        if (!isShowUI) {
            animation.Play(AnimationShowShop);
            isShowUI = !isShowUI;
        }   
        else
        {
            animation.Play(AnimationHideShop);
            isShowUI = !isShowUI;
        }
    }  
    public void HideShop()
    {
        // Hides only when shown, so isShowUI stays in step with the animation.
        if (isShowUI)
        {
            animation.Play(AnimationHideShop);
            isShowUI = !isShowUI;
        }
    }
    public void ShowShopCrop(Vector2 pos)
    {
        HideShop();
        // Crop tiles are reloaded on every open, so their data is current.
        LoadDataCrop();
        ResetCanvas(pos);
        panel_shop_crop.SetActive(true);
    }
    public void ShowShopFeed(Vector2 pos, ANIMAL animal, List<Animal> lsanimal)
    {
        HideShop();
        LoadDataFeed(animal);
        ResetCanvas(pos);
        // This is the position without the time panel, whereas ShowFeedTime raises the panel to
        // (0, 80) to make room for it.
        panel_shop_feed.transform.localPosition = Vector2.zero;
        panel_shop_feed.SetActive(true);
        panel_shop_feed.GetComponent<ShopFeed>().LoadFeed(lsanimal);
    }
    /// <summary>
    /// Unlike the other popup methods, this does not call HideShop, and it resets the canvas before
    /// loading the feed data.
    /// </summary>
    public void ShowFeedTime(Vector2 pos, ANIMAL animal, List<Animal> lsanimal, TimeSet timeset , Action action, int dimond, string _name)
    {
        ResetCanvas(pos);
        LoadDataFeed(animal);
        panel_shop_feed.transform.localPosition = new Vector2(0,80);
        panel_shop_feed.SetActive(true);
        panel_shop_feed.GetComponent<ShopFeed>().LoadFeed(lsanimal);
        panel_time_remaining.SetActive(true);
        timeremaining.Init(timeset, action,dimond,_name);
    }
    public void showShopProduct(Vector2 pos, Production production)
    {
        HideShop();
        // ShopProduct is filled before the panel is activated, so its tiles are ready when it
        // appears.
        ShopProduct.Instance.Init(production);
        ResetCanvas(pos); 
        panel_product.SetActive(true);
    }
    public void ShowShopRemainingTime(Vector2 pos, TimeSet timeset, Action action,int dimond, string _name)
    {
        HideShop();
        ResetCanvas(pos); 
        panel_time_remaining.SetActive(true);
        timeremaining.Init(timeset, action,dimond,_name);
    }
    public void ShowShopHarvest(Vector2 pos)
    {
        
        HideShop();
        ResetCanvas(pos);
        panel_harvest.SetActive(true);
    }
    public void ShowSupplies(Vector2 pos, string id)
    {
        HideShop();
        ResetCanvas(pos);
        panel_supplies.SetActive(true);
        LoadSupplies(id);
    }
    /// <summary>
    /// Deactivates every popup and clears the selection outline, so after the caller activates one
    /// panel only that one shows.
    /// </summary>
    public void ResetCanvas(Vector2 pos)
    {
        SelectOutlight.Instance.NoOutlight();
        canvas_shop_wold.transform.position = pos;
        for(int i = 0; i < canvas_shop_wold.transform.childCount;i++)
        {
            canvas_shop_wold.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same as above, but the canvas stays where it is.
    /// </summary>
    public void ResetCanvas()
    {
        SelectOutlight.Instance.NoOutlight();
        for (int i = 0; i < canvas_shop_wold.transform.childCount; i++)
        {
            canvas_shop_wold.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
