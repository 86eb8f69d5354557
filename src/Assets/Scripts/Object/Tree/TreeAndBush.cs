/*
 * Handles a planted tree or bush from placement to removal. A first drop charges gold and creates
 * its saved record, and later drops save its position. A coroutine polls TimeSet every 0.1 s and
 * switches the statetree object to match the growth stage. Once ripe it can be harvested, which
 * restarts growth, until the record is marked complete. After that, a click offers the IDBreak
 * supply, and Break deletes the record and plays the cut animation.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeAndBush : Drag, IRotate
{
    public string ID;
    public string IDBreak;
    public TypeTree typeTree;

    DataManager datamanager;
    CROP tree;
    TREESANDBUSH treesandbush;
    CENTERSTORAGE centerstorage;

    TimeSet timeset;
    private ShopManager shopmanager;

    /// <summary>
    /// Needs at least five entries: indices 0 to 3 are growth stages and index 4 is the completed
    /// look.
    /// </summary>
    public GameObject[] statetree;

    public new Collider2D collider;

    [HideInInspector]
    public bool isDestroy;

    [Header("skeleton")]
    public SkeletonAnimation skeleton;
    IEnumerator corotine;

    Action callbackusediamond;

    public int NumberTree = 2;

    /// <summary>
    /// Last stage shown; −1 means none yet, and a value equal to NumberState means ripe.
    /// </summary>
    int NumberStateOver = -1;
    public int NumberState = 3;

    public string Cuabo = "cua";

    /// <summary>
    /// The first Growing call comes after a zero-second wait, one frame later, and then repeats
    /// every 0.1 s until Growing stops the coroutine.
    /// </summary>
    private IEnumerator Corotine()
    {
        yield return new WaitForSeconds(0f);
        Growing();
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            Growing();
        }
    }
    /// <summary>
    /// Restores a saved tree: the position comes from the stored string and the timer from the
    /// saved start time and duration.
    /// </summary>
    public void Init(TREESANDBUSH _treeandbush)
    {
        treesandbush = _treeandbush;
        transform.position = LoadData.StringToVector3(_treeandbush.POSITION);
        timeset.InitTimeSet(DateTime.Parse(treesandbush.TIMESTART), treesandbush.DURATION, NumberState);
        ChangedLayer();
        corotine = Corotine();
        StartCoroutine(corotine);
    }
    #region Draged
    public override void BeginDrag()
    {
        base.BeginDrag();
    }

    public override void OnDrag()
    {
        // The collider stays off while dragging and is turned back on only after base.OnDragEnd.
        collider.enabled = false;
        base.OnDrag();
    }
    public override void OnDragEnd()
    {
        // With no record yet this first valid drop is the purchase; after that a drop only saves
        // the new position.
        if (ConfirmTimeStart())
        {
            if (treesandbush == null)
                CreateTreeAndBushInGame();
            else
                UPdatePosition();
        }
        base.OnDragEnd();
        collider.enabled = true;
    }
    #endregion
    /// <summary>
    /// Loads the crop data for ID and subscribes UseDiamond exactly once, so the speed-up callback
    /// passed to the shop runs it a single time per use.
    /// </summary>
    void Awake()
    {
        datamanager = GenericSingletonClass<DataManager>.Instance;
        tree = datamanager.GetCrop(ID);
        shopmanager = GenericSingletonClass<ShopManager>.Instance;
        timeset = new TimeSet();
        callbackusediamond += UseDiamond;
    }

    public void OnMouseUp()
    {
        if (GenericSingletonClass<CameraController>.Instance.CheckCamera())
            return;
        if (GenericSingletonClass<CameraController>.Instance.GetSpeed())
            return;
        if (isDestroy)
            return;
        // Completed trees no longer grow; clicking them opens the supply panel so they can be cut.
        if(treesandbush.COMPLETE == 1)
        {
            Debug.Log("Show cưa để chặt bỏ cây ");
            GenericSingletonClass<ShopController>.Instance.ShowSupplies(transform.position,IDBreak);
            return;
        }
        GenericSingletonClass<SFXManager>.Instance.PlaySoundTouchTree();
        GenericSingletonClass<CameraController>.Instance.MoveTarget(transform.position, DistanceX, DistanceY);
        // Ripe trees open the harvest shop 1 unit left of and 5 units above the tree; others show
        // the remaining time with the crop's gem cost for UseDiamond.
        if (NumberStateOver == NumberState)
        {
            Vector2 post = new Vector2(transform.position.x - 1, transform.position.y + 5);
            GenericSingletonClass<ShopController>.Instance.ShowShopHarvest(post);
        }
        else
        {
            Vector2 post= new Vector2(transform.position.x, transform.position.y + 2);
            GenericSingletonClass<ShopController>.Instance.ShowShopRemainingTime(post, timeset, callbackusediamond,tree.Gem, treesandbush.NAME);
        }
        
    }
    /// <summary>
    /// If the gold payment fails, the dragged object is destroyed and no record is made. The start
    /// time is written with DateTime.Now.ToString() and read back with DateTime.Parse, both using
    /// the current culture.
    /// </summary>
    private void CreateTreeAndBushInGame()
    {
        if (!GenericSingletonClass<GameManager>.Instance.UpdateGold(-tree.Gold))
        {
            Destroy(gameObject);
            return;
        }
        treesandbush = datamanager.CreateTreesAndBush(ID, tree.Name, (int)typeTree, DateTime.Now.ToString(), tree.Duration, transform.position.ToString());
        timeset.InitTimeSet(DateTime.Parse(treesandbush.TIMESTART), treesandbush.DURATION, NumberState);
        corotine = Corotine();
        StartCoroutine(corotine);
    }

    /// <summary>
    /// Stops polling on completion or ripeness. Ripe also loads the storage entry that HarvestTree
    /// checks, and otherwise the stage object changes only when TimeSet reports a new stage.
    /// </summary>
    private void Growing()
    {
        if (treesandbush.COMPLETE == 1)
        {
            SetStateComplete();
            StopCoroutine(corotine);
            return;
        }
        if (NumberStateOver == NumberState)
        {
            // Index 3 is the ripe object, which matches the default NumberState of 3.
            SetState(3);
            centerstorage = datamanager.GetCenterstorage(ID);
            StopCoroutine(corotine);
            return;
        }

        if (NumberStateOver != timeset.GetStateToTime())
        {
            NumberStateOver = timeset.GetStateToTime();
            SetState(NumberStateOver);
        }
    }
    /// <summary>
    /// Acts only when ripe and when GameManager accepts NumberTree more units. Trees are marked
    /// complete when the count is already 2 or more, so a record at 2 becomes complete on this
    /// harvest and moves to 3. A bush is marked complete whenever its stored count is 0 or more.
    /// </summary>
    public void HarvestTree()
    {
        if (NumberStateOver == NumberState)
        {
            if (!GenericSingletonClass<GameManager>.Instance.CheckFullFieldStorage(centerstorage.ID,NumberTree))
            {
                return;
            }
            int complete = 0;
            switch (typeTree)
            {
                case TypeTree.Trees:
                    if(treesandbush.NUMBERHARVEST>=2)
                    {
                        complete = 1;
                    }
                        break;
                case TypeTree.Bush:
                    if (treesandbush.NUMBERHARVEST >= 0)
                    {
                        complete = 1;
                    }
                    break;
            }
            treesandbush = datamanager.UpdateTreeAndBush(treesandbush, DateTime.Now.ToString(), treesandbush.NUMBERHARVEST + 1,complete);
            GenericSingletonClass<GameManager>.Instance.UpdateExp(tree.Exp);
            GenericSingletonClass<PoolManager>.Instance.EffectHarvest(ID, transform.position, NumberTree, tree.Exp,true);
            // Restarting from now with NumberStateOver at −1 makes the new coroutine show the
            // stage again; a completed record switches to the completed look on its first poll.
            timeset.InitTimeSet(DateTime.Now, tree.Duration, NumberState);
            NumberStateOver = -1;
            corotine = Corotine();
            StartCoroutine(corotine);
        }
    }
    public void UPdatePosition()
    {
        datamanager.UpdatePositionTreeAndBush(treesandbush, transform.position);
    }
    private void SetState(int state)
    {
        for (int i = 0; i< 4; i++)
        {
            statetree[i].SetActive(false);
        }
        statetree[state].SetActive(true);
    }
    private void SetStateComplete()
    {
        for (int i = 0; i < 4; i++)
        {
            statetree[i].SetActive(false);
        }
        statetree[4].SetActive(true);
    }
    /// <summary>
    /// Moves the start time back by the duration plus 10 minutes, for example now − 70 minutes for
    /// a 60-minute crop, so the running coroutine sees the tree as ripe.
    /// </summary>
    void UseDiamond()
    {
        treesandbush = datamanager.UpdateTreeAndBush(treesandbush, DateTime.Now.AddMinutes(-tree.Duration - 10).ToString(), treesandbush.NUMBERHARVEST,treesandbush.COMPLETE);
        timeset.InitTimeSet(DateTime.Parse(treesandbush.TIMESTART), treesandbush.DURATION, NumberState);
    }
    /// <summary>
    /// isDestroy is set before the record is deleted, so clicks and supply drops stop at once; the
    /// object is destroyed 5 seconds after the animation starts.
    /// </summary>
    public void Break()
    {
        isDestroy = true;
        datamanager.DeleteTreeAndBush(treesandbush);
        StartCoroutine(StartAnimation());
    }
    IEnumerator StartAnimation()
    {
        GenericSingletonClass<SFXManager>.Instance.PlaySoundCutTree();
        yield return new WaitForSeconds(0.1f);
        skeleton.state.SetAnimation(0, Cuabo, false);
        Destroy(gameObject, 5);
    }
    public override void OnTriggerExit2D(Collider2D collision)
    {
        base.OnTriggerExit2D(collision);
    }
    public override void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(collision.name);
        base.OnTriggerEnter2D(collision);
    }
    /// <summary>
    /// Flipping the sign of x mirrors the sprite horizontally while keeping its size.
    /// </summary>
    public void Rotate()
    {
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }
}
