/*
 * Runs one animal in a shelter. Dropping a new animal on a shelter buys it with gold and records
 * it through DataManager, while moving an owned one only saves its new position. The saved STATE
 * cycles through 0 idle, 1 eating and 2 ready: Seed spends feed to enter 1, a coroutine polls the
 * TimeSet until 2, and Harvest returns to 0 with rewards. Every change replaces ingameanimal with
 * the record that DataManager returns.
 */
using System;
using System.Collections;
using UnityEngine;

public class Animal : Drag, IBuildable
{
    public string ID;
    /// <summary>
    /// TimeSet stage count; eating ends when GetStateToTime reaches it.
    /// </summary>
    public int NumberState = 3;
    [HideInInspector]
    public ANIMAL animal;
    [HideInInspector]
    public INGAMEANIMAL ingameanimal;

    private Shelter shelter;
    private TimeSet timeset;
    private DataManager datamanager;
    /// <summary>
    /// Passed to ShowFeedTime; invoking it runs UserDimond.
    /// </summary>
    private Action callbackusediamond;
    /// <summary>
    /// Kept so BeginEating stops any earlier polling before it starts a new one.
    /// </summary>
    private IEnumerator corotine;

    void Awake()
    {
        datamanager = GenericSingletonClass<DataManager>.Instance;
        animal = datamanager.GetAnimal(ID);
        timeset = new TimeSet();
        callbackusediamond += UserDimond;
    }

    public void Init(Shelter _shelter, INGAMEANIMAL _ingameanimal, Vector3 position)
    {
        shelter = _shelter;
        ingameanimal = _ingameanimal;
        transform.position = position;
        // A saved meal resumes from its stored start time; an unparsable TIMESTART resets the
        // record to idle.
        if (ingameanimal.STATE == 1)
        {
            DateTime timestart;
            if (DateTime.TryParse(ingameanimal.TIMESTART, out timestart))
            {
                timeset.InitTimeSet(timestart, ingameanimal.DURATION, NumberState);
                BeginEating();
            }
            else
            {
                ingameanimal = datamanager.UpdateAnimal(ingameanimal, null, 0, 0, transform.position.ToString());
            }
        }
        ChangedLayer();
    }

    #region Buy
    public override void OnDragEnd()
    {
        // The flag is read before it is cleared, so only drags that set it end in Build.
        bool isBuy = isMoveStart;
        isMoveStart = false;
        isMove = false;
        if (isBuy)
        {
            GetComponent<IBuildable>().Build();
        }
        base.OnDragEnd();
    }

    public void Build()
    {
        // An animal that already has a saved record is only being moved.
        if (ingameanimal != null)
        {
            UpdatePositionNew();
            return;
        }
        Shelter shel = GetShelter();
        // Any failed check destroys the dropped object. Failures include no shelter under the
        // drop, an IDS mismatch, a rejected ID, or IsCheckNumberAnimalInBarn returning false.
        if (shel == null || shel.ingameshelter == null || animal == null || animal.IDS != shel.ID
            || !shel.CheckIDAnimalAndIDShelter(ID) || !shel.IsCheckNumberAnimalInBarn())
        {
            Debug.Log("Không thả được vật nuôi vào chuồng");
            Destroy(gameObject);
            return;
        }
        // Gold is charged only after every shelter check passes.
        if (!GenericSingletonClass<GameManager>.Instance.UpdateGold(-animal.Price))
        {
            Destroy(gameObject);
            return;
        }
        shelter = shel;
        transform.SetParent(shelter.animal.transform);
        transform.position = shelter.SetPositionStartAnimal();
        ingameanimal = datamanager.CreateAnimal(shelter.ingameshelter.ST, ID, animal.IDS, animal.IDFeed, transform.position.ToString());
        datamanager.UpdateCenterStorage(ID, 1);
        shelter.ReciveAnimal();
        GenericSingletonClass<SFXManager>.Instance.PlaySoundAnimal(ID);
        Debug.Log("Mua vật nuôi thành công");
    }

    Shelter GetShelter()
    {
        // A zero-length ray acts as a point test. The first hit that has a Shel linked to a
        // shelter, or a Shelter itself, is used.
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector2.zero);
        foreach (var hit in hits)
        {
            if (hit.collider == null)
                continue;
            Shel shel = hit.collider.GetComponent<Shel>();
            if (shel != null && shel.shelter != null)
                return shel.shelter;
            Shelter tmp = hit.collider.GetComponent<Shelter>();
            if (tmp != null)
                return tmp;
        }
        return null;
    }

    public void UpdatePositionNew()
    {
        if (ingameanimal == null)
            return;
        ingameanimal = datamanager.UpdatePositionAnimal(ingameanimal, transform.position.ToString());
    }
    #endregion

    #region Feed and harvest
    public void Seed(string IDFeed)
    {
        // Feeding needs an idle animal and feed that matches its IDFeed.
        if (ingameanimal == null || ingameanimal.STATE != 0 || animal == null || IDFeed != animal.IDFeed)
            return;
        if (!datamanager.UpdateCenterStorage(IDFeed, -1))
        {
            // Missing feed opens a one-unit gem dialog with Seed as its callback, so feeding is
            // retried with IDFeed after the purchase.
            GenericSingletonClass<UIController>.Instance.ShowDialog(datamanager.GetContent(28), datamanager.GetContent(29), IDFeed, 1, GetGemFeed(IDFeed), Seed, IDFeed);
            return;
        }
        ingameanimal = datamanager.UpdateAnimal(ingameanimal, DateTime.Now.ToString(), 1, animal.Duration, transform.position.ToString());
        // The timer is built from the saved string so that it matches the stored record.
        timeset.InitTimeSet(DateTime.Parse(ingameanimal.TIMESTART), ingameanimal.DURATION, NumberState);
        BeginEating();
        GenericSingletonClass<PoolManager>.Instance.EffectSeed(IDFeed, transform.position, 1);
    }

    int GetGemFeed(string IDFeed)
    {
        PRODUCT product = datamanager.GetProductByID(IDFeed);
        if (product != null)
            return product.Gem;
        GOOD good = datamanager.GetGood(IDFeed);
        if (good != null)
            return good.Gem;
        return 0;
    }

    void BeginEating()
    {
        if (corotine != null)
            StopCoroutine(corotine);
        corotine = Corotine();
        StartCoroutine(corotine);
    }

    IEnumerator Corotine()
    {
        // Yields once, then checks every 0.1 seconds until Eating returns true.
        yield return new WaitForSeconds(0);
        while (!Eating())
        {
            yield return new WaitForSeconds(0.1f);
        }
        corotine = null;
    }

    bool Eating()
    {
        // Stops polling without saving anything once the animal is no longer eating.
        if (ingameanimal == null || ingameanimal.STATE != 1)
            return true;
        if (timeset.GetStateToTime() < NumberState)
            return false;
        // Once enough stages have elapsed, marks the animal ready (STATE 2) and keeps its start
        // time and duration.
        ingameanimal = datamanager.UpdateAnimal(ingameanimal, ingameanimal.TIMESTART, 2, ingameanimal.DURATION, transform.position.ToString());
        return true;
    }

    public void Harvest(string _ID)
    {
        // Only a ready animal whose ID matches the request is harvested.
        if (ingameanimal == null || ingameanimal.STATE != 2 || _ID != ID)
            return;
        // If CheckFullBarnStorage returns false for one product unit, the animal stays ready.
        if (!GenericSingletonClass<GameManager>.Instance.CheckFullBarnStorage(animal.IDProduct, 1))
            return;
        ingameanimal = datamanager.UpdateAnimal(ingameanimal, null, 0, 0, transform.position.ToString());
        GenericSingletonClass<SFXManager>.Instance.PlaySoundAnimal(ID);
        GenericSingletonClass<GameManager>.Instance.UpdateExp(animal.Exp);
        GenericSingletonClass<PoolManager>.Instance.EffectHarvest(animal.IDProduct, transform.position, 1, animal.Exp, true);
        // Grants the species-specific achievement first, then the general one for every harvest.
        switch (ID)
        {
            case Constant.IDChicken:
                GenericSingletonClass<Achievements>.Instance.EggCollector();
                break;
            case Constant.IDCow:
                GenericSingletonClass<Achievements>.Instance.MilkyWay();
                break;
            case Constant.IDPig:
                GenericSingletonClass<Achievements>.Instance.BaconCollector();
                break;
            case Constant.IDGoat:
                GenericSingletonClass<Achievements>.Instance.GotGoatMilk();
                break;
        }
        GenericSingletonClass<Achievements>.Instance.AnimalProductsCollector();
    }

    public void HarvestField()
    {

    }

    private void UserDimond()
    {
        if (ingameanimal == null || ingameanimal.STATE != 1)
            return;
        // Backdates TIMESTART by Duration plus ten minutes while keeping STATE 1, so the meal
        // counts as started before its whole period. The running coroutine's next checks then read
        // the reloaded timer.
        ingameanimal = datamanager.UpdateAnimal(ingameanimal, DateTime.Now.AddMinutes((-animal.Duration) - 10).ToString(), 1, animal.Duration, transform.position.ToString());
        timeset.InitTimeSet(DateTime.Parse(ingameanimal.TIMESTART), ingameanimal.DURATION, NumberState);
    }
    #endregion

    public void MouseUp()
    {
        if (shelter == null || ingameanimal == null)
            return;
        // A tap on an animal that is not eating is passed to the shelter.
        if (ingameanimal.STATE != 1)
        {
            shelter.MouseUp();
            return;
        }
        // No feed-timer panel is shown while CheckCamera or GetSpeed is true.
        if (GenericSingletonClass<CameraController>.Instance.CheckCamera() || GenericSingletonClass<CameraController>.Instance.GetSpeed())
            return;
        GenericSingletonClass<SFXManager>.Instance.PlaySoundAnimal(ID);
        GenericSingletonClass<ShopController>.Instance.ShowFeedTime(shelter.pointUI.transform.position, animal, shelter.GetAllAnimalInShel(), timeset, callbackusediamond, animal.Gem, animal.Name);
    }
}
