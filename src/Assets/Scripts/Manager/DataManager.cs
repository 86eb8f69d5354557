/*
 * Keeps the farm game's data in memory as one singleton, read from two SQLite databases. One
 * database holds static content in the player's language and the other holds save data. Awake
 * opens both connections and Init copies every table into lists. After that, gameplay code reads
 * and changes those cached records through the Get/Create/Update methods. Most Update methods only
 * change memory: SaveData writes the cached save records back by primary key every 300 seconds, on
 * pause and on quit. Create and Delete methods, SaveTreeDeco, UpdateSetting,
 * UpdateCenterStorage(object) and UpdateObject write to the database at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SQLite4Unity3d;
using UnityEngine;
public class DataManager : GenericSingletonClass<DataManager>
{
    /// <summary>
    /// Read-only connection to the language-specific content database; only Init and GetContent
    /// read from it, and nothing writes to it.
    /// </summary>
    private SQLiteConnection connectionbase;
    /// <summary>
    /// Connection to the save database that every in-game table is read from and written back to.
    /// </summary>
    private SQLiteConnection connectioningame;
    //trong database
    private List<object> objectUpdate = new List<object>();
    private List<DIALOG> ls_dialog = new List<DIALOG>();
    private List<CROP> ls_crop = new List<CROP>();
    private List<GOOD> ls_good = new List<GOOD>();
    private List<PRODUCT> ls_product = new List<PRODUCT>();
    private List<PRODUCTION> ls_production = new List<PRODUCTION>();
    private List<ANIMAL> ls_animal = new List<ANIMAL>();
    private List<SHELTER> ls_shelter = new List<SHELTER>();
    private List<LEVELUP> ls_levelup = new List<LEVELUP>();
    private List<SUPPLIES> ls_supolies = new List<SUPPLIES>();
    private List<UPGRADESTORAGE> ls_upgradestorage = new List<UPGRADESTORAGE>();
    private List<INTEGREDIENT> ls_integredient = new List<INTEGREDIENT>();
    private List<ORDER> ls_order = new List<ORDER>();
    private List<ACHIEVEMENT> ls_achievement = new List<ACHIEVEMENT>();
    private List<TUTORIAL> ls_tutorial = new List<TUTORIAL>();
    //trong game
    private STORAGE InStorage;
    private List<CENTERSTORAGE> ls_centerstorage = new List<CENTERSTORAGE>();
    private List<INGAMEORDER> ls_ingameorder = new List<INGAMEORDER>();
    /// <summary>
    /// Holds only decorations whose BREAK is 1 when Init runs, so SaveData writes back only those
    /// rows.
    /// </summary>
    private List<ENEMYDECO> ls_enemydeco = new List<ENEMYDECO>();
    private List<MAPOBJECT> ls_mapobject = new List<MAPOBJECT>();
    private List<DAILYDAY> ls_dailyday = new List<DAILYDAY>();
    private List<INGAMEACHIEVEMENT> ls_ingameachievement = new List<INGAMEACHIEVEMENT>();

    private List<INGAMEFIELD> ls_ingamefield = new List<INGAMEFIELD>();
    private List<INGAMEANIMAL> ls_ingameanimal = new List<INGAMEANIMAL>();
    private List<INGAMESHELTER> ls_ingamshel = new List<INGAMESHELTER>();
    private List<INGAMEPRODUCTION> ls_ingameproduction = new List<INGAMEPRODUCTION>();
    private List<INGAMEPRODUCT> ls_ingamproduct = new List<INGAMEPRODUCT>();

    private List<TREESANDBUSH> ls_treeandbush = new List<TREESANDBUSH>();
    private List<NPC> ls_npc = new List<NPC>();
    /// <summary>
    /// Replaced in Init by the first TRUCK row; the new instance only exists until then.
    /// </summary>
    private TRUCK ingametruck = new TRUCK();
    private LUCKYWHEEL luckwheel = new LUCKYWHEEL();
    private List<SHOPINGAME> ls_shopingame = new List<SHOPINGAME>();


    public DataManager() { }

    public override void Awake()
    {
        // Language 0 selects the English content database and 1 the Vietnamese one; any other
        // value leaves connectionbase unassigned, and Init's first query needs it.
        if (PlayerPrefs.GetInt("Language") == 0)
            connectionbase = new DataService(Constant.DATABASEENGLISH)._connection;
        if (PlayerPrefs.GetInt("Language") == 1)
            connectionbase = new DataService(Constant.DATABASETIENGVIET)._connection;
        connectioningame = new DataService(Constant.DATAINGAME)._connection;
        // Init runs before base.Awake, so the caches are filled before the singleton base class
        // finishes its own Awake.
        Init();
        base.Awake();
    }
    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so this loop autosaves every 300 seconds for
    /// as long as the object is active.
    /// </summary>
    IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(300f);
            SaveData();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        SaveData();
    }
    private void OnApplicationQuit()
    {
        SaveData();
    }
    /// <summary>
    /// Writes every cached save record back with Update/UpdateAll, which match rows by primary key.
    /// This only works because Create methods insert new rows at creation time; a record that was
    /// never inserted would not be added here. Content tables are never written.
    /// </summary>
    public void SaveData()
    {
        //save
        connectioningame.Update(InStorage);
        connectioningame.UpdateAll(ls_centerstorage);
        connectioningame.UpdateAll(ls_ingameorder);
        connectioningame.UpdateAll(ls_enemydeco);
        connectioningame.UpdateAll(ls_mapobject);
        connectioningame.UpdateAll(ls_dailyday);
        connectioningame.UpdateAll(ls_ingameachievement);

        connectioningame.UpdateAll(ls_ingamefield);
        connectioningame.UpdateAll(ls_ingameanimal);
        connectioningame.UpdateAll(ls_ingamshel);
        connectioningame.UpdateAll(ls_ingameproduction);
        connectioningame.UpdateAll(ls_ingamproduct);

        connectioningame.UpdateAll(ls_treeandbush);

        connectioningame.Update(ingametruck);
        connectioningame.Update(luckwheel);
        connectioningame.UpdateAll(ls_npc);
        connectioningame.UpdateAll(ls_shopingame);
    }
    private void Init()
    {
        // Each static content table is copied whole into its list; later lookups filter these
        // lists in memory instead of querying SQLite.
        ls_dialog = connectionbase.Table<DIALOG>().ToList();//intial dialog
        ls_crop = connectionbase.Table<CROP>().ToList(); // init Crop
        ls_good = connectionbase.Table<GOOD>().ToList();//init good
        ls_product = connectionbase.Table<PRODUCT>().ToList();//init Product
        ls_production = connectionbase.Table<PRODUCTION>().ToList();// init Production
        ls_animal = connectionbase.Table<ANIMAL>().ToList();//init animal
        ls_shelter = connectionbase.Table<SHELTER>().ToList();//init shelter
        ls_levelup = connectionbase.Table<LEVELUP>().ToList();//init levelup
        ls_supolies = connectionbase.Table<SUPPLIES>().ToList();//init supplies
        ls_upgradestorage = connectionbase.Table<UPGRADESTORAGE>().ToList();//init upgradesotrage
        ls_integredient = connectionbase.Table<INTEGREDIENT>().ToList();//init integredient
        ls_order = connectionbase.Table<ORDER>().ToList();//init order
        ls_achievement = connectionbase.Table<ACHIEVEMENT>().ToList();//init achievement
        ls_tutorial = connectionbase.Table<TUTORIAL>().ToList();//init tutorial
        // STORAGE, TRUCK and LUCKYWHEEL are single-row tables, so only their first row is kept; if
        // a table is empty the field becomes null.
        InStorage = connectioningame.Table<STORAGE>().FirstOrDefault();
        ls_centerstorage = connectioningame.Table<CENTERSTORAGE>().ToList();
        ls_ingameorder = connectioningame.Table<INGAMEORDER>().ToList();
        // Decorations already broken (BREAK 0) are dropped here, so they are never handed to the
        // scene again.
        ls_enemydeco = connectioningame.Table<ENEMYDECO>().Where(x => x.BREAK == 1).ToList();
        ls_mapobject = connectioningame.Table<MAPOBJECT>().ToList();
        ls_dailyday = connectioningame.Table<DAILYDAY>().ToList();
        ls_ingameachievement = connectioningame.Table<INGAMEACHIEVEMENT>().ToList();


        ls_ingamefield = connectioningame.Table<INGAMEFIELD>().ToList();
        ls_ingameanimal = connectioningame.Table<INGAMEANIMAL>().ToList();
        ls_ingamshel = connectioningame.Table<INGAMESHELTER>().ToList();
        ls_ingameproduction = connectioningame.Table<INGAMEPRODUCTION>().ToList();
        ls_ingamproduct = connectioningame.Table<INGAMEPRODUCT>().ToList();

        ls_treeandbush = connectioningame.Table<TREESANDBUSH>().ToList();
        ls_npc = connectioningame.Table<NPC>().ToList();
        ingametruck = connectioningame.Table<TRUCK>().FirstOrDefault();
        luckwheel = connectioningame.Table<LUCKYWHEEL>().FirstOrDefault();
        ls_shopingame = connectioningame.Table<SHOPINGAME>().ToList();
    }

    //-------------------------TRONG DATABASE--------------------
    //SHELTER
    public SHELTER GetShelter(string ID)
    {
        // Lookups by ID return the first match, or null when the ID is absent.
        return ls_shelter.Where(x => x.ID == ID).FirstOrDefault();
    }
    //CROP
    public CROP GetCrop(string ID)
    {
        return ls_crop.Where(x => x.ID == ID).FirstOrDefault();
    }
    public List<CROP> GetCrop(int level)
    {
        // Returns every crop unlocked at or below the given level; for level 5 this includes crops
        // whose Lv_UnLock is exactly 5.
        return ls_crop.Where(x => x.Lv_UnLock <= level).ToList();
    }
    // Animal
    public ANIMAL GetAnimal(string ID)
    {
        return ls_animal.Where(x => x.ID == ID).FirstOrDefault();
    }
    public ANIMAL GetAnimalGood(string IDGood)
    {
        // Finds the animal whose IDProduct matches the given good, i.e. the animal that yields it.
        return ls_animal.Where(x => x.IDProduct == IDGood).FirstOrDefault();
    }
    public ANIMAL GetFeed(string IDFeed)
    {
        // Finds the first animal whose IDFeed matches, mapping a feed item back to the animal that
        // eats it.
        return ls_animal.Where(x => x.IDFeed == IDFeed).FirstOrDefault();
    }

    // produtction
    public PRODUCTION GetProduction(string ID)
    {
        return ls_production.Where(x => x.ID == ID).FirstOrDefault();
    }
    //PRODUCT
    public List<PRODUCT> GetProductByIDP(string IDP)
    {
        // Lists every product whose IDP matches, i.e. all products belonging to one production
        // building.
        return ls_product.Where(x => x.IDP == IDP).ToList();
    }
    public PRODUCT GetProductByID(string ID)
    {
        return ls_product.Where(x => x.ID == ID).FirstOrDefault();
    }
    public List<PRODUCT> GetAllProduct(int level)
    {
        return ls_product.Where(x => x.Lv_UnLock <= level).ToList();
    }
    public List<GOOD> GetAllGood(int level)
    {
        return ls_good.Where(x => x.Lv_Unlock <= level).ToList();
    }
    public GOOD GetGood(string ID)
    {
        return ls_good.Where(x => x.ID == ID).FirstOrDefault();
    }
    public List<INTEGREDIENT> GetIntegredient(string IDproduct)
    {
        // Ingredient rows share the product's ID, so one product may return several rows, one per
        // ingredient.
        return ls_integredient.Where(x => x.ID == IDproduct).ToList();
    }
    public List<LEVELUP> GetLevelUp(int level)
    {
        // Returns all LEVELUP rows for exactly this level; these are the entries
        // UpdateCenterStorage(List<LEVELUP>) applies.
        return ls_levelup.Where(x => x.LEVEL == level).ToList();
    }
    public SUPPLIES GetSupplies(string ID)
    {
        return ls_supolies.Where(x => x.ID == ID).FirstOrDefault();
    }
    public List<SUPPLIES> GetSupplies()
    {
        // Returns the cached list itself rather than a copy, so callers that modify it change the
        // cache.
        return ls_supolies;
    }
    public List<UPGRADESTORAGE> GetUpgradeStorage(int NumberStorage, string NameStorage)
    {
        // Selects the upgrade rows for a storage of the given kind at its current upgrade number.
        return ls_upgradestorage.Where(x => x.NUMBERCURRENT == NumberStorage && x.NAMESTORAGE == NameStorage).ToList();
    }
    public ORDER GetOrder(string ID)
    {
        return ls_order.Where(x => x.ID == ID).FirstOrDefault();
    }
    public List<ACHIEVEMENT> GetAchievementID(string ID)
    {
        return ls_achievement.Where(x => x.ID == ID).ToList();
    }

    //ingame
    public string GetContent(int ST)
    {
        // If the dialog cache is empty it is reloaded from the content database before indexing.
        if(ls_dialog.Count == 0)
        {
            ls_dialog = connectionbase.Table<DIALOG>().ToList();
        }
        // ST is 1-based: ST 1 reads ls_dialog[0]. ST 0 or a value beyond the list count throws.
        return ls_dialog[ST - 1].Content;
    }
    public void UpdateObject(List<object> ObjectCurrent)
    {
        // Writes the given rows immediately; an empty list is skipped.
        if (ObjectCurrent.Count > 0)
            connectioningame.UpdateAll(ObjectCurrent);
    }
    public STORAGE Getstorage()
    {
        return InStorage;
    }
    /// <summary>
    /// Each argument is added as a delta, so negative values spend: GOLD 200 with gold -50 becomes
    /// 150. No lower bound is checked, and the change is saved only by SaveData.
    /// </summary>
    public void UpdateStorage(int gold, int gem, int level, int exp)
    {
        InStorage.GOLD += gold;
        InStorage.GEM += gem;
        InStorage.LEVEL += level;
        InStorage.EXP += exp;
    }
    public void UpdateStorage()
    {
    }
    /// <summary>
    /// Sets the field-storage cap outright, unlike UpdateStorage, which adds.
    /// </summary>
    public void UpdateNumberFieldStorage(int numberNew)
    {
        InStorage.FIELDSTORAGEMAX = numberNew;
    }
    public void UpdateNumberBarnStorage(int numberNew)
    {
        InStorage.BARNSTORAGEMAX = numberNew;

    }
    public void UpdateName(string _Name)
    {
        InStorage.NAME = _Name;
    }


    public CENTERSTORAGE GetCenterstorage(string ID)
    {
        return ls_centerstorage.Where(x => x.ID == ID).FirstOrDefault();
    }
    /// <summary>
    /// Adds number to the item's stock; negative values remove stock. The change is refused if
    /// stock would go below zero: Current 3 with number -5 gives -2, so nothing changes and false
    /// is returned. The ID must exist in the list.
    /// </summary>
    public bool UpdateCenterStorage(string ID, int number)
    {
        var storage = GetCenterstorage(ID);
        if (storage.Current + number >= 0)
        {
            storage.Current += number;
            // The record is written into slot ST - 1, which assumes the cached list is ordered so
            // that each record's ST equals its position plus one.
            ls_centerstorage[storage.ST - 1] = storage;
            // Each successful change calls ShopController's Start and OrderManager's Init so both
            // run again with the new amounts.
            GenericSingletonClass<ShopController>.Instance.Start();
            GenericSingletonClass<OrderManager>.Instance.Init();
            return true;
        }
        return false;

    }
    /// <summary>
    /// Applies level-up rewards. For items kept in FIELD or BARN storage, NUMBER replaces the
    /// current stock; for any other storage, NUMBER raises the capacity. For example, NUMBER 2 on a
    /// FIELD item sets Current to 2, while NUMBER 2 on another item lifts Max from 10 to 12.
    /// </summary>
    public void UpdateCenterStorage(List<LEVELUP> itemLevelUp)
    {

        for (int i = 0; i < itemLevelUp.Count; i++)
        {
            var storage = this.ls_centerstorage.Where(x => x.ID == itemLevelUp[i].ID).FirstOrDefault();
            if (GetCenterstorage(itemLevelUp[i].ID).NameStorage == "FIELD" || GetCenterstorage(itemLevelUp[i].ID).NameStorage == "BARN")
            {
                storage.Current = itemLevelUp[i].NUMBER;
                ls_centerstorage[storage.ST - 1] = storage;
            }
            else
            {
                storage.Max += itemLevelUp[i].NUMBER;
                ls_centerstorage[storage.ST - 1] = storage;
            }
        }
        GenericSingletonClass<ShopController>.Instance.Start();
    }
    /// <summary>
    /// Unlike the other overloads, this writes the given row to the database immediately.
    /// </summary>
    public void UpdateCenterStorage(object data)
    {
        connectioningame.Update(data);
    }
    /// <summary>
    /// Replaces each cached record at slot ST - 1 with the incoming record, keyed by its ST.
    /// </summary>
    public void UpdateListCenterStorage(List<CENTERSTORAGE> ls)
    {
        for (int i = 0; i < ls.Count; i++)
        {
            ls_centerstorage[ls[i].ST - 1] = ls[i];
        }

    }
    /// <summary>
    /// TRẢ VỀ TRONG KHO ĐÃ CÓ BAO NHIÊU FIELDPRODUCT
    /// </summary>
    /// <returns></returns>
    public int CheckFullFieldStorage()
    {
        // Sums Current over all FIELD items, giving the silo's used space; items with Current 3
        // and 5 give 8.
        var total = 0;
        List<CENTERSTORAGE> ls = ListSilo();
        for (int i = 0; i < ls.Count; i++)
        {
            total += ls[i].Current;
        }
        return total;
    }
    public List<CENTERSTORAGE> ListSilo()
    {
        return ls_centerstorage.Where(x => x.NameStorage == "FIELD").ToList();
    }
    public int CheckFullBarnStorage()
    {
        // Same sum over BARN items, giving the barn's used space.
        var total = 0;
        List<CENTERSTORAGE> ls = ListBarn();
        for (int i = 0; i < ls.Count; i++)
        {
            total += ls[i].Current;
        }
        return total;
    }
    public List<CENTERSTORAGE> ListBarn()
    {
        return ls_centerstorage.Where(x => x.NameStorage == "BARN").ToList();
    }
    //TUTORIAL
    public string GetContentTutorial(int st)
    {
        // Looks a tutorial step up by ST; a missing step makes FirstOrDefault return null and the
        // property read throws.
        return ls_tutorial.Where(x => x.ST == st).FirstOrDefault().CONTENT;
    }
    public int GetTutTutorial(int st)
    {
        return ls_tutorial.Where(x => x.ST == st).FirstOrDefault().TUT;
    }
    //INGAMEFIELD
    public INGAMEFIELD CreateField(string ID, int State, string Position)
    {
        // New fields start with ROTATE 1; UpdateRotatonField flips it between 1 and -1.
        INGAMEFIELD ingamefield = new INGAMEFIELD();
        ingamefield.ID = ID;
        ingamefield.STATE = State;
        ingamefield.POSITION = Position;
        ingamefield.ROTATE = 1;
        // Inserted immediately so the row exists in the database before SaveData later updates it.
        connectioningame.Insert(ingamefield);
        ls_ingamefield.Add(ingamefield);
        return ingamefield;
    }
    /// <summary>
    /// The record is removed and re-added, which moves it to the end of the list. It is the same
    /// object, so anyone holding it sees the new values. The database row is changed only on the
    /// next SaveData.
    /// </summary>
    public INGAMEFIELD UpdateField(INGAMEFIELD ingamefield, string id, string idcrop, int state, string timestart, int duration, string position)
    {
        ls_ingamefield.Remove(ingamefield);
        ingamefield.ID = id;
        ingamefield.IDCROP = idcrop;
        ingamefield.STATE = state;
        ingamefield.TIMESTART = timestart;
        ingamefield.DURATION = duration;
        ingamefield.POSITION = position;
        ls_ingamefield.Add(ingamefield);
        return ingamefield;
    }
    public INGAMEFIELD UpdateFieldPosition(INGAMEFIELD ingamefield, string position)
    {
        ls_ingamefield.Remove(ingamefield);
        ingamefield.POSITION = position;
        ls_ingamefield.Add(ingamefield);
        return ingamefield;
    }
    public List<INGAMEFIELD> GetDataField()
    {
        return ls_ingamefield;
    }
    public INGAMEFIELD UpdateRotatonField(INGAMEFIELD ingamefield)
    {
        ls_ingamefield.Remove(ingamefield);
        // Multiplying by -1 toggles orientation: 1 becomes -1 and -1 becomes 1.
        ingamefield.ROTATE = ingamefield.ROTATE * -1;
        ls_ingamefield.Add(ingamefield);
        return ingamefield;
    }
    //INGAMESHELTER
    public INGAMESHELTER CreateShelter(string ID, string position, int number)
    {
        // Added to the cache and inserted straight away so SaveData can later update the row by
        // key.
        var ingameshelter = new INGAMESHELTER(ID, position, number);
        ls_ingamshel.Add(ingameshelter);
        connectioningame.Insert(ingameshelter);
        return ingameshelter;
    }
    public INGAMESHELTER UpdateBarnPosition(INGAMESHELTER ingameshelter, string position)
    {
        ls_ingamshel.Remove(ingameshelter);
        ingameshelter.POSITION = position;
        ls_ingamshel.Add(ingameshelter);
        return ingameshelter;
    }
    public INGAMESHELTER UpdateBarnNumberAnimal(INGAMESHELTER ingameshelter, int numberAnimal)
    {
        ls_ingamshel.Remove(ingameshelter);
        ingameshelter.NUMBERANIMAL = numberAnimal;
        ls_ingamshel.Add(ingameshelter);
        return ingameshelter;
    }
    public List<INGAMESHELTER> GetDataShelter()
    {
        return ls_ingamshel;
    }
    //INGAMEANIMAL
    public INGAMEANIMAL CreateAnimal(int STS, string ID, string IDS, string IDFEED, string POSITION)
    {
        var ingameanimal = new INGAMEANIMAL(STS, ID, IDS, IDFEED, POSITION);
        ls_ingameanimal.Add(ingameanimal);
        connectioningame.Insert(ingameanimal);
        return ingameanimal;
    }
    public INGAMEANIMAL UpdateAnimal(INGAMEANIMAL ingameanimal, string timestart, int state, int duration, string position)
    {
        ls_ingameanimal.Remove(ingameanimal);
        ingameanimal.TIMESTART = timestart;
        ingameanimal.STATE = state;
        ingameanimal.DURATION = duration;
        ingameanimal.POSITION = position;
        ls_ingameanimal.Add(ingameanimal);
        return ingameanimal;

    }
    public List<INGAMEANIMAL> GetDataAnimal(int STS)
    {
        // Returns the animals whose STS matches, i.e. those linked to one shelter record.
        return ls_ingameanimal.Where(x => x.STS == STS).ToList();
    }
    public INGAMEANIMAL UpdatePositionAnimal(INGAMEANIMAL ingamanimal, string position)
    {
        ls_ingameanimal.Remove(ingamanimal);
        ingamanimal.POSITION = position;
        ls_ingameanimal.Add(ingamanimal);
        return ingamanimal;
    }
    public INGAMEPRODUCTION CreateProduction(string ID, string TIMESTART, int TIMEBUILDING, int STATE, string POSITION, int NUMBERWAIT)
    {
        // New production buildings are created with ROTATE 1.
        var ingameproduction = new INGAMEPRODUCTION(ID, TIMESTART, TIMEBUILDING, STATE, POSITION, NUMBERWAIT, 1);
        connectioningame.Insert(ingameproduction);
        ls_ingameproduction.Add(ingameproduction);
        return ingameproduction;
    }
    public INGAMEPRODUCTION UpdateStateProduction(INGAMEPRODUCTION ingameproduction, int state)
    {
        ls_ingameproduction.Remove(ingameproduction);
        ingameproduction.STATE = state;
        ls_ingameproduction.Add(ingameproduction);
        return ingameproduction;
    }
    public INGAMEPRODUCTION UpdateProduction(INGAMEPRODUCTION ingameproduction, string ID, string TIMESTART, int TIMEBUILDING, int STATE, string POSITION, int NUMBERWAIT)
    {
        ls_ingameproduction.Remove(ingameproduction);
        ingameproduction.ID = ID;
        ingameproduction.TIMESTART = TIMESTART;
        ingameproduction.TIMEBUILD = TIMEBUILDING;
        ingameproduction.STATE = STATE;
        ingameproduction.POSITION = POSITION;
        ingameproduction.NUMBERWAIT = NUMBERWAIT;
        ls_ingameproduction.Add(ingameproduction);
        return ingameproduction;
    }
    /// <summary>
    /// Changes only NUMBERWAIT, keeping the other fields.
    /// </summary>
    public INGAMEPRODUCTION UpdateProduction(INGAMEPRODUCTION ingameproduction, int NUMBERWAIT)
    {
        ls_ingameproduction.Remove(ingameproduction);
        ingameproduction.NUMBERWAIT = NUMBERWAIT;
        ls_ingameproduction.Add(ingameproduction);
        return ingameproduction;
    }
    public List<INGAMEPRODUCTION> GetProduction()
    {
        return ls_ingameproduction;
    }
    public INGAMEPRODUCTION UpdateRotateProduct(INGAMEPRODUCTION ingameproduction)
    {
        ls_ingameproduction.Remove(ingameproduction);
        ingameproduction.ROTATE = ingameproduction.ROTATE * -1;
        ls_ingameproduction.Add(ingameproduction);
        return ingameproduction;
    }
    public INGAMEPRODUCTION UpdatePositionProductiong(INGAMEPRODUCTION ingamproduction, string position)
    {
        ls_ingameproduction.Remove(ingamproduction);
        ingamproduction.POSITION = position;
        ls_ingameproduction.Add(ingamproduction);
        return ingamproduction;
    }
    public void CreateProduct(string ID, string IDP, int STP, string TIMESTART, int COMPLETE, int DURATION)
    {
        // Queued products are inserted at once, with COMPLETE and DURATION as given by the caller.
        var ingameproduct = new INGAMEPRODUCT(ID, IDP, STP, TIMESTART, COMPLETE, DURATION);
        ls_ingamproduct.Add(ingameproduct);
        connectioningame.Insert(ingameproduct);
    }

    public List<INGAMEPRODUCT> GetIngameProduct(string ID)
    {
        return ls_ingamproduct.Where(x => x.ID == ID).ToList();
    }
    public List<INGAMEPRODUCT> GetInGameProductWait(int St, string IDproduction)
    {
        // Items still waiting (COMPLETE 0) in the building with this STP and IDP.
        return ls_ingamproduct.Where(x => x.STP == St && x.IDP == IDproduction && x.COMPLETE == 0).ToList();
    }
    public List<INGAMEPRODUCT> GetInGameProductComplete(int St, string IDproduction)
    {
        // Items finished (COMPLETE 1) in the same building, ready to collect.
        return ls_ingamproduct.Where(x => x.STP == St && x.IDP == IDproduction && x.COMPLETE == 1).ToList();
    }
    public void UpdateProduct(INGAMEPRODUCT ingamproduct, string ID, string IDP, int STP, string TIMESTART, int COMPLETE, int DURATION)
    {
        ls_ingamproduct.Remove(ingamproduct);
        ingamproduct.ID = ID;
        ingamproduct.IDP = IDP;
        ingamproduct.STP = STP;
        ingamproduct.TIMESTART = TIMESTART;
        ingamproduct.COMPLETE = COMPLETE;
        ingamproduct.DURATION = DURATION;
        ls_ingamproduct.Add(ingamproduct);
    }
    /// <summary>
    /// Removes the item from both the cache and the database at once; SaveData only updates, so it
    /// would not delete the row.
    /// </summary>
    public void DeleteProduct(INGAMEPRODUCT ingameproduct)
    {
        ls_ingamproduct.Remove(ingameproduct);
        connectioningame.Delete(ingameproduct);
    }

    //TREESANDBUSH
    public TREESANDBUSH CreateTreesAndBush(string ID, string NAME, int TYPE, string TIMESTART, int DURATION, string POSITION)
    {
        // New trees and bushes start with both NUMBERHARVEST and COMPLETE at 0.
        var treeandbush = new TREESANDBUSH(ID, NAME, TYPE, TIMESTART, DURATION, 0, POSITION, 0);
        ls_treeandbush.Add(treeandbush);
        connectioningame.Insert(treeandbush);

        return treeandbush;
    }
    public TREESANDBUSH UpdateTreeAndBush(TREESANDBUSH treeandbush, string TIMESTART, int NumberHarvest, int Complete)
    {
        ls_treeandbush.Remove(treeandbush);
        treeandbush.TIMESTART = TIMESTART;
        treeandbush.NUMBERHARVEST = NumberHarvest;
        treeandbush.COMPLETE = Complete;

        ls_treeandbush.Add(treeandbush);
        return treeandbush;
    }
    public List<TREESANDBUSH> GetAllTreeandBush()
    {
        return ls_treeandbush;
    }
    /// <summary>
    /// Deleted from the database immediately, for the same reason as DeleteProduct.
    /// </summary>
    public void DeleteTreeAndBush(TREESANDBUSH treeandbush)
    {
        ls_treeandbush.Remove(treeandbush);
        connectioningame.Delete(treeandbush);
    }
    public void UpdatePositionTreeAndBush(TREESANDBUSH treeandbush, Vector3 po)
    {
        ls_treeandbush.Remove(treeandbush);
        // The position is stored as the text form produced by Vector3.ToString.
        treeandbush.POSITION = po.ToString();
        ls_treeandbush.Add(treeandbush);
    }

    //NPC
    public List<NPC> GetAllNPC()
    {
        return ls_npc;
    }
    public List<NPC> GetAllNPCGiaoDich()
    {
        // Returns NPCs whose STATE is 1.
        return ls_npc.Where(x => x.STATE == 1).ToList();
    }
    public NPC UpdateNPC(NPC npc, int state, string position)
    {
        ls_npc.Remove(npc);
        npc.STATE = state;
        npc.POSITION = position;
        ls_npc.Add(npc);
        return npc;
    }
    /// <summary>
    /// Like the shorter overload, but also sets IDN, NUMBER and GOLD.
    /// </summary>
    public NPC UpdateNPC(NPC npc, int state, string position, string idn, int number, int gold)
    {
        ls_npc.Remove(npc);

        npc.STATE = state;
        npc.POSITION = position;
        npc.IDN = idn;
        npc.NUMBER = number;
        npc.GOLD = gold;
        ls_npc.Add(npc);
        return npc;
    }
    public List<INGAMEORDER> GetAllOrder()
    {
        return ls_ingameorder;
    }

    /// <summary>
    /// Does not remove the order: it marks the slot inactive and stamps the current time. The slot
    /// is addressed as ST - 1, so ST must match the list position.
    /// </summary>
    public List<INGAMEORDER> DeleteOrder(int ST)
    {
        var ingameorder = ls_ingameorder.Where(x => x.ST == ST).FirstOrDefault();
        ingameorder.TIMESTART = System.DateTime.Now.ToString();
        ingameorder.ACTIVE = 0;
        ls_ingameorder[ST - 1] = ingameorder;
        return ls_ingameorder;
    }
    /// <summary>
    /// Picks a random template whose level window contains the player's level: LEVELMIN is
    /// inclusive and LEVELMAX exclusive. With level 4, an order with range 3–5 qualifies and one
    /// with range 4–4 does not. At least one order must match.
    /// </summary>
    public List<INGAMEORDER> UpdateOrder(int ST)
    {
        var data = ls_order.Where(x => x.LEVELMAX > GameManager.Instance.Level && x.LEVELMIN <= GameManager.Instance.Level).ToList();
        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to Count
        // - 1.
        ORDER order = data[Random.Range(0, data.Count())];
        var ingameorder = ls_ingameorder.Where(x => x.ST == ST).FirstOrDefault();
        ingameorder.TIMESTART = System.DateTime.Now.ToString();
        ingameorder.ID = order.ID;
        ingameorder.ACTIVE = 1;
        ls_ingameorder[ST - 1] = ingameorder;
        return ls_ingameorder;
    }
    //TRUCK
    public TRUCK GetTRUCK()
    {
        return ingametruck;
    }
    /// <summary>
    /// Overwrites the truck's values and makes the given instance the cached truck saved by
    /// SaveData.
    /// </summary>
    public TRUCK UpdateTruck(TRUCK truck, int gold, int exp, int state)
    {
        truck.GOLD = gold;
        truck.STATE = state;
        truck.EXP = exp;
        ingametruck = truck;
        return truck;
    }

    //TreeDeco
    public void SaveTreeDeco(GameObject parent)
    {
        List<ENEMYDECO> ls = new List<ENEMYDECO>();
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            TreeDeco treeDeco = parent.transform.GetChild(i).GetComponent<TreeDeco>();
            ENEMYDECO enemydeco = new ENEMYDECO(treeDeco.ID, treeDeco.transform.position.ToString(), treeDeco.IDBreak, 1);
            ls.Add(enemydeco);
        }
        connectioningame.InsertAll(ls);
    }
    public List<ENEMYDECO> GetAllTreeDeco()
    {
        return ls_enemydeco;
    }
    /// <summary>
    /// Marks the cached decoration with the same ST as broken. It stays in the list so SaveData
    /// writes BREAK 0, and the next Init filters it out.
    /// </summary>
    public void UpdateTreeDeCo(ENEMYDECO enemydeco)
    {
        var edc = ls_enemydeco.Where(x => x.ST == enemydeco.ST).FirstOrDefault();
        ls_enemydeco.Remove(edc);
        edc.BREAK = 0;
        ls_enemydeco.Add(edc);
    }
    //MapObject
    public List<MAPOBJECT> ListAllObject()
    {
        return ls_mapobject;
    }
    /// <summary>
    /// The ID must exist in ls_mapobject.
    /// </summary>
    public void UpdatePositionObject(string _ID, Vector3 position)
    {
        var data = ls_mapobject.Where(x => x.ID == _ID).FirstOrDefault();
        ls_mapobject.Remove(data);
        data.POSITION = position.ToString();
        ls_mapobject.Add(data);
    }
    public MAPOBJECT UpdateMapObject(MAPOBJECT mapobject)
    {
        ls_mapobject.Remove(mapobject);
        // Flips ROTATE between 1 and -1, like the field and production rotations.
        mapobject.ROTATE = mapobject.ROTATE * -1;
        ls_mapobject.Add(mapobject);
        return mapobject;
    }
    //DailyDay
    public List<DAILYDAY> ListDailyday()
    {
        return ls_dailyday;
    }
    public List<DAILYDAY> ListDailyActive()
    {
        return ls_dailyday.Where(x => x.ACTIVE == 1).ToList();
    }
    public List<DAILYDAY> ListDailyNoActive()
    {
        return ls_dailyday.Where(x => x.ACTIVE == 0).ToList();
    }
    public DAILYDAY DailyFirstNoActive()
    {
        return ls_dailyday.Where(x => x.ACTIVE == 0).FirstOrDefault();
    }
    /// <summary>
    /// Activates day 0 and stamps the current time. ls_dailyday must hold at least one row.
    /// </summary>
    public void SaveDailyDayFirst()
    {
        var begin = ls_dailyday[0];
        begin.TIME = System.DateTime.Now.ToString();
        begin.ACTIVE = 1;
        ls_dailyday[0] = begin;
    }
    /// <summary>
    /// day is a 0-based index, unlike the ST-based methods above: day 0 is the first row.
    /// </summary>
    public bool CheckDayActive(int day)
    {
        var dailyday = ls_dailyday[day];
        if (dailyday.ACTIVE == 1)
            return true;
        return false;
    }
    /// <summary>
    /// Claims the given day (0-based) by setting it active and stamping the current time.
    /// </summary>
    public DAILYDAY ReciveDailyday(int day)
    {
        var dailyday = ls_dailyday[day];
        dailyday.TIME = System.DateTime.Now.ToString();
        dailyday.ACTIVE = 1;
        ls_dailyday[day] = dailyday;
        return dailyday;
    }
    //LuckyWheel
    public LUCKYWHEEL GetLuckywheel()
    {
        return luckwheel;
    }
    /// <summary>
    /// Stamps the current time and records the active flag and gem amount on the cached wheel.
    /// </summary>
    public LUCKYWHEEL UpdateLuckyWheel(LUCKYWHEEL _luckywheel, int _active, int gem)
    {
        _luckywheel.TIME = System.DateTime.Now.ToString();
        _luckywheel.ACTIVE = _active;
        _luckywheel.GEM = gem;
        luckwheel = _luckywheel;
        return _luckywheel;
    }
    /// <summary>
    /// The final TIME value comes from the Time argument, since it is assigned after the
    /// current-time stamp.
    /// </summary>
    public LUCKYWHEEL UpdateLuckyWheel(LUCKYWHEEL _luckywheel, string Time, int _active, int gem)
    {
        _luckywheel.TIME = System.DateTime.Now.ToString();
        _luckywheel.ACTIVE = _active;
        _luckywheel.GEM = gem;
        _luckywheel.TIME = Time;
        luckwheel = _luckywheel;
        return _luckywheel;
    }
    public LUCKYWHEEL UpdateLuckyWheel(LUCKYWHEEL _luckywheel)
    {
        // STAR cycles through 0–3: 2 becomes 3, and 3 wraps back to 0.
        if (_luckywheel.STAR == 3)
            _luckywheel.STAR = 0;
        else
            _luckywheel.STAR += 1;
        luckwheel = _luckywheel;
        return _luckywheel;
    }


    //INGAMERACHIEVEMENT
    public INGAMEACHIEVEMENT GetIngameAchievement(string ID)
    {
        return ls_ingameachievement.Where(x => x.ID == ID).FirstOrDefault();
    }
    /// <summary>
    /// Advances the achievement to its next STATE and resets the progress counter to 0.
    /// </summary>
    public INGAMEACHIEVEMENT UpdateAchievement(INGAMEACHIEVEMENT _ingameachievement)
    {
        _ingameachievement.STATE += 1;
        _ingameachievement.NUMBER = 0;
        ls_ingameachievement[_ingameachievement.ST - 1] = _ingameachievement;
        return _ingameachievement;
    }
    /// <summary>
    /// Adds one to the progress counter, storing the record in slot ST - 1.
    /// </summary>
    public void UpdateIngamAchievement(INGAMEACHIEVEMENT _ingameachievement)
    {
        _ingameachievement.NUMBER += 1;
        ls_ingameachievement[_ingameachievement.ST - 1] = _ingameachievement;
    }
    public void UpdateIngamAchievement(INGAMEACHIEVEMENT _ingameachievement, int number)
    {
        _ingameachievement.NUMBER += number;
        ls_ingameachievement[_ingameachievement.ST - 1] = _ingameachievement;
    }
    //ACHIEVEMENT
    public void UpdateAchievement()
    {
    }
    //SHOP INGAME
    public List<SHOPINGAME> GetAllShopInGame()
    {
        return ls_shopingame;
    }
    /// <summary>
    /// Refills shop slots in order: entry i goes to the slot with ST i + 1 and is marked not
    /// bought. The number, gold and gem lists must be at least as long as ls_ID.
    /// </summary>
    public void SaveShopInGame(List<string> ls_ID, List<int> ls_number, List<int> ls_gold, List<int> ls_gem)
    {
        for (int i = 0; i < ls_ID.Count; i++)
        {
            var shopingame = ls_shopingame.Where(x => x.ST == i + 1).FirstOrDefault();
            shopingame.ID = ls_ID[i];
            shopingame.NUMBER = ls_number[i];
            shopingame.GOLD = ls_gold[i];
            shopingame.GEM = ls_gem[i];
            shopingame.ISBUY = 0;
            ls_shopingame[i] = shopingame;
        }
    }
    public void BuyItem(SHOPINGAME shopingame)
    {
        // Marks the slot bought; Restock clears the flag. Both use slot ST - 1.
        shopingame.ISBUY = 1;
        ls_shopingame[shopingame.ST - 1] = shopingame;
    }
    public void Restock(SHOPINGAME shopingame)
    {
        shopingame.ISBUY = 0;
        ls_shopingame[shopingame.ST - 1] = shopingame;
    }
    public SETTING GetSetting()
    {
        // Settings are not cached: each call queries the save database again.
        return connectioningame.Table<SETTING>().FirstOrDefault();
    }
    /// <summary>
    /// Unlike most updates here, this writes the settings row immediately.
    /// </summary>
    public SETTING UpdateSetting(SETTING setting, int music, int sound, int language, string name)
    {
        setting.MUSIC = music;
        setting.SOUND = sound;
        setting.LANGUAGE = language;
        setting.NAME = name;
        connectioningame.Update(setting);
        return setting;
    }

    // update database
    public IEnumerator UpdateObjectIngme(object data)
    {
        yield return new WaitForEndOfFrame();
        connectioningame.Update(data);
    }

}
