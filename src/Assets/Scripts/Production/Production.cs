/*
 * Runs one placeable building through its life: it is dragged into place and paid for, waits out
 * construction, and then turns ingredients into queued products that are shown in slots and
 * harvested on tap. Init (saved record) or Build (new placement) starts a TimeSet and a coroutine
 * that calls ConfirmBuild every 0.1 s until construction ends, and BuildComplete then saves the
 * Built state. Once Built, BeginManuafacturing times the head of the wait queue through
 * Manuafactyruing, and EndManuafacturing saves it and starts the next. Both loops share
 * NumberStateOver and timeset, and all saved state goes through DataManager, with
 * UpdateListProduct reloading both lists after each change.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class Production : Drag, IBuildable, IRotate
{
    public string ID;
    /// <summary>
    /// Stage count at which a TimeSet timer counts as finished: both polling loops stop once
    /// NumberStateOver reaches this value.
    /// </summary>
    public int NumberState;
    /// <summary>
    /// Quantity given by one harvest, used for the barn capacity check and the harvest effect.
    /// </summary>
    public int NumberProduct = 1;
    public GameObject grid_state;
    public GameObject grid_productdone;
    /// <summary>
    /// Last stage read from timeset.GetStateToTime; -1 means none seen yet, so the first poll
    /// always counts as a change. It is reset to -1 after construction and after each product.
    /// </summary>
    private int NumberStateOver = -1;
    private DataManager datamanager;
    /// <summary>
    /// Saved record for this building; it stays null until Init or Build sets it, and Build uses
    /// that null to tell a new placement from a move.
    /// </summary>
    [HideInInspector]
    public INGAMEPRODUCTION ingameproduction;
    [HideInInspector]
    public PRODUCTION production;
    [HideInInspector]
    public TimeSet timeset;
    /// <summary>
    /// Queued products not yet finished, reloaded from DataManager by UpdateListProduct; index 0 is
    /// the one being timed.
    /// </summary>
    [HideInInspector]
    public List<INGAMEPRODUCT> ingameproductWait = new List<INGAMEPRODUCT>();
    /// <summary>
    /// Finished products waiting for harvest; only the first six are shown by LoadProduct.
    /// </summary>
    [HideInInspector]
    public List<INGAMEPRODUCT> ingameproductDone = new List<INGAMEPRODUCT>();
    [HideInInspector]
    public System.Action callbackBuildComplete;
    [HideInInspector]
    public System.Action callbackusediamond;
    [HideInInspector]
    public System.Action CallbackBuyWait;

    private PRODUCT pRODUCTCURRENT;

    /// <summary>
    /// Non-null while a product is being timed; BeginManuafacturing returns early while it is set,
    /// so only one manufacture loop runs at a time.
    /// </summary>
    [HideInInspector]
    public INGAMEPRODUCT ingamproductcurrent;

    /// <summary>
    /// Set when the BuildComplete coroutine starts so that later taps in the BuildComplete state
    /// don't start it again; nothing here clears it.
    /// </summary>
    private bool isBuilding;

    //animator
    private Animator animator;
    /// <summary>
    /// Used both as a Spine animation name and as an Animator state name; AnimationTouch adds the "
    /// 0" suffix when the queue is not empty.
    /// </summary>
    private string NameAnimationTouch = "touchon";
    public Spine.Unity.SkeletonAnimation skeletonAnimation;

    public bool isDrag;
    /// <summary>
    /// ID must already be set when Awake runs because the building definition is looked up from it.
    /// The callbacks are handed to the shop and dialog UIs, and grid_state must have an Animator on
    /// its third child.
    /// </summary>
    private void Awake()
    {
        datamanager = GenericSingletonClass<DataManager>.Instance;
        production = datamanager.GetProduction(ID);
        timeset = new TimeSet();
        CallbackBuyWait += BuyWait;
        callbackBuildComplete += UseDiamondBuilComplete;
        callbackusediamond += UseDiamond;
        animator = grid_state.transform.GetChild(2).GetComponent<Animator>();
    }
    private IEnumerator corotine;
    /// <summary>
    /// Construction poll: the zero-second wait moves the first check to a later frame, and each
    /// later check runs every 0.1 s until ConfirmBuild stops the coroutine.
    /// </summary>
    IEnumerator Corotine()
    {
        yield return new WaitForSeconds(0);
        ConfirmBuild();
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            ConfirmBuild();
        }
    }
    IEnumerator corotineManuafact;
    /// <summary>
    /// Manufacture poll with the same timing; Manuafactyruing stops it when the product's timer
    /// ends.
    /// </summary>
    IEnumerator CorotineManuafact()
    {
        yield return new WaitForSeconds(0);
        Manuafactyruing();
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            Manuafactyruing();
        }

    }
    public override void BeginDrag()
    {
        base.BeginDrag();
    }
    public override void OnDrag()
    {
        isDrag = true;
        base.OnDrag();
    }
    /// <summary>
    /// When the base check ConfirmTimeStart passes, the drop is committed through Build; otherwise
    /// the shop canvas is reset and nothing is saved.
    /// </summary>
    public override void OnDragEnd()
    {
        if (ConfirmTimeStart())
        {
            GetComponent<IBuildable>().Build();
        }
        else
        {
            GenericSingletonClass<ShopController>.Instance.ResetCanvas();
        }
        base.OnDragEnd();
        isDrag = false;
    }
    public override void OnTriggerExit2D(Collider2D collision)
    {
        base.OnTriggerExit2D(collision);
    }
    public override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
    }
    /// <summary>
    /// Taps are ignored while the camera check is true or the camera is moving, so a pan is not
    /// taken as a tap.
    /// </summary>
    public void MouseUp()
    {
        if (GenericSingletonClass<CameraController>.Instance.CheckCamera()
            || GenericSingletonClass<CameraController>.Instance.GetSpeed()) return;
        AnimationTouch();
        ShowUI();
    }
    /// <summary>
    /// Centres the camera and opens the UI for the current state 3 units above the building. In the
    /// Built state it reloads the lists and harvests one finished product before it opens the
    /// product shop.
    /// </summary>
    private void ShowUI()
    {
        GenericSingletonClass<CameraController>.Instance.MoveTarget(transform.position, DistanceX, DistanceY);
        Vector3 vector = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
        switch ((ProductionState)ingameproduction.STATE)
        {
            case ProductionState.Building:
                GenericSingletonClass<ShopController>.Instance.ShowShopRemainingTime(vector, timeset,
                    callbackBuildComplete, production.Gem, production.Name);
                break;
            case ProductionState.BuildComplete:
                if (!isBuilding)
                {
                    StartCoroutine(BuildComplete());
                    GenericSingletonClass<Achievements>.Instance.BiggestFarm();
                }
                break;
            case ProductionState.Built:
                UpdateListProduct();
                Harvest();
                GenericSingletonClass<ShopController>.Instance.showShopProduct(vector, this);
                break;
            default:
                break;
        }

    }
    public void Seed(string ID)
    {

    }
    /// <summary>
    /// Restores a saved building: position and timer come from the record, and the construction
    /// poll restarts and settles the state. A Built building also reloads its products, resumes
    /// manufacturing when the queue is not empty, and reapplies its saved rotation.
    /// </summary>
    public void Init(INGAMEPRODUCTION _ingamproduction)
    {
        ingameproduction = _ingamproduction;
        transform.position = LoadData.StringToVector3(ingameproduction.POSITION);
        timeset.InitTimeSet(DateTime.Parse(ingameproduction.TIMESTART), ingameproduction.TIMEBUILD, NumberState);
        corotine = Corotine();
        StartCoroutine(corotine);
        ChangedLayer();
        if (ingameproduction.STATE == (int)ProductionState.Built)
        {
            UpdateListProduct();
            LoadProduct();
            if (ingameproductWait.Count != 0)
            {
                BeginManuafacturing();
            }
            RotateStart(ingameproduction.ROTATE);
        }
    }
    /// <summary>
    /// A building that already has a record has only moved, so only its position is saved. A new
    /// placement must first pay production.Price: if the gold update fails the object is destroyed,
    /// and otherwise storage counts the building and a Building record is created with the time it
    /// starts.
    /// </summary>
    public void Build()
    {
        if (ingameproduction != null)
        {
            Debug.Log("Update vị trí mới thành công");
            ingameproduction = datamanager.UpdatePositionProductiong(ingameproduction, transform.position.ToString());
        }
        else
        {
            Debug.Log("bắt đầu xậy dựng production");
            if (!GenericSingletonClass<GameManager>.Instance.UpdateGold(-production.Price))
            {
                Destroy(this.gameObject);
                return;
            }

            datamanager.UpdateCenterStorage(ID, 1);
            ingameproduction = datamanager.CreateProduction(ID, System.DateTime.Now.ToString(), production.TimeBuilding, (int)ProductionState.Building, transform.position.ToString(), production.NumberWaitStart);
            timeset.InitTimeSet(DateTime.Parse(ingameproduction.TIMESTART), ingameproduction.TIMEBUILD, NumberState);
            corotine = Corotine();
            StartCoroutine(corotine);
        }
    }
    /// <summary>
    /// Trace with NumberState 3: NumberStateOver starts at -1, each new stage 0, 1, 2, 3 sets it
    /// and refreshes the view, and on the poll after it reaches 3 the state moves from Building to
    /// BuildComplete and the coroutine stops. A Built record only refreshes the view and leaves the
    /// coroutine running.
    /// </summary>
    private void ConfirmBuild()
    {
        if (ingameproduction.STATE == (int)ProductionState.Built)
        {
            ActiveState(ingameproduction.STATE);
            return;
        }
        if (NumberStateOver == NumberState)
        {
            if(ingameproduction.STATE == (int)ProductionState.Building)
            {
                ingameproduction.STATE = (int)ProductionState.BuildComplete;
                ActiveState(ingameproduction.STATE);
            }    
            StopCoroutine(corotine);
            return;
        }
        if (NumberStateOver != timeset.GetStateToTime())
        {
            ingameproduction.STATE = (int)ProductionState.Building;
            NumberStateOver = timeset.GetStateToTime();

            ActiveState(ingameproduction.STATE);
        }
    }
    /// <summary>
    /// Shows only the grid_state child whose index equals the state number, so the children must be
    /// ordered like the ProductionState values.
    /// </summary>
    private void ActiveState(int state)
    {
        for (int i = 0; i < grid_state.transform.childCount; i++)
        {
            if (i == state)
            {
                grid_state.transform.GetChild(state).gameObject.SetActive(true);
            }
            else
            {
                grid_state.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Plays the touch animation and waits 1.5 s, then plays the effect, saves Built and shows it.
    /// A second later NumberStateOver goes back to -1 so the manufacture loop starts clean.
    /// </summary>
    public IEnumerator BuildComplete()
    {
        Debug.Log("Build complete");
        isBuilding = true;
        skeletonAnimation.state.SetAnimation(1, NameAnimationTouch, false);
        yield return new WaitForSeconds(1.5f);
        GenericSingletonClass<PoolManager>.Instance.EffectBuilding(this.transform.position);
        ingameproduction = datamanager.UpdateStateProduction(ingameproduction, (int)ProductionState.Built);
        ActiveState(ingameproduction.STATE);
        yield return new WaitForSeconds(1);
        NumberStateOver = -1;

    }
    /// <summary>
    /// Finishes construction for gems by moving the start time back by TimeBuilding plus 10
    /// minutes; with TimeBuilding 30 the start becomes 40 minutes ago. The state stays Building so
    /// that the running ConfirmBuild poll moves it on.
    /// </summary>
    private void UseDiamondBuilComplete()
    {
        ingameproduction = datamanager.UpdateProduction(ingameproduction, ID, System.DateTime.Now.AddMinutes(-production.TimeBuilding - 10).ToString(),
            ingameproduction.TIMEBUILD, (int)ProductionState.Building, ingameproduction.POSITION, ingameproduction.NUMBERWAIT);
        timeset.InitTimeSet(DateTime.Parse(ingameproduction.TIMESTART), ingameproduction.TIMEBUILD, NumberState);
    }

    /// <summary>
    /// Queues a product. CheckPiWaitAndProduct has already taken the ingredients by the time it
    /// returns true, and this method is also the retry callback of its shortage dialog.
    /// </summary>
    public void BeginProduct(string ID)
    {
        if (!CheckPiWaitAndProduct(ID))
        {
            return;
        }
        DateTime TimeLast = System.DateTime.Now;
        // A new product starts when the last queued one ends: a start of 10:00 with DURATION 15
        // gives 10:15; with an empty queue it starts now.
        if (ingameproductWait.Count != 0)
        {
            int last = ingameproductWait.Count - 1;
            TimeLast = DateTime.Parse(ingameproductWait[last].TIMESTART);
            TimeLast = TimeLast.AddMinutes(ingameproductWait[last].DURATION);

        }
        else
        {

        }
        PRODUCT pRODUCT = datamanager.GetProductByID(ID);
        datamanager.CreateProduct(ID, ingameproduction.ID, ingameproduction.ST, TimeLast.ToString(), 0, pRODUCT.Duration);
        UpdateListProduct();
        // MouseUp can also harvest one finished product. BeginManuafacturing does nothing if a
        // product is already being timed, and the UI is reopened after 0.05 s.
        MouseUp();
        BeginManuafacturing();
        GenericSingletonClass<ShopProduct>.Instance.Init(this);
        Invoke("ShowUI", 0.05f);
    }
    /// <summary>
    /// Expects a non-empty wait list. A new TimeSet replaces the construction timer, so the shop's
    /// remaining time follows the product.
    /// </summary>
    private void BeginManuafacturing()
    {
        if (ingamproductcurrent != null)
        {
            return;
        }
        ingamproductcurrent = ingameproductWait[0];
        pRODUCTCURRENT = datamanager.GetProductByID(ingamproductcurrent.ID);
        timeset = new TimeSet();
        timeset.InitTimeSet(DateTime.Parse(ingamproductcurrent.TIMESTART), ingamproductcurrent.DURATION, NumberState);
        if (corotineManuafact != null)
            StopCoroutine(corotineManuafact);
        corotineManuafact = CorotineManuafact();
        StartCoroutine(corotineManuafact);
    }
    /// <summary>
    /// When the timer's stage reaches NumberState the product ends; each earlier stage change sets
    /// the production animation flag.
    /// </summary>
    private void Manuafactyruing()
    {
        if (NumberStateOver == NumberState)
        {
            StopCoroutine(corotineManuafact);
            EndManuafacturing();
            return;
        }
        if (NumberStateOver != timeset.GetStateToTime())
        {
            AnimationSanxuat();
            NumberStateOver = timeset.GetStateToTime();
        }
    }
    /// <summary>
    /// Saves the record with 1 where CreateProduct wrote 0. The current product is cleared before
    /// the lists are reloaded so BeginManuafacturing is not blocked by its early return, and
    /// NumberStateOver goes back to -1 so the next product's first poll counts as a change.
    /// </summary>
    private void EndManuafacturing()
    {
        Debug.Log("Kết thúc quá trình sản xuất một product");
        AnimationSanxuatToNormal();
        datamanager.UpdateProduct(ingamproductcurrent, ingamproductcurrent.ID, ingamproductcurrent.IDP,
             ingamproductcurrent.STP, ingamproductcurrent.TIMESTART, 1, ingamproductcurrent.DURATION);

        ingamproductcurrent = null;
        UpdateListProduct();
        NumberStateOver = -1;
        if (ingameproductWait.Count != 0)
        {
            BeginManuafacturing();
        }
        LoadProduct();
    }
    /// <summary>
    /// Exactly six slots: grid_productdone needs at least six children, every slot is hidden first,
    /// and finished products beyond the sixth are not shown.
    /// </summary>
    private void LoadProduct()
    {
        for (int i = 0; i < 6; i++)
        {
            grid_productdone.transform.GetChild(i).gameObject.SetActive(false);
            if (i < ingameproductDone.Count && ingameproductDone[i] != null)
            {
                Debug.Log("product done");
                grid_productdone.transform.GetChild(i).gameObject.SetActive(true);
                grid_productdone.transform.GetChild(i).GetComponent<ProductDone>().Init(ingameproductDone[i].ID);
            }
            else
            {

            }
        }
    }
    /// <summary>
    /// Harvests only the oldest finished product (index 0), and only if the barn can take
    /// NumberProduct of it. It then plays the effect, deletes the record, adds the product's Exp
    /// and refreshes the slots; one building ID also reports an achievement.
    /// </summary>
    public void Harvest()
    {
        Debug.Log("Thu hoạch sản phẩm");
        if (ingameproductDone.Count <= 0) return;
        if (!GenericSingletonClass<GameManager>.Instance.CheckFullBarnStorage(ingameproductDone[0].ID, NumberProduct))
        {
            return;
        }
        PRODUCT pRODUCT = datamanager.GetProductByID(ingameproductDone[0].ID);
        GenericSingletonClass<PoolManager>.Instance.EffectHarvest(ingameproductDone[0].ID, grid_productdone.transform.GetChild(0).transform.position, NumberProduct, pRODUCT.Exp, true);
        datamanager.DeleteProduct(ingameproductDone[0]);
        GenericSingletonClass<GameManager>.Instance.UpdateExp(pRODUCT.Exp);
        UpdateListProduct();
        LoadProduct();
        if(ID == "F8")
        {
            GenericSingletonClass<Achievements>.Instance.WoolHarvest();
        }
    }

    /// <summary>
    /// Rejects the order unless the building is Built, the queue is below its NUMBERWAIT capacity
    /// and the product belongs to this building (IDP equals ID).
    /// </summary>
    private bool CheckPiWaitAndProduct(string IDProduct)
    {
        if (ingameproduction.STATE != (int)ProductionState.Built) return false;

        if (ingameproduction.NUMBERWAIT <= ingameproductWait.Count)
        {
            Debug.Log("Fult Stack Wait hết ô chờ để sản xuất");
            GenericSingletonClass<UIController>.Instance.ShowDialog(datamanager.GetContent(15));
            return false;
        }
        PRODUCT pRODUCT = datamanager.GetProductByID(IDProduct);
        if (pRODUCT.IDP != ID)
        {
            Debug.Log("May nay khong san xuat duoc san pham nay");
            return false;
        }
        // For each short ingredient it gathers the ID and gem price from whichever of the good,
        // crop and product tables holds it, plus the shortfall: 3 needed with 1 in storage adds 2.
        List<string> ListID = new List<string>();
        List<int> ListGemCompare = new List<int>();
        List<int> ListNumberByCopare = new List<int>();
        List<INTEGREDIENT> iNTEGREDIENTs = datamanager.GetIntegredient(IDProduct);
        for (int i = 0; i < iNTEGREDIENTs.Count; i++)
        {
            CENTERSTORAGE cENTERSTORAGE = datamanager.GetCenterstorage(iNTEGREDIENTs[i].IDP);
            if (cENTERSTORAGE.Current < iNTEGREDIENTs[i].Number)
            {
                GOOD good = datamanager.GetGood(cENTERSTORAGE.ID);
                CROP crop = datamanager.GetCrop(cENTERSTORAGE.ID);
                PRODUCT pRODUCT1 = datamanager.GetProductByID(cENTERSTORAGE.ID);
                if (good != null)
                {
                    ListID.Add(good.ID);
                    ListGemCompare.Add(good.Gem);
                }
                if (crop != null)
                {
                    ListID.Add(crop.ID);
                    ListGemCompare.Add(crop.Gem);
                }
                if (pRODUCT1 != null)
                {
                    ListID.Add(pRODUCT1.ID);
                    ListGemCompare.Add(pRODUCT1.Gem);
                }
                ListNumberByCopare.Add(iNTEGREDIENTs[i].Number - cENTERSTORAGE.Current);
            }
            else
            {

            }
        }
        // Any shortage opens a buy dialog that retries through BeginProduct and returns false.
        // Nothing is taken from storage until every ingredient is in stock.
        if (ListID.Count > 0)
        {
            GenericSingletonClass<UIController>.Instance.ShowDialog(GenericSingletonClass<DataManager>.Instance.GetContent(28), GenericSingletonClass<DataManager>.Instance.GetContent(29), ListID, ListGemCompare, ListNumberByCopare,
               BeginProduct, IDProduct);
            return false;
        }
        for (int i = 0; i < iNTEGREDIENTs.Count; i++)
        {
            datamanager.UpdateCenterStorage(iNTEGREDIENTs[i].IDP, -iNTEGREDIENTs[i].Number);
            GenericSingletonClass<PoolManager>.Instance.EffectSeed(iNTEGREDIENTs[i].IDP, this.transform.position, iNTEGREDIENTs[i].Number);
        }
        return true;

    }
    /// <summary>
    /// Finishes the current product for gems and reschedules the queue: the head is moved back by
    /// its own duration and saved with 1, the second starts now, and each later one starts when the
    /// one before it ends. With durations 5, 10 and 20, the third starts 10 minutes from now and
    /// time becomes 30.
    /// </summary>
    private void UseDiamond()
    {
        Debug.Log("USe diamond cho product");
        int time = 0;
        if (ingameproductWait.Count > 0)
        {
            for (int i = 0; i < ingameproductWait.Count; i++)
            {
                INGAMEPRODUCT Product = ingameproductWait[i];
                if (i == 0)
                {
                    datamanager.UpdateProduct(Product, Product.ID, Product.IDP,
                      Product.STP, System.DateTime.Now.AddMinutes(-Product.DURATION).ToString(), 1, Product.DURATION);
                }
                else if (i == 1)
                {
                    time = Product.DURATION;
                    datamanager.UpdateProduct(Product, Product.ID, Product.IDP,
                      Product.STP, System.DateTime.Now.ToString(), 0, Product.DURATION);
                }
                else
                {

                    datamanager.UpdateProduct(Product, Product.ID, Product.IDP,
                     Product.STP, System.DateTime.Now.AddMinutes(time).ToString(), 0, Product.DURATION);
                    time += Product.DURATION;
                }
            }
        }
        ingamproductcurrent = ingameproductWait[0];
        UpdateListProduct();
        LoadProduct();
        timeset.InitTimeSet(DateTime.Parse(ingamproductcurrent.TIMESTART), ingamproductcurrent.DURATION, NumberState);
        Invoke("ShowProductionUseDiamond", 0.05f);

    }
    /// <summary>
    /// Same as ShowUI but without the harvest in the Built state, so reopening the UI after a gem
    /// purchase does not collect a product.
    /// </summary>
    private void ShowProductionUseDiamond()
    {
        GenericSingletonClass<CameraController>.Instance.MoveTarget(transform.position, DistanceX, DistanceY);
        Vector3 vector = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
        switch ((ProductionState)ingameproduction.STATE)
        {
            case ProductionState.Building:
                GenericSingletonClass<ShopController>.Instance.ShowShopRemainingTime(vector, timeset,
                    callbackBuildComplete, production.Gem, production.Name);
                break;
            case ProductionState.BuildComplete:
                if (!isBuilding)
                {
                    StartCoroutine(BuildComplete());
                    GenericSingletonClass<Achievements>.Instance.BiggestFarm();
                }
                break;
            case ProductionState.Built:
                UpdateListProduct();
                GenericSingletonClass<ShopController>.Instance.showShopProduct(vector, this);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Buys one more queue slot by saving NUMBERWAIT + 1 with every other field unchanged, then
    /// reopens the UI.
    /// </summary>
    private void BuyWait()
    {
        ingameproduction = datamanager.UpdateProduction(ingameproduction, ID, ingameproduction.TIMESTART,
                  ingameproduction.TIMEBUILD, ingameproduction.STATE, ingameproduction.POSITION,
                  ingameproduction.NUMBERWAIT + 1);
        Invoke("ShowProductionUseDiamond", 0.05f);
    }
    /// <summary>
    /// Both lists are read from DataManager for this record's ST and this building's ID, so they
    /// replace the old lists rather than being edited in place.
    /// </summary>
    private void UpdateListProduct()
    {
        ingameproductWait = datamanager.GetInGameProductWait(ingameproduction.ST, ID);
        ingameproductDone = datamanager.GetInGameProductComplete(ingameproduction.ST, ID);
    }

    private void AnimationTouch()
    {
        if (ingameproductWait.Count > 0)
        {
            animator.Play(NameAnimationTouch + " 0");
        }
        else
        {
            animator.Play(NameAnimationTouch);
        }
    }
    private void AnimationSanxuat()
    {
        animator.SetBool("Sanxuat", true);
    }
    private void AnimationSanxuatToNormal()
    {
        animator.SetBool("Sanxuat", false);
    }
    public void HarvestField()
    {
    }
    /// <summary>
    /// Mirrors the building by negating its x scale and saves the change; Init reapplies it through
    /// RotateStart.
    /// </summary>
    public void Rotate()
    {
        ingameproduction = datamanager.UpdateRotateProduct(ingameproduction);
        transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
	}
}
