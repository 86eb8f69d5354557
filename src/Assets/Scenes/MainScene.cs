// The host's part: the main scene and the prefabs, created in code as Unity would load them from the scene
// file and from Resources (no scene or prefab file). Each object, component, field, array and child below is
// one that a script reads; the buttons are wired as the scene wires them in the inspector. Art is blank.
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using DoozyUI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene and the prefabs from one static call, Build. The helpers at the bottom
/// create each object, and the three static fields carry shared parents from one Build* method to
/// the next. Every object is made in code, so a name given here is the name a script or a clip
/// finds it by.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// A single Sprite instance that every Img call and every Sprites array points to, so all art
    /// in the scene is the same empty sprite.
    /// </summary>
    static readonly Sprite blank = new Sprite();
    /// <summary>
    /// Set near the start of Build and read by nearly every Build* method as the parent for new
    /// panels. No Build* method may run before these two assignments.
    /// </summary>
    static Transform hud, canvasWorld;
    /// <summary>
    /// Set in BuildBuildings and read by BuildAchievements, which places the achievement list
    /// inside this panel. BuildBuildings must therefore run first.
    /// </summary>
    static GameObject achievementsPanel;

    /// <summary>
    /// Runs in a fixed order: the cameras, then the managers object and the two canvases, then one
    /// Build* call per feature, then AutoScale on the world canvas's children, and the prefabs
    /// last. Several later steps read what an earlier one left behind (LoadData, achievementsPanel,
    /// the canvas children), so moving a call can leave a field null or a panel unscaled.
    /// </summary>
    public static void Build()
    {
        GameObject cam = Go("Main Camera", null, new Vector3(0, 0, -100)); // the depth that MoveDefault keeps
        // Tagging the object MainCamera is what lets Camera.main find this camera.
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = 7;
        // The controller sits on the main camera's object but also gets the pan camera and the
        // boundaries below. Each of those fields must be set here.
        CameraController cameraController = cam.AddComponent<CameraController>();
        cameraController.MainCamera = camera;
        // The Pan Camera, turned half a turn: the camera moves against the finger, so the world follows it. At this
        // distance its field of view, set from the zoom, spans as many units as the main camera shows.
        GameObject panCamera = Go("Pan Camera", null, new Vector3(0, 0, -100 - 360 / Mathf.PI));
        // A half turn about the view axis reverses both screen axes at once, so a drag to the
        // right and up moves the view to the left and down.
        panCamera.transform.localEulerAngles = new Vector3(0, 0, 180);
        // The controller's _camera is the pan camera, not the main camera, which it holds in
        // MainCamera.
        cameraController._camera = panCamera.AddComponent<Camera>();
        // The pan camera is perspective so that its fieldOfView, not an orthographic size, sets
        // how much it sees.
        cameraController._camera.orthographic = false;
        // Worked numbers: 360 / Mathf.PI is about 114.6 units, and with a vertical field of view
        // of 7 degrees the view spans 2 · 114.6 · tan(3.5°), which is about 14 units at that
        // distance. That matches the 2 × 7 = 14 units that orthographicSize 7 shows. The two stay
        // matched only if the field of view keeps the same number as the orthographic size.
        cameraController._camera.fieldOfView = camera.orthographicSize;
        // the project's script execution order: the camera sees the touch before moving and tapping use it
        Player.SetExecutionOrder(typeof(CameraController), 100);
        // Only the relative values matter: each frame CameraController (100) runs first, then
        // MoveBuilding (200), then SelectShelter (300).
        Player.SetExecutionOrder(typeof(MoveBuilding), 200);
        Player.SetExecutionOrder(typeof(SelectShelter), 300);
        cameraController.Boundaries = cam.AddComponent<ProCamera2DNumericBoundaries>();
        // The chained assignment gives Right and Top the same value. With Left and Bottom at -13
        // below, the allowed area is a square 26 units wide centred on the origin.
        cameraController.Boundaries.RightBoundary = cameraController.Boundaries.TopBoundary = 13; // fully zoomed out: one point
        cameraController.Boundaries.LeftBoundary = cameraController.Boundaries.BottomBoundary = -13;
        // Three waypoints that leave from (0, 0) and return to it through (4, 2), all at z = -100.
        // The camera ends where it started and at the same depth.
        cameraController.path = Path(cam, "Path", new Vector3(0, 0, -100), new Vector3(4, 2, -100), new Vector3(0, 0, -100));

        // One object holds every manager. Later Build* methods add more components to it and look
        // some of them up again with GetComponent.
        GameObject managers = Go("Managers");
        managers.AddComponent<DataManager>();
        GameManager gameManager = managers.AddComponent<GameManager>();
        managers.AddComponent<ShopManager>();
        Configuration configuration = managers.AddComponent<Configuration>();
        SFXManager sfx = managers.AddComponent<SFXManager>();
        PoolManager pool = managers.AddComponent<PoolManager>();
        managers.AddComponent<SelectOutlight>();
        managers.AddComponent<SelectShelter>();
        managers.AddComponent<SelectProduction>();
        managers.AddComponent<SelectCross>();
        managers.AddComponent<AdsManager>();
        managers.AddComponent<GoogleAnalyticsV4>();
        // The HUD is a root screen canvas. Most panels below are parented here and built inactive
        // until a script shows them.
        hud = UI("HUD", null).transform;
        // The world canvas collects the popups that sit over the farm. Every child it has when the
        // AutoScale loop in Build runs gets AutoScale.
        canvasWorld = UI("WorldCanvas", null).transform;
        canvasWorld.localScale = new Vector3(0.01f, 0.01f, 1); // a world-space canvas: 100 canvas units a world unit

        // sounds
        sfx.music = managers.AddComponent<AudioSource>();
        sfx.sound = managers.AddComponent<AudioSource>();
        // The chained assignment puts one AudioClip object into all five fields. The next line
        // does the same for the four farming sounds with another clip.
        sfx.clip_collect_gold = sfx.clip_collect_gem = sfx.clip_collect_experience = sfx.clip_levelup = sfx.clip_luckywheel = new AudioClip();
        sfx.clip_cut_tree = sfx.clip_harvest_field = sfx.clip_touch_field = sfx.clip_touch_tree = new AudioClip();
        // Eight slots that are left empty here; the array's length sets how many animal sounds
        // there are room for.
        sfx.clip_animal = new AudioClip[8];

        // art: blank sprites, arrays as long as the indexes the scripts use
        configuration.SkeletonDataCrop = new SkeletonDataAsset[22];
        // Each of the 22 entries is its own SkeletonDataAsset, unlike the sprite arrays below.
        for (int i = 0; i < 22; i++) configuration.SkeletonDataCrop[i] = new SkeletonDataAsset();
        // Chained assignment: the four crop fields share one array of four entries, so a write to
        // one element shows in all four. Each Sprites call makes a new array, so fields on
        // different lines do not share.
        configuration.sprite_state_wheat = configuration.sprite_state_corn = configuration.sprite_state_soybean = configuration.sprite_state_sugarcane = Sprites(4);
        configuration.sprite_state_carrot = configuration.sprite_state_indigo = configuration.sprite_state_pumkin = configuration.sprite_state_cottom = Sprites(4);
        configuration.sprite_state_chili = configuration.sprite_state_tomato = configuration.sprite_state_strawberry = configuration.sprite_state_patato = Sprites(4);
        configuration.sprite_state_rice = configuration.sprite_state_lettuce = Sprites(4);
        // The ten icon fields on these three lines form three groups, each group sharing one
        // 40-entry array.
        configuration.sprite_product = configuration.sprite_icon_crop = configuration.sprite_icon_good = configuration.sprite_icon_feed = Sprites(40);
        configuration.sprite_icon_suppnies = configuration.sprite_icon_harvest_animal = configuration.sprite_icon_barn = Sprites(40);
        configuration.sprite_icon_machine = configuration.sprite_icon_animal = configuration.sprite_icon_location_order = Sprites(40);

        // top bar
        gameManager.tx_gold = Label("Gold", hud);
        gameManager.tx_gem = Label("Gem", hud);
        gameManager.tx_level = Label("Level", hud);
        gameManager.tx_exp = Label("Exp", hud);
        // sliderExp is an Image here, not a Slider.
        gameManager.sliderExp = Img("ExpBar", hud);
        gameManager.tx_storageSilo = Label("Silo", hud);
        gameManager.tx_storageBarn = Label("Barn", hud);
        // The pool's gold and experience targets are the top-bar labels' own transforms, so moving
        // those labels moves the targets.
        pool.storageGold = gameManager.tx_gold.transform;
        pool.storageExp = gameManager.tx_exp.transform;

        // The order matters. BuildBuildings adds LoadData and sets achievementsPanel before
        // BuildVisitors and BuildAchievements read them, and BuildShop and BuildMove fill the
        // world canvas before the loop below.
        BuildShop(managers);
        BuildDialogs(managers);
        BuildStorage(managers, gameManager);
        BuildPool(pool);
        BuildBuildings(managers, gameManager);
        BuildOrders(managers);
        BuildVisitors(managers);
        BuildRoadsideShop(managers);
        BuildWheelAndDaily(managers);
        BuildAchievements(managers);
        BuildIAPAndSetting(managers, sfx);
        BuildMove(managers);
        // childCount includes inactive children, so the seven world panels (Seeds, Feed, TimeLeft,
        // HarvestPanel, Supplies, Products, MoveHint) all get AutoScale. A panel added to
        // canvasWorld after this loop would not.
        for (int i = 0; i < canvasWorld.childCount; i++) canvasWorld.GetChild(i).gameObject.AddComponent<AutoScale>(); // world panels keep their size on screen
        // Runs last and registers the prefabs by name. Nothing above depends on it.
        BuildPrefabs();
    }

    // ---------------- shop ----------------
    static void BuildShop(GameObject managers)
    {
        // The root stays active and holds the Animation. The two clips switch its child called
        // "Window" on and off by path.
        GameObject shopRoot = UI("Shop", hud);
        Animation animation = shopRoot.AddComponent<Animation>();
        // The clip finds its target by the path "Window", so the child created a few lines below
        // must keep that exact name.
        animation.AddClip(ActiveClip("Window", true), "Showshop");
        animation.AddClip(ActiveClip("Window", false), "Hideshop");
        ShopController shopController = shopRoot.AddComponent<ShopController>();
        // The window starts hidden, so the shop appears only when Showshop plays.
        GameObject shop = UI("Window", shopRoot.transform, false);
        shopController.bt_shop = Translated(Btn("ShopButton", hud, null), 16);
        shopController.canvas_shop_wold = canvasWorld.gameObject;
        string[] tabs = { "Buildings", "Animals", "Machines", "Trees", "Bushes" };
        ToggleGroup group = shop.AddComponent<ToggleGroup>();
        shopController.arr_panel_shop = new GameObject[tabs.Length];
        shopController.arr_toggle_control = new Toggle[tabs.Length];
        // Six notice markers: one on each of the five tabs, filled in the loop, and the sixth on
        // the shop button itself.
        shopController.thongbao = new GameObject[6];
        for (int i = 0; i < tabs.Length; i++)
        {
            // The loop variable i is shared by every iteration. A lambda capturing i would see 5
            // after the loop, so each listener captures its own copy.
            int index = i;
            // Only the first tab's panel starts active, matching the toggle that starts on.
            shopController.arr_panel_shop[i] = UI(tabs[i], shop.transform, i == 0);
            Toggle toggle = UI("Tab" + tabs[i], shop.transform).AddComponent<Toggle>();
            toggle.group = group;
            toggle.isOn = i == 0;
            // The listener ignores the bool. It runs OnClickToggle with the tab's index both when
            // that toggle turns on and when it turns off, which happens when the group switches to
            // another tab.
            toggle.onValueChanged.AddListener(x => shopController.OnClickToggle(index));
            shopController.arr_toggle_control[i] = toggle;
            shopController.thongbao[i] = UI("Notice", toggle.transform, false);
        }
        shopController.thongbao[5] = UI("Notice", shopController.bt_shop.transform, false);
        // Names come out as prefix plus number. "M", 0, 8 gives M0 to M7, the same names
        // BuildPrefabs registers for the field and the shelters; the animals give A1 to A7 and the
        // machines F1 to F14.
        shopController.arr_item_shelter = ShopItems(shopController.arr_panel_shop[0], "M", 0, 8);
        shopController.arr_item_animal = ShopItems(shopController.arr_panel_shop[1], "A", 1, 7);
        shopController.arr_item_machine = ShopItems(shopController.arr_panel_shop[2], "F", 1, 14);
        shopController.arr_item_tree = ShopItems(shopController.arr_panel_shop[3], "Tree", 1, 22);
        shopController.arr_item_bush = ShopItems(shopController.arr_panel_shop[4], "Bush", 1, 22);
        Translated(Label("Title", shop.transform), 16);
        // the scroll arrows: holding one scrolls the window's items (its first child's) that way
        ScrollRect scroll = shopRoot.AddComponent<ScrollRect>();
        scroll.content = shop.GetComponent<RectTransform>();
        // Two arrows. Step -10 makes ScrollLeft and +10 makes ScrollRight, and each step goes into
        // that arrow's offef.
        foreach (float step in new[] { -10f, 10f })
        {
            ChangedValueCrollView arrow = Img(step < 0 ? "ScrollLeft" : "ScrollRight", shop.transform).gameObject.AddComponent<ChangedValueCrollView>();
            arrow.scroll = scroll;
            arrow.offef = step;
        }

        // world-space popups: ResetCanvas hides every child of the canvas
        shopController.panel_shop_crop = UI("Seeds", canvasWorld, false);
        // Seed1 to Seed21 go straight into the Seeds popup.
        shopController.arr_item_crop = ShopItems(shopController.panel_shop_crop, "Seed", 1, 21);

        shopController.panel_shop_feed = UI("Feed", canvasWorld, false);
        ShopFeed shopFeed = shopController.panel_shop_feed.AddComponent<ShopFeed>();
        // iconChild makes an Icon image before the labels, so the icon is child 0. The item, first
        // named FeedItem1, is then renamed FeedItem.
        GameObject feed = ShopItems(shopController.panel_shop_feed, "FeedItem", 1, 1, true)[0];
        feed.name = "FeedItem";
        // The feed popup's icon is the item's own Image (added in ShopItems), not its Icon child.
        shopFeed.icon = feed.GetComponent<Image>();
        shopController.arr_item_feed = new[] { feed };
        GameObject collect = UI("Collect", shopController.panel_shop_feed.transform);
        shopFeed.harvest = collect.AddComponent<Image>();
        // The harvest Image and HarvestIconAnimal share the Collect object.
        shopController.IconHarvestAnimal = collect.AddComponent<HarvestIconAnimal>();

        shopController.panel_time_remaining = UI("TimeLeft", canvasWorld, false);
        TimeRemaining timeRemaining = shopController.panel_time_remaining.AddComponent<TimeRemaining>();
        timeRemaining.tx_Name = Label("Name", timeRemaining.transform);
        timeRemaining.tx_timeremaining = Label("Time", timeRemaining.transform);
        timeRemaining.bt_UseDiamond = Btn("Skip", timeRemaining.transform, null);
        // The gem count is a second Text under the skip button, made after the button's own "Text"
        // child.
        timeRemaining.tx_diamond = Label("Gem", timeRemaining.bt_UseDiamond.transform);
        timeRemaining.slider = Img("Bar", timeRemaining.transform);

        shopController.panel_harvest = UI("HarvestPanel", canvasWorld, false);
        // The sickle carries only an ItemShop with ID "Harvest": no icon and no labels.
        ItemShop sickle = UI("Sickle", shopController.panel_harvest.transform).AddComponent<ItemShop>();
        sickle.ID = "Harvest";

        shopController.panel_supplies = UI("Supplies", canvasWorld, false);
        shopController.icon_supplies = Img("Tool", shopController.panel_supplies.transform);
        Iconsupplies iconSupplies = shopController.icon_supplies.gameObject.AddComponent<Iconsupplies>();
        iconSupplies.tx_current = Label("Count", iconSupplies.transform);

        // machine products
        shopController.panel_product = UI("Products", canvasWorld, false);
        // ShopProduct lives on the managers object and reaches its panel through g_panelshop.
        ShopProduct shopProduct = managers.AddComponent<ShopProduct>();
        shopProduct.g_panelshop = shopController.panel_product;
        shopProduct.tx_nameProduct = Label("Name", shopController.panel_product.transform);
        shopProduct.tx_time = Label("Time", shopController.panel_product.transform);
        shopProduct.arr_itemproduct = new GameObject[12];
        // Twelve product entries. Each is a clickable Image with both an ItemShop and an
        // ItemProduct on one object, a hidden Detail with four material slots, and a Number label
        // in each slot.
        for (int i = 0; i < 12; i++)
        {
            GameObject item = UI("Product" + (i + 1), shopController.panel_product.transform);
            item.AddComponent<Image>();
            ItemProduct itemProduct = item.AddComponent<ItemProduct>();
            itemProduct.itemshop = item.AddComponent<ItemShop>();
            // Every product entry gets the HUD as its canvas, not the world canvas its panel sits
            // in.
            itemProduct.canvas = hud.gameObject;
            itemProduct.grid = UI("Grid", item.transform);
            itemProduct.levlUnlock = Label("Lock", item.transform);
            itemProduct.background = UI("Detail", item.transform, false);
            itemProduct.tx_name = Label("Name", itemProduct.background.transform);
            itemProduct.grid_item_material = new GameObject[4];
            for (int j = 0; j < 4; j++)
            {
                itemProduct.grid_item_material[j] = Img("Material" + (j + 1), itemProduct.background.transform).gameObject;
                Label("Number", itemProduct.grid_item_material[j].transform);
            }
            shopProduct.arr_itemproduct[i] = item;
        }
        // Six queue slots. Each has an icon with a hidden detail card, a gem button, a buy-slot
        // button, and an Empty marker that starts active.
        shopProduct.arr_piwait = new PiWait[6];
        for (int i = 0; i < 6; i++)
        {
            PiWait piWait = UI("Slot" + (i + 1), shopController.panel_product.transform).AddComponent<PiWait>();
            piWait.iconProductWait = Img("Icon", piWait.transform).gameObject;
            IconPiWait icon = piWait.iconProductWait.AddComponent<IconPiWait>();
            // The icon keeps a back reference to its slot. The slot reaches the icon through
            // iconProductWait.
            icon.piWait = piWait;
            GameObject detail = UI("Detail", icon.transform, false);
            icon.tx_NameProduct = Label("Name", detail.transform);
            icon.tx_Content = Label("Content", detail.transform);
            icon.tx_Time = Label("Time", detail.transform);
            piWait.iconProductWait.SetActive(false); // PiWait shows it when a product is queued (LoadSprite)
            piWait.UseGame = Btn("UseGem", piWait.transform, null).gameObject;
            // Btn gives every button a child named "Text". The button object itself has no Text,
            // so GetComponentInChildren returns that caption child, even when it is inactive.
            piWait.tx_Use_Gem = piWait.UseGame.GetComponentInChildren<Text>(true);
            piWait.BuyWait = Btn("BuyWait", piWait.transform, null).gameObject;
            piWait.tx_Buywait = piWait.BuyWait.GetComponentInChildren<Text>(true);
            piWait.emty = UI("Empty", piWait.transform);
            shopProduct.arr_piwait[i] = piWait;
        }
    }

    /// <summary>
    /// Makes a legacy clip, the kind the Animation component plays, that holds the child at path
    /// switched on or off for 0.5 seconds. Example: ActiveClip("Window", false) sets m_IsActive of
    /// the child named Window to 0.
    /// </summary>
    static AnimationClip ActiveClip(string path, bool active)
    {
        AnimationClip clip = new AnimationClip { legacy = true };
        clip.SetCurve(path, typeof(GameObject), "m_IsActive", AnimationCurve.Constant(0, 0.5f, active ? 1 : 0));
        return clip;
    }

    /// <summary>
    /// Builds count shop items named prefix + (first + i). Each item gets an ItemShop, an Image on
    /// itself as its icon, and Name, Price, Lock and Number labels in that child order, with Icon
    /// first when iconChild is set. Example: "Tree", 1, 22 gives Tree1 to Tree22.
    /// </summary>
    static GameObject[] ShopItems(GameObject panel, string prefix, int first, int count, bool iconChild = false)
    {
        var items = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            GameObject go = UI(prefix + (first + i), panel.transform);
            if (iconChild) Img("Icon", go.transform); // ShopFeed dims the item's first child
            ItemShop item = go.AddComponent<ItemShop>();
            item.icon = go.AddComponent<Image>();
            item.tx_name = Label("Name", go.transform);
            item.tx_price = Label("Price", go.transform);
            item.tx_level = Label("Lock", go.transform);
            item.tx_number = Label("Number", go.transform);
            items[i] = go;
        }
        return items;
    }

    // ---------------- dialogs ----------------
    static void BuildDialogs(GameObject managers)
    {
        UIController ui = managers.AddComponent<UIController>();
        ui.panel_dialog = UI("Dialog", hud, false);
        ui.tx_dialog = Label("Text", ui.panel_dialog.transform);
        // The OK caption is fixed text. The buy dialog's buttons below are translated through
        // LoadText instead.
        ui.bt_dialog_ok = Btn("OK", ui.panel_dialog.transform, null, "OK");

        ui.panel_buy = UI("BuyDialog", hud, false);
        ui.tx_buy_title = Label("Title", ui.panel_buy.transform);
        ui.tx_buy_content = Label("Content", ui.panel_buy.transform);
        ui.arr_icon_item = new Image[4];
        ui.arr_tx_item = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            ui.arr_icon_item[i] = Img("Item" + (i + 1), ui.panel_buy.transform);
            ui.arr_tx_item[i] = Label("Text", ui.arr_icon_item[i].transform);
        }
        ui.tx_buy_gem = Label("Gem", ui.panel_buy.transform);
        // Row 2 is also used by the order board's BuyOrder button, so both show the same text.
        ui.bt_buy_ok = Translated(Btn("OK", ui.panel_buy.transform, null), 2);
        ui.bt_buy_cancel = Translated(Btn("Cancel", ui.panel_buy.transform, null), 3);

        ui.panel_levelup = UI("LevelUp", hud, false);
        Translated(Label("Title", ui.panel_levelup.transform), 41);
        ui.tx_levelup_level = Label("Level", ui.panel_levelup.transform);
        ui.tx_levelup_gold = Label("Gold", ui.panel_levelup.transform);
        ui.tx_levelup_gem = Label("Gem", ui.panel_levelup.transform);
        ui.tx_levelup_item = Label("Items", ui.panel_levelup.transform);
        // Row 37 also labels the daily reward's Continue button.
        ui.bt_levelup_continue = Translated(Btn("Continue", ui.panel_levelup.transform, null), 37);
    }

    // ---------------- silo and barn: window, upgrade, sale ----------------
    static void BuildStorage(GameObject managers, GameManager gameManager)
    {
        StorageMananger storage = managers.AddComponent<StorageMananger>();
        GameObject window = UI("Storage", hud);
        // The storage window starts active and carries a UIElement. Its Close button hides it
        // directly through the lambda.
        window.AddComponent<UIElement>();
        Btn("Close", window.transform, () => window.SetActive(false));
        storage.panelshowitemstorage = UI("Items", window.transform);
        storage.tx_title = Label("Title", storage.panelshowitemstorage.transform);
        storage.tx_state = Label("State", storage.panelshowitemstorage.transform);
        // Unlike the top bar's sliderExp, this bar is a real Slider.
        storage.slider = UI("Bar", storage.panelshowitemstorage.transform).AddComponent<Slider>();
        storage.BtAction = Btn("Upgrade", storage.panelshowitemstorage.transform, null);
        storage.grid_item = UI("Grid", UI("Scroll", storage.panelshowitemstorage.transform).transform);
        // A single item under the grid, with an ItemStorage and a Number label.
        GameObject itemStorage = Img("Item", storage.grid_item.transform).gameObject;
        itemStorage.AddComponent<ItemStorage>();
        Label("Number", itemStorage.transform);

        storage.panelupgradestore = UI("UpgradePanel", window.transform);
        storage.Btback = Btn("Back", storage.panelupgradestore.transform, null);
        storage.BtUpgrade = Translated(Btn("Confirm", storage.panelupgradestore.transform, null), 12);
        storage.grid_item_upgrade = UI("Grid", UI("Scroll", storage.panelupgradestore.transform).transform);
        // Three upgrade requirement rows. Each row's gem price is the caption Text of its BuyGem
        // button.
        for (int i = 0; i < 3; i++)
        {
            GameObject go = Img("Item" + (i + 1), storage.grid_item_upgrade.transform).gameObject;
            ItemUpgradestorage item = go.AddComponent<ItemUpgradestorage>();
            item.tx_numbercurrent = Label("Current", go.transform);
            item.tx_numberneed = Label("Need", go.transform);
            item.bt_BuyGem = Btn("BuyGem", go.transform, null);
            item.tx_gem = item.bt_BuyGem.GetComponentInChildren<Text>(true);
        }
        storage.dialog = UI("StorageDialog", hud, false);
        Animation shown = storage.dialog.AddComponent<Animation>(); // on each show the dialog stays two seconds
        shown.clip = new AnimationClip { legacy = true };
        shown.clip.SetCurve("", typeof(GameObject), "m_IsActive", AnimationCurve.Linear(0, 1, 2, 0));
        Label("Text", storage.dialog.transform);
        // The detail card belongs to the storage window, not the HUD, so it is hidden whenever the
        // window is.
        storage.dialogdetail = UI("Detail", window.transform, false);
        storage.tx_tile = Label("Title", storage.dialogdetail.transform);
        storage.tx_content = Label("Content", storage.dialogdetail.transform);
        storage.tx_time = Label("Time", storage.dialogdetail.transform);

        // Sale shares the window object with the storage UI and switches between the storage items
        // panel and its own sell panel.
        Sale sale = window.AddComponent<Sale>();
        sale.panestorage = storage.panelshowitemstorage;
        sale.btClearUp = Translated(Btn("Sell", storage.panelshowitemstorage.transform, null), 52);
        sale.panelclearup = UI("SellPanel", window.transform, false);
        Transform sell = sale.panelclearup.transform;
        ToggleGroup group = sale.panelclearup.AddComponent<ToggleGroup>();
        sale.tg_silo = UI("SiloTab", sell).AddComponent<Toggle>();
        sale.tg_barn = UI("BarnTab", sell).AddComponent<Toggle>();
        // One ToggleGroup holds both tabs, with silo on at the start, so exactly one tab shows as
        // selected.
        sale.tg_silo.group = sale.tg_barn.group = group;
        sale.tg_silo.isOn = true;
        sale.content = UI("Scroll", sell).GetComponent<RectTransform>();
        sale.grid = UI("Grid", sale.content);
        // The sale item is an inactive object parented to the sell panel, not to the grid.
        sale.itemsale = Img("SaleItem", sell).gameObject;
        sale.itemsale.SetActive(false);
        ItemSale itemSale = sale.itemsale.AddComponent<ItemSale>();
        itemSale.icon = sale.itemsale.GetComponent<Image>();
        itemSale.tx_number = Label("Number", sale.itemsale.transform);
        sale.panelproduct = UI("Product", sell);
        sale.icon = Img("Icon", sale.panelproduct.transform);
        sale.tx_number = Label("Number", sale.panelproduct.transform);
        sale.tx_gold = Label("Gold", sale.panelproduct.transform);
        sale.btdecrease = Btn("Less", sale.panelproduct.transform, null);
        sale.btincrease = Btn("More", sale.panelproduct.transform, null);
        sale.btSale = Translated(Btn("SellOK", sale.panelproduct.transform, null), 31);
        sale.effect = UI("Effect", sell, false);
        sale.tx_effetNumber = Label("Gold", sale.effect.transform);
        // The back button hides the sell panel and then shows the storage items panel, the reverse
        // of opening the sale view.
        Translated(Btn("Back", sell, () => { sale.panelclearup.SetActive(false); sale.panestorage.SetActive(true); }), 13);
    }

    static void BuildPool(PoolManager pool)
    {
        // The storage icon panel starts hidden, with Silo and Barn children that stay active
        // inside it.
        pool.storage = UI("StorageIcon", hud, false);
        pool.storagesilo = UI("Silo", pool.storage.transform);
        pool.storagebarn = UI("Barn", pool.storage.transform);
        pool.effectbuilding = Pool("BuildEffect");
        pool.g_effect_seed = Pool("SeedEffect");
        pool.g_effect_harvest = Pool("HarvestEffect");
        pool.g_effect_start = Pool("StarEffect");
        pool.g_effect_gold = Pool("GoldEffect");
    }

    /// <summary>
    /// Makes five inactive objects named name0 to name4 under a root object called name, and
    /// returns them as a list. Each has a SpriteRenderer and a Text on a RectTransform child.
    /// Example: Pool("GoldEffect") gives GoldEffect0 to GoldEffect4.
    /// </summary>
    static List<GameObject> Pool(string name)
    {
        var list = new List<GameObject>();
        GameObject parent = Go(name);
        for (int i = 0; i < 5; i++)
        {
            GameObject go = Go(name + i, parent.transform);
            PoolItem item = go.AddComponent<PoolItem>();
            item.icon = go.AddComponent<SpriteRenderer>();
            item.tx_number = UI("Number", go.transform).AddComponent<Text>();
            go.SetActive(false);
            list.Add(go);
        }
        return list;
    }

    // ---------------- the farm: silo, barn, main house, obstacles' loader ----------------
    static void BuildBuildings(GameObject managers, GameManager gameManager)
    {
        LoadData loadData = managers.AddComponent<LoadData>();
        // The silo stands at (8, 4) and the barn at (10, 5), both made by StorageBuilding.
        gameManager.Silo = StorageBuilding("Silo", "SILO", Storage.TypeStorage.SiloStorage, new Vector3(8, 4, 0));
        gameManager.Barn = StorageBuilding("Barn", "BARN", Storage.TypeStorage.BarnStorage, new Vector3(10, 5, 0));
        // LoadData's map object list holds just these two buildings.
        loadData.ls_MapObject = new[] { gameManager.Silo.gameObject, gameManager.Barn.gameObject };

        GameObject house = Go("MainHouse", null, new Vector3(0, 6, 0));
        Box(house, 4, 3);
        house.AddComponent<SpriteRenderer>();
        house.AddComponent<SetLayer>();
        MainHouse mainHouse = house.AddComponent<MainHouse>();
        // The chained assignment also stores the panel in the static field that BuildAchievements
        // fills later.
        mainHouse.panel = achievementsPanel = UI("Achievements", hud, false);
        mainHouse.title = Label("Title", mainHouse.panel.transform);
        Btn("Close", mainHouse.panel.transform, () => mainHouse.panel.SetActive(false));
    }

    /// <summary>
    /// Makes a storage building at a world position: a 2×2 box, a Storage of the given type, a
    /// shared two-entry sprite array for both states, and an ItemMapObject with the given ID whose
    /// drag is that Storage. A Body child with a 2×2 box points back to the Storage through
    /// BodyStorage.
    /// </summary>
    static Storage StorageBuilding(string name, string id, Storage.TypeStorage type, Vector3 position)
    {
        GameObject go = Go(name, null, position);
        Box(go, 2, 2);
        Storage storage = go.AddComponent<Storage>();
        storage.typestorage = type;
        storage.spriterender = go.AddComponent<SpriteRenderer>();
        storage.sprite_statesilo = storage.sprite_statebarn = Sprites(2);
        // The same two offsets Distances sets. They are written here because the object is a
        // Storage.
        storage.DistanceX = new Vector2(2, 0);
        storage.DistanceY = new Vector2(2, 2);
        ItemMapObject mapObject = go.AddComponent<ItemMapObject>();
        mapObject.ID = id;
        mapObject.drag = storage;
        Body(go, 2).AddComponent<BodyStorage>().Storage = storage;
        return storage;
    }

    // ---------------- orders and truck ----------------
    static void BuildOrders(GameObject managers)
    {
        GameObject board = Go("OrderBoard", null, new Vector3(4, 6, 0));
        Box(board, 2, 2);
        board.AddComponent<SpriteRenderer>();
        board.AddComponent<SetLayer>();
        board.AddComponent<OrderBoard>();

        // The truck waits at (4, 2), the end point of its start path.
        GameObject truckGo = Go("Truck", null, new Vector3(4, 2, 0));
        Box(truckGo, 2, 1);
        truckGo.AddComponent<MeshRenderer>();
        truckGo.AddComponent<TruckPosAuto>();
        Trucks truck = truckGo.AddComponent<Trucks>();
        truck.postart = Go("TruckStart", null, new Vector3(-14, 2, 0)).transform;
        // PathStart runs from the truck's start (-14, 2) to its waiting spot (4, 2).
        truck.pathstart = Path(truckGo, "PathStart", new Vector3(-14, 2, 0), new Vector3(4, 2, 0));
        truck.path = new DOTweenPath[6];
        // The six legs are chained: each starts where the one before ends, -14 → -6 → 0 → 4 → 8 →
        // 14 → 18 along y = 2.
        truck.path[0] = Path(truckGo, "Path0", new Vector3(-14, 2, 0), new Vector3(-6, 2, 0));
        truck.path[1] = Path(truckGo, "Path1", new Vector3(-6, 2, 0), new Vector3(0, 2, 0));
        truck.path[2] = Path(truckGo, "Path2", new Vector3(0, 2, 0), new Vector3(4, 2, 0));
        truck.path[3] = Path(truckGo, "Path3", new Vector3(4, 2, 0), new Vector3(8, 2, 0));
        truck.path[4] = Path(truckGo, "Path4", new Vector3(8, 2, 0), new Vector3(14, 2, 0));
        truck.path[5] = Path(truckGo, "Path5", new Vector3(14, 2, 0), new Vector3(18, 2, 0));
        // One duration per leg, with indexes matching the path array: 2 for each of the six.
        truck.timeMove = new float[] { 2, 2, 2, 2, 2, 2 };
        truck.StateStruck = new GameObject[7];
        // Seven state children, State0 to State6, under the truck.
        for (int i = 0; i < 7; i++) truck.StateStruck[i] = Go("State" + i, truckGo.transform);
        truck.effect = Go("Effect", truckGo.transform);

        OrderManager orders = managers.AddComponent<OrderManager>();
        orders.truck = truck;
        orders.order = UI("Orders", hud, false);
        Transform panel = orders.order.transform;
        Btn("Close", panel, () => orders.order.SetActive(false));
        Translated(Label("Title", panel), 17);
        // Three arrays of six, filled in step in the loop so that index i refers to the same order
        // slot in each.
        orders.grid_itemorder = new ItemOrder[6];
        orders.gridorder = new GameObject[6];
        orders.grid_itemorderProduct = new ItemOrderProduct[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject go = UI("Order" + (i + 1), panel);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            ItemOrder itemOrder = go.AddComponent<ItemOrder>();
            itemOrder.BackgroundEnabled = UI("Background", go.transform);
            itemOrder.tx_Location = Label("Location", itemOrder.BackgroundEnabled.transform);
            itemOrder.tx_Gold = Label("Gold", itemOrder.BackgroundEnabled.transform);
            itemOrder.tx_Exp = Label("Exp", itemOrder.BackgroundEnabled.transform);
            itemOrder.Oclock = UI("Clock", go.transform);
            itemOrder.Tick = UI("Tick", go.transform);
            orders.grid_itemorder[i] = itemOrder;
            orders.gridorder[i] = UI("Mark" + (i + 1), panel);
            // Each mark carries its own Tick child.
            UI("Tick", orders.gridorder[i].transform);

            GameObject product = UI("Need" + (i + 1), panel);
            ItemOrderProduct itemOrderProduct = product.AddComponent<ItemOrderProduct>();
            itemOrderProduct.icon = Img("Icon", product.transform);
            // The product icon keeps a back reference to its ItemOrderProduct.
            itemOrderProduct.icon.gameObject.AddComponent<IconOrderPorduct>().itemorderproduct = itemOrderProduct;
            itemOrderProduct.tx_Current = Label("Current", product.transform);
            itemOrderProduct.tx_Need = Label("Need", product.transform);
            itemOrderProduct.tick = UI("Tick", product.transform);
            orders.grid_itemorderProduct[i] = itemOrderProduct;
        }
        orders.resources = UI("Resources", panel);
        orders.buyorder = UI("NewOrder", panel, false);
        orders.tx_dialogBuyOrder = Label("Text", orders.buyorder.transform);
        // The wait label starts hidden, and its TimeOrder writes to that same Text.
        orders.tx_time = Label("Wait", panel);
        orders.tx_time.gameObject.SetActive(false);
        orders.tx_time.gameObject.AddComponent<TimeOrder>().tx_time = orders.tx_time;
        orders.tx_Location = Label("Location", panel);
        orders.tx_gold = Label("Gold", orders.resources.transform);
        orders.tx_exp = Label("Exp", orders.resources.transform);
        orders.iconLocation = Img("LocationIcon", panel);
        orders.bt_Buy = Translated(Btn("Deliver", panel, null), 51);
        orders.bt_BuyOrder = Translated(Btn("BuyOrder", panel, null), 2);
        orders.bt_DeleteOder = Translated(Btn("Delete", panel, null), 47);
        orders.dialogProduct = UI("ProductInfo", panel, false);
        orders.tx_Name = Label("Name", orders.dialogProduct.transform);
        orders.tx_Content = Label("Content", orders.dialogProduct.transform);
        orders.tx_Time = Label("Time", orders.dialogProduct.transform);
    }

    // ---------------- visitors ----------------
    static void BuildVisitors(GameObject managers)
    {
        NPCManager npcManager = managers.AddComponent<NPCManager>();
        GameObject visitors = Go("Visitors");
        // The leaving paths retrace the arriving ones in reverse: -16 → -13 → -11 to come in, and
        // -11 → -13 → -16 to go out, all on y = 0.
        npcManager.npcpathon = Path(visitors, "PathOn", new Vector3(-16, 0, 0), new Vector3(-13, 0, 0));
        npcManager.npcpathon1 = Path(visitors, "PathOn1", new Vector3(-13, 0, 0), new Vector3(-11, 0, 0));
        npcManager.npcpathoff = Path(visitors, "PathOff", new Vector3(-11, 0, 0), new Vector3(-13, 0, 0));
        npcManager.npcpathoff1 = Path(visitors, "PathOff1", new Vector3(-13, 0, 0), new Vector3(-16, 0, 0));
        npcManager.gridPointIdle = Go("IdlePoints", visitors.transform);
        // Two idle points at (-11, 1) and (-11, -1), next to where the arriving paths end.
        Go("Point1", npcManager.gridPointIdle.transform, new Vector3(-11, 1, 0));
        Go("Point2", npcManager.gridPointIdle.transform, new Vector3(-11, -1, 0));
        npcManager.gridNPCpoint = Go("People", visitors.transform);
        // Reads the LoadData that BuildBuildings added. If this ran first, GetComponent would
        // return null.
        managers.GetComponent<LoadData>().parenNPC = npcManager.gridNPCpoint;
        npcManager.spine = new GameObject[3];
        npcManager.panel_NPC = UI("Visitor", hud, false);
        Transform panel = npcManager.panel_NPC.transform;
        // Starts at 1, so only spine indexes 1 and 2 and two visitors (Visitor1, Visitor2) are
        // created; index 0 of the three-entry array is left empty.
        for (int i = 1; i < 3; i++)
        {
            npcManager.spine[i] = UI("Face" + i, panel);
            GameObject person = Go("Visitor" + i, npcManager.gridNPCpoint.transform);
            Box(person, 1, 2);
            person.AddComponent<Animator>();
            PersonNPC npc = person.AddComponent<PersonNPC>();
            npc.mesh = person.AddComponent<MeshRenderer>();
            npc.NameAnimationGiaoDich = new[] { "idle", "talk" };
            npc.NameAnimationMove = "walk";
            npc.TimeMove = 6;
            // Each visitor gets its own start marker at (-16, 0) under Visitors, and a start path
            // from there to (-11, 0).
            npc.postart = Go("Start" + i, visitors.transform, new Vector3(-16, 0, 0)).transform;
            npc.pathstart = Path(person, "PathStart", new Vector3(-16, 0, 0), new Vector3(-11, 0, 0));
        }
        npcManager.tx_title = Label("Title", panel);
        npcManager.tx_youhave = Label("YouHave", panel);
        npcManager.tx_number_product = Label("Number", panel);
        npcManager.tx_gold = Label("Gold", panel);
        npcManager.icon_product = Img("Icon", panel);
        npcManager.icon_youhave = Img("IconYouHave", panel);
        npcManager.bt_yes = Btn("Yes", panel, null);
        // The yes, no and wait captions are each button's "Text" child, found through
        // GetComponentInChildren.
        npcManager.tx_yes = npcManager.bt_yes.GetComponentInChildren<Text>(true);
        npcManager.bt_no = Btn("No", panel, null);
        npcManager.tx_no = npcManager.bt_no.GetComponentInChildren<Text>(true);
        npcManager.bt_wait = Btn("Wait", panel, null);
        npcManager.tx_wait = npcManager.bt_wait.GetComponentInChildren<Text>(true);
    }

    // ---------------- roadside shop ----------------
    static void BuildRoadsideShop(GameObject managers)
    {
        GameObject stall = Go("RoadsideShop", null, new Vector3(-8, 6, 0));
        Box(stall, 2, 2);
        stall.AddComponent<SpriteRenderer>();
        stall.AddComponent<SetLayer>();
        stall.AddComponent<CollapseShop>();

        GameObject panelGo = UI("Roadside", hud, false);
        Transform panel = panelGo.transform;
        Btn("Close", panel, () => panelGo.SetActive(false));
        Translated(Label("Title", panel), 53);
        ShopInGame shop = managers.AddComponent<ShopInGame>();
        shop.panelShopingame = panelGo;
        shop.tx_timeremaining = Label("NewStockIn", panel);
        shop.ls_itemshopingame = new List<ItemShopIngame>();
        // Ten stock slots. Each slot is its own buy Button, with a hidden Sold overlay whose
        // button calls that slot's OnRestock.
        for (int i = 0; i < 10; i++)
        {
            GameObject go = UI("Item" + (i + 1), panel);
            go.AddComponent<Image>();
            ItemShopIngame item = go.AddComponent<ItemShopIngame>();
            item.bt_buy = go.AddComponent<Button>();
            item.icon = Img("Icon", go.transform);
            item.tx_number = Label("Number", go.transform);
            item.tx_gold = Label("Gold", go.transform);
            item.panelClock = UI("Sold", go.transform, false);
            item.panelClock.AddComponent<Image>();
            // The method group is bound to this slot's ItemShopIngame when the listener is added,
            // so each overlay restocks only its own slot.
            item.panelClock.AddComponent<Button>().onClick.AddListener(item.OnRestock);
            shop.ls_itemshopingame.Add(item);
        }
        shop.panelConfirmBuy = UI("ConfirmBuy", panel, false);
        shop.btbuy = Btn("OK", shop.panelConfirmBuy.transform, null);
        shop.tx_number = Label("Number", shop.panelConfirmBuy.transform);
        shop.tx_gold = Label("Gold", shop.panelConfirmBuy.transform);
        shop.icon = Img("Icon", shop.panelConfirmBuy.transform);
        shop.panelConfirmStock = UI("Restock", panel, false);
        shop.tx_title = Label("Title", shop.panelConfirmStock.transform);
        shop.bt_stock = Translated(Btn("OK", shop.panelConfirmStock.transform, null), 56);
        // The new-stock button sits on the roadside panel itself, outside the restock dialog.
        shop.bt_newitem = Translated(Btn("NewStock", panel, null), 54);
        shop.Effect = UI("Effect", panel, false);
        shop.icon_effect = Img("Icon", shop.Effect.transform);
    }

    // ---------------- lucky wheel and daily reward ----------------
    static void BuildWheelAndDaily(GameObject managers)
    {
        GameObject wheelGo = Go("LuckyWheelStand", null, new Vector3(-4, 6, 0));
        Box(wheelGo, 2, 2);
        wheelGo.AddComponent<SpriteRenderer>();
        wheelGo.AddComponent<SetLayer>();
        Luckywheel wheel = wheelGo.AddComponent<Luckywheel>();
        wheel.panelLuckyWheel = UI("LuckyWheel", hud, false);
        Transform panel = wheel.panelLuckyWheel.transform;
        Translated(Label("Title", panel), 22);
        // The wheel's ItemCircle must exist before the next line, which binds its OnSpin to the
        // Spin button.
        wheel.itemcircle = UI("Wheel", panel).AddComponent<ItemCircle>();
        wheel.btspin = Translated(Btn("Spin", panel, wheel.itemcircle.OnSpin), 23);
        // The new-spin button reuses row 23. Its gem label is added after the caption child, so
        // Translated finds the caption.
        wheel.bt_newspin = Translated(Btn("NewSpin", panel, null), 23);
        wheel.bt_newspin.gameObject.AddComponent<Animator>();
        wheel.tx_gem = Label("Gem", wheel.bt_newspin.transform);
        wheel.btnclose = Btn("Close", panel, null);
        wheel.icon_bonus = new Image[12];
        // Twelve prize images sit under the wheel object, not under the panel.
        for (int i = 0; i < 12; i++) wheel.icon_bonus[i] = Img("Prize" + (i + 1), wheel.itemcircle.transform);
        wheel.ID_product = new List<string>();
        wheel.grid_star = new List<GameObject>();
        for (int i = 0; i < 3; i++) wheel.grid_star.Add(UI("Star" + (i + 1), panel));
        wheel.effect = UI("Effect", panel, false);
        wheel.icon = Img("Icon", wheel.effect.transform);
        wheel.spriteStar = wheel.spriteGem = blank;
        wheel.mask = UI("Mask", panel);

        Dailyday daily = managers.AddComponent<Dailyday>();
        daily.Paneldailyday = UI("Daily", hud, false);
        daily.Effect = UI("Effect", daily.Paneldailyday.transform);
        Translated(Label("Title", daily.Paneldailyday.transform), 21);
        daily.arr_icon = new Image[28];
        // 28 day tiles. Each has a Number label and a hidden Done marker.
        for (int i = 0; i < 28; i++)
        {
            daily.arr_icon[i] = Img("Day" + (i + 1), daily.Paneldailyday.transform);
            Label("Number", daily.arr_icon[i].transform);
            UI("Done", daily.arr_icon[i].transform, false);
        }
        daily.sp_gold = daily.sp_gem = daily.sp_exp = blank;
        // Continue is wired straight to daily.Continues and translated with row 37.
        Translated(Btn("Continue", daily.Paneldailyday.transform, daily.Continues), 37);
    }

    // ---------------- achievements (the main house's panel) ----------------
    static void BuildAchievements(GameObject managers)
    {
        Achievements achievements = managers.AddComponent<Achievements>();
        // The list sits inside the main house's panel, through the static field set in
        // BuildBuildings.
        achievements.content = UI("List", achievementsPanel.transform).GetComponent<RectTransform>();
        achievements.effectAchievements = UI("AchievementNotice", hud, false);
        achievements.uieffect = UI("Effect", achievementsPanel.transform, false);
        achievements.grid_itemachievement = new ItemAchievement[14];
        // Fourteen achievement rows. Each has five labels, an image bar, three stars, and a
        // Receive button bound to that row's ItemAchievement.
        for (int i = 0; i < 14; i++)
        {
            GameObject go = UI("AC" + (i + 1), achievements.content);
            ItemAchievement item = go.AddComponent<ItemAchievement>();
            item.tx_name = Label("Name", go.transform);
            item.tx_content = Label("Content", go.transform);
            item.tx_state = Label("State", go.transform);
            item.tx_exp = Label("Exp", go.transform);
            item.tx_gem = Label("Gem", go.transform);
            item.slide = Img("Bar", go.transform);
            item.bt_receive = Translated(Btn("Receive", go.transform, item.Receive), 42);
            item.grid_star = new GameObject[3];
            for (int j = 0; j < 3; j++) item.grid_star[j] = UI("Star" + (j + 1), go.transform);
            achievements.grid_itemachievement[i] = item;
        }
    }

    // ---------------- buying gold and gems, settings ----------------
    static void BuildIAPAndSetting(GameObject managers, SFXManager sfx)
    {
        IAP iap = managers.AddComponent<IAP>();
        iap.iapdemo = managers.AddComponent<IAPDemo>();
        // The package arrays are parallel: index i in the ids, names, amounts and prices describes
        // one package. Example: index 2 is "gold3", "Sack of gold", 6000 gold for 4.99.
        iap.PackageGold = new[] { "gold1", "gold2", "gold3", "gold4", "gold5", "gold6" };
        iap.NamePackageGold = new[] { "Pile of gold", "Bag of gold", "Sack of gold", "Box of gold", "Crate of gold", "Vault of gold" };
        iap.PackageGem = new[] { "gem1", "gem2", "gem3", "gem4", "gem5", "gem6" };
        iap.NamePackagegem = new[] { "Handful of gems", "Pouch of gems", "Bag of gems", "Box of gems", "Chest of gems", "Vault of gems" };
        iap.arr_gold = new List<int> { 1000, 2500, 6000, 14000, 32000, 80000 };
        iap.arr_gold_price = new List<float> { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f };
        iap.arr_gem = new List<int> { 20, 50, 120, 280, 650, 1600 };
        iap.arr_gem_price = new List<float> { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f };
        // One array of seven blank sprites serves the gold and the gem icons alike.
        iap.arr_prite_gold = iap.arr_prite_gem = Sprites(7);
        iap.bt_buyGold = Translated(Btn("BuyGold", hud, null), 38);
        iap.bt_buyGem = Translated(Btn("BuyGem", hud, null), 40);
        iap.panelIAP = UI("IAP", hud, false);
        Transform panel = iap.panelIAP.transform;
        iap.title = Label("Title", panel);
        iap.bt_continues = Btn("Close", panel, null);
        // The gold and gem tab buttons reuse rows 38 and 40, the same rows as the HUD's BuyGold
        // and BuyGem buttons.
        Translated(Btn("GoldTab", panel, iap.IAPGold), 38);
        Translated(Btn("GemTab", panel, iap.IAPGem), 40);
        iap.arr_icon = new Image[6];
        iap.arr_itemIAP = new ItemIAP[6];
        iap.tx_namepackage = new Text[6];
        iap.tx_coint = new Text[6];
        iap.tx_price = new Text[6];
        // Six package entries, each a clickable Image with an ItemIAP, an icon and three labels,
        // stored at the same index across the five arrays.
        for (int i = 0; i < 6; i++)
        {
            GameObject go = UI("Package" + (i + 1), panel);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            iap.arr_itemIAP[i] = go.AddComponent<ItemIAP>();
            iap.arr_icon[i] = Img("Icon", go.transform);
            iap.tx_namepackage[i] = Label("Name", go.transform);
            iap.tx_coint[i] = Label("Amount", go.transform);
            iap.tx_price[i] = Label("Price", go.transform);
        }

        Setting setting = managers.AddComponent<Setting>();
        setting.sfx = sfx;
        setting.btsetting = Translated(Btn("SettingButton", hud, null), 32);
        // The settings panel starts active and carries a UIElement, like the storage window.
        setting.panelsetting = UI("Setting", hud);
        setting.panelsetting.AddComponent<UIElement>();
        Transform s = setting.panelsetting.transform;
        setting.tx_title = Label("Title", s);
        setting.bt_music = Btn("Music", s, null);
        setting.tx_music = setting.bt_music.GetComponentInChildren<Text>(true);
        // The music and sound icons are the buttons' own Images. Both sets of toggle sprites share
        // one two-entry array.
        setting.iconmusic = setting.bt_music.GetComponent<Image>();
        setting.bt_sound = Btn("Sound", s, null);
        setting.tx_Sound = setting.bt_sound.GetComponentInChildren<Text>(true);
        setting.iconsound = setting.bt_sound.GetComponent<Image>();
        setting.sp_music = setting.sp_sound = Sprites(2);
        setting.tx_language = Label("Language", s);
        // Fixed captions: the language names and the name-change OK are set here, not through a
        // DIALOG row.
        setting.bt_language_english = Btn("English", s, null, "English");
        setting.bt_language_tiengviet = Btn("TiengViet", s, null, "Tiếng Việt");
        setting.tx_changename = Label("ChangeName", s);
        setting.input_Name = UI("Name", s).AddComponent<InputField>();
        setting.bt_continues_changedName = Btn("NameOK", s, null, "OK");
        setting.bt_continues = Btn("Continue", s, null);
    }

    static void BuildMove(GameObject managers)
    {
        MoveBuilding move = managers.AddComponent<MoveBuilding>();
        move.panelMoveBuilding = UI("MovePanel", hud, false);
        // OK, Rotate and Cancel are bound to the methods of the MoveBuilding made two lines up.
        Btn("OK", move.panelMoveBuilding.transform, move.bt_ok);
        Btn("Rotate", move.panelMoveBuilding.transform, move.bt_rotate);
        Btn("Cancel", move.panelMoveBuilding.transform, move.bt_cancel);
        // Being on the world canvas and built before the AutoScale loop, the move hint gets
        // AutoScale too.
        move.panelMove = UI("MoveHint", canvasWorld, false);
        move.slider = Img("Bar", move.panelMove.transform);
    }

    // ---------------- prefabs (Resources/Prefabs/UI/<NameItemResources>/<ID>) ----------------
    static void BuildPrefabs()
    {
        // Two separate Shader objects that the field swaps between, one for the highlighted state
        // and one for the plain state.
        Shader outlight = new Shader(), nooutlight = new Shader();
        // The field prefab is named M0 and filed under Shelter, matching the first building item
        // in the shop.
        GameObject field = Go("M0");
        Box(field, 2, 2);
        Field f = field.AddComponent<Field>();
        f.sprite_current = Go("Crop", field.transform);
        f.sprite_current.AddComponent<SpriteRenderer>();
        f.sprite_harvest = Go("Ripe", field.transform);
        f.sprite_harvest.AddComponent<SkeletonAnimation>();
        f.sprite_harvest.AddComponent<FieldAnimation>().AnimationHarvest = "harvest";
        // The ripe crop starts hidden, and the Crop sprite shows instead.
        f.sprite_harvest.SetActive(false);
        f.mehs = Go("Ground", field.transform).AddComponent<MeshRenderer>();
        f.outlight = outlight;
        f.nooutlight = nooutlight;
        Distances(f);
        // The key is "Prefabs/UI/" + the folder enum's name + "/" + the object's name, for example
        // "Prefabs/UI/Shelter/M0".
        Prefab(NameItemResources.Shelter, field);

        // One pass per number 1 to 7 makes both shelter Mi and animal Ai, so the two sets always
        // match in count.
        for (int i = 1; i <= 7; i++)
        {
            GameObject go = Go("M" + i);
            Box(go, 3, 3);
            Shelter shelter = go.AddComponent<Shelter>();
            shelter.ID = "M" + i;
            shelter.animal = Go("Animals", go.transform);
            shelter.border = Go("Border", go.transform);
            // The UI point sits 2.5 units above the shelter's origin, since Go sets a child's
            // local position.
            shelter.pointUI = Go("PointUI", go.transform, new Vector3(0, 2.5f, 0));
            shelter.point = new Transform[3];
            // Three points at x = j - 1 and y = 0.5·(j % 2): (-1, 0), (0, 0.5) and (1, 0).
            for (int j = 0; j < 3; j++) shelter.point[j] = Go("Point" + j, go.transform, new Vector3(j - 1, 0.5f * (j % 2), 0)).transform;
            GameObject body = Body(go, 3);
            body.AddComponent<Shel>().shelter = shelter;
            Distances(shelter);
            Prefab(NameItemResources.Shelter, go);

            GameObject animalGo = Go("A" + i);
            Box(animalGo, 0.8f, 0.8f);
            animalGo.AddComponent<SpriteRenderer>();
            Animal animal = animalGo.AddComponent<Animal>();
            animal.ID = "A" + i;
            Distances(animal);
            Prefab(NameItemResources.Animal, animalGo);
        }

        // Machines F1 to F14. NumberState is 3, matching the three state children made below.
        for (int i = 1; i <= 14; i++)
        {
            GameObject go = Go("F" + i);
            Box(go, 3, 3);
            Production production = go.AddComponent<Production>();
            production.ID = "F" + i;
            production.NumberState = 3;
            production.skeletonAnimation = go.AddComponent<SkeletonAnimation>();
            production.grid_state = Go("States", go.transform);
            for (int j = 0; j < 3; j++) Go("State" + j, production.grid_state.transform);
            // Only the third state, index 2, gets an Animator.
            production.grid_state.transform.GetChild(2).gameObject.AddComponent<Animator>();
            // The done area sits 1.5 units above the machine and holds six product slots, each
            // with a SpriteRenderer and a ProductDone.
            production.grid_productdone = Go("Done", go.transform, new Vector3(0, 1.5f, 0));
            for (int j = 0; j < 6; j++)
            {
                GameObject done = Go("Product" + j, production.grid_productdone.transform);
                done.AddComponent<SpriteRenderer>();
                done.AddComponent<ProductDone>();
            }
            GameObject body = Body(go, 3);
            body.AddComponent<ItemProduction>().production = production;
            Distances(production);
            Prefab(NameItemResources.Machine, go);
        }

        foreach (string id in new[] { "TC1", "TC2", "BC1", "BC2" })
        {
            GameObject go = Go(id);
            TreeAndBush tree = go.AddComponent<TreeAndBush>();
            tree.ID = id;
            // Ids starting with TC are trees that break into S2; the BC ids are bushes that break
            // into S4.
            tree.typeTree = id.StartsWith("TC") ? TypeTree.Trees : TypeTree.Bush;
            tree.IDBreak = id.StartsWith("TC") ? "S2" : "S4";
            // The 1.5×1.5 box made here is also stored as the tree's collider.
            tree.collider = Box(go, 1.5f, 1.5f);
            go.AddComponent<Rigidbody2D>();
            tree.skeleton = go.AddComponent<SkeletonAnimation>();
            tree.statetree = new GameObject[5];
            for (int j = 0; j < 5; j++) tree.statetree[j] = Go("State" + j, go.transform);
            // Five state children, with the last one hidden at the start.
            tree.statetree[4].SetActive(false);
            GameObject body = Body(go, 1.5f);
            body.AddComponent<ItemTreeAndBush>().treeandbush = tree;
            body.AddComponent<HarvestTree>().treeandbush = tree;
            Distances(tree);
            Prefab(NameItemResources.TreeAndBush, go);
        }

        foreach (string id in new[] { "E1", "E2" })
        {
            GameObject go = Go(id);
            TreeDeco deco = go.AddComponent<TreeDeco>();
            deco.ID = id;
            // E1 breaks into S1 and E2 into S3. The effect child starts hidden.
            deco.IDBreak = id == "E1" ? "S1" : "S3";
            deco.skeleton = go.AddComponent<SkeletonAnimation>();
            deco.AnimationIdle = "idle";
            deco.AnimationBreak = "break";
            deco.Effect = Go("Effect", go.transform);
            deco.Effect.SetActive(false);
            GameObject body = Body(go, 1.5f);
            body.AddComponent<ItemTree>().treeDeco = deco;
            Distances(deco);
            Prefab(NameItemResources.TreeDeco, go);
        }

        // Three item prefabs are filed under the Item folder, each with a SpriteRenderer and its
        // script: ItemDrag, Harvest and HarvestAnimal.
        GameObject seed = Go("ItemDrag");
        seed.AddComponent<SpriteRenderer>();
        seed.AddComponent<ItemDrag>();
        Prefab(NameItemResources.Item, seed);
        GameObject harvest = Go("Harvest");
        harvest.AddComponent<SpriteRenderer>();
        harvest.AddComponent<Harvest>();
        Prefab(NameItemResources.Item, harvest);
        GameObject collect = Go("HarvestAnimal");
        collect.AddComponent<SpriteRenderer>();
        collect.AddComponent<HarvestAnimal>();
        Prefab(NameItemResources.Item, collect);
    }

    /// <summary>
    /// Adds a child called Body with a square box of the given size. Every caller has already given
    /// the parent its own box.
    /// </summary>
    static GameObject Body(GameObject go, float size)
    {
        GameObject body = Go("Body", go.transform);
        Box(body, size, size);
        return body;
    }

    /// <summary>
    /// Gives each draggable the same two offsets, (2, 0) and (2, 2).
    /// </summary>
    static void Distances(Drag drag)
    {
        drag.DistanceX = new Vector2(2, 0);
        drag.DistanceY = new Vector2(2, 2);
    }

    static void Prefab(NameItemResources folder, GameObject go)
    {
        // The key is built from the object's name at call time, so an object renamed after this
        // line keeps its old key.
        Resources.Register("Prefabs/UI/" + folder + "/" + go.name, go);
    }

    // ---------------- helpers ----------------
    static GameObject Go(string name, Transform parent = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local values, so the position set next is relative to the
        // parent, or is the world position for a root object.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static GameObject UI(string name, Transform parent, bool active = true)
    {
        // The RectTransform is added at construction. Active state is set after parenting, so a
        // child built active under a hidden panel shows once that panel does.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent)
    {
        return UI(name, parent).AddComponent<Text>();
    }

    static Image Img(string name, Transform parent)
    {
        Image image = UI(name, parent).AddComponent<Image>();
        // Every Img starts with the shared blank sprite.
        image.sprite = blank;
        return image;
    }

    // caption: a fixed text that no script or DIALOG row sets
    static Button Btn(string name, Transform parent, UnityAction onClick, string caption = null)
    {
        // A button is an Image, a Button, and a first child named "Text" whose caption is empty
        // when none is given. The listener is added only when onClick is not null.
        GameObject go = UI(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        Label("Text", go.transform).text = caption ?? "";
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    // a label that no script sets, in the language of its DIALOG row (LoadText); a button's is its caption
    static T Translated<T>(T label, int id) where T : Component
    {
        // On a label this finds the label's own Text; on a button it finds the "Text" child. The
        // inactive flag lets it reach a caption under a hidden object. The same component is
        // returned so the call can wrap an assignment.
        label.GetComponentInChildren<Text>(true).gameObject.AddComponent<LoadText>().ID = id;
        return label;
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static DOTweenPath Path(GameObject owner, string name, params Vector3[] points)
    {
        DOTweenPath path = Go(name, owner.transform).AddComponent<DOTweenPath>();
        // The waypoints are copied from the params array into a new list, on a child object of the
        // owner named after the path.
        path.wps = new List<Vector3>(points);
        return path;
    }

    static Sprite[] Sprites(int count)
    {
        // Each call makes a new array, but every entry is the one shared blank sprite.
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = blank;
        return sprites;
    }
}
