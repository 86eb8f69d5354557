/*
 * A placeable crop field. Build charges gold and creates the saved record, or saves a new
 * position, and OnMouseUp opens the shop panel that matches the field's state. Seed, UserDimond
 * and HarvestField move the record through None, Growing and Harvest in DataManager. While the
 * field is not empty, a coroutine polls Growing every 0.1 s; Growing asks TimeSet for the current
 * stage, swaps the stage sprite, and after the last stage shows the Spine harvest animation and
 * stops polling. Awake caches DataManager, which Init relies on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Field : Drag, IBuildable, IRotate, IOutlight
{
    public const string ID = "M0";
    INGAMEFIELD ingamefield;
    TimeSet timeset;
    DataManager datamanager;
    ShopManager shopmanager;
    CROP crop;
    CENTERSTORAGE centerstorage;
    private Action callbackusediamond;
    [Header("UI")]
    public GameObject sprite_current;
    public GameObject sprite_harvest;
    public Shader outlight;
    public Shader nooutlight;
    public int NumberState = 3;
    /// <summary>
    /// The last stage drawn; -1 means none, so the first Growing call always draws a sprite.
    /// </summary>
    private int NumberStateOver = -1;
    private List<SpriteRenderer> listspriterender;
    public MeshRenderer mehs;

    IEnumerator corotine;

    IEnumerator Corotine()
    {
        // Runs Growing after a one-frame wait, then every 0.1 s.
        yield return new WaitForSeconds(0);
        Growing();
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            Growing();
        }
    }

    public void Init(INGAMEFIELD _ingamefeild, Vector3 position)
    {
        ingamefield = _ingamefeild;
        transform.position = position;
        timeset = new TimeSet();
        crop = datamanager.GetCrop(ingamefield.IDCROP);

        // If TIMESTART fails to parse, the exception is swallowed and the TimeSet keeps its
        // previous values; polling starts only when the saved state is not None.
        try
        {
            timeset.InitTimeSet(DateTime.Parse(ingamefield.TIMESTART), ingamefield.DURATION, NumberState);
        }
        catch { }
        if (ingamefield.STATE != (int)FieldState.None)
        {
            corotine = Corotine();
            StartCoroutine(corotine);
        }
        RotateStart(ingamefield.ROTATE);
        ChangedLayer();
    }
    void Awake()
    {
        datamanager = GenericSingletonClass<DataManager>.Instance;
        shopmanager = GenericSingletonClass<ShopManager>.Instance;
        // The remaining-time panel receives this delegate, and invoking it runs UserDimond.
        callbackusediamond += UserDimond;
        if (timeset == null)
            timeset = new TimeSet();
		// Includes inactive children, so both the stage sprite and the harvest sprite get the
		// outline shader swap.
		listspriterender = GetComponentsInChildren<SpriteRenderer>(true).ToList();

    }
    public void Build()
    {
        // An existing record only saves the new position; a new field first pays the shelter price
        // and destroys itself if there is not enough gold.
        if (ingamefield != null)
        {
            ingamefield = datamanager.UpdateFieldPosition(ingamefield, transform.position.ToString());
        }
        else
        {
            SHELTER shelter = datamanager.GetShelter(Field.ID);
            if (!GenericSingletonClass<GameManager>.Instance.UpdateGold(-shelter.Price))
            {
                Destroy(this.gameObject);
                return;
            }
            datamanager.UpdateCenterStorage(Field.ID, 1);
            ingamefield = datamanager.CreateField(Field.ID, (int)FieldState.None, transform.position.ToString());
        }
    }

    public override void OnDragEnd()
    {
        if (ConfirmTimeStart())
            GetComponent<IBuildable>().Build();
        base.OnDragEnd();

    }
	void OnMouseUp()
    {
		// Taps are ignored while the camera is panning, zooming, flinging or otherwise busy.
		if (GenericSingletonClass<CameraController>.Instance.CheckCamera () || GenericSingletonClass<CameraController>.Instance.GetSpeed())
			return;
        GenericSingletonClass<SFXManager>.Instance.PlaySoundTouchField();
        GenericSingletonClass<CameraController>.Instance.MoveTarget(transform.position, DistanceX, DistanceY);
        // Shop panels open 2 units above the field; the harvest panel is also shifted 1 unit left.
        var temp = new Vector2(transform.position.x, transform.position.y + 2);
        switch ((FieldState)ingamefield.STATE)
        {
            case FieldState.None:
                GenericSingletonClass<ShopController>.Instance.ShowShopCrop(temp);
                break;
            case FieldState.Growing:
                GenericSingletonClass<ShopController>.Instance.ShowShopRemainingTime(transform.position, timeset, callbackusediamond, crop.Gem, crop.Name);
                break;
            case FieldState.Harvest:
                GenericSingletonClass<ShopController>.Instance.ShowShopHarvest(new Vector2(temp.x - 1, temp.y));
                break;
        }
		GenericSingletonClass<SelectOutlight>.Instance.Outlight(this);
    }


    public void Seed(string IDcrop)
    {
        // Only an empty field with a known crop can be seeded. When storage has no seed, a dialog
        // gets the crop's gem price and Seed with the same id as its callback.
        if (ingamefield.STATE != (int)FieldState.None)
            return;
        crop = datamanager.GetCrop(IDcrop);
        if (crop == null)
            return;
        Debug.Log(IDcrop);
        if (!datamanager.UpdateCenterStorage(IDcrop, -1))
        {
            GenericSingletonClass<UIController>.Instance.ShowDialog(GenericSingletonClass<DataManager>.Instance.GetContent(28), GenericSingletonClass<DataManager>.Instance.GetContent(29), IDcrop, 1, crop.Gem, Seed, IDcrop);

            return;
        }
        // Saves the field as Growing from now with the crop's duration, then restarts the TimeSet
        // and the polling coroutine.
        ingamefield = datamanager.UpdateField(ingamefield, Field.ID, IDcrop, (int)FieldState.Growing, DateTime.Now.ToString(), crop.Duration, transform.position.ToString());
        timeset.InitTimeSet(DateTime.Parse(ingamefield.TIMESTART), ingamefield.DURATION, NumberState);
        corotine = Corotine();
        StartCoroutine(corotine);
        GenericSingletonClass<PoolManager>.Instance.EffectSeed(crop.ID, transform.position, 1);
    }

    private void Growing()
    {

        // Harvest takes effect on the poll after the stage reaches NumberState: that earlier poll
        // draws the last stage sprite, and this branch swaps in the crop's harvest animation and
        // stops polling. The centerstorage fetched here is what HarvestField requires.
        if (NumberStateOver == NumberState)
        {
            ingamefield.STATE = (int)FieldState.Harvest;
            centerstorage = datamanager.GetCenterstorage(ingamefield.IDCROP);
            var tmp = sprite_harvest.GetComponent<SkeletonAnimation>();
            tmp.skeletonDataAsset = new SpriteManager(ingamefield.IDCROP).skeletondataasset;
            if(tmp.SkeletonDataAsset != null)
                tmp.skeletonDataAsset.Clear();
            tmp.Initialize(true);
            sprite_harvest.SetActive(true);
            sprite_current.SetActive(false);
            StopCoroutine(corotine);
            return;
        }
        if (NumberStateOver != timeset.GetStateToTime())
        {
            ingamefield.STATE = (int)FieldState.Growing;
            NumberStateOver = timeset.GetStateToTime();
            sprite_current.GetComponent<SpriteRenderer>().sprite = new SpriteManager(ingamefield.IDCROP, NumberStateOver).sprite;
            sprite_current.SetActive(true);
            sprite_harvest.SetActive(false);
        }


    }

    /// <summary>
    /// Needs the Harvest state, the storage entry loaded by Growing, and a passing
    /// CheckFullFieldStorage check. It then resets the record to None, grants exp, and resets
    /// NumberStateOver so the next crop is drawn from its first stage.
    /// </summary>
    public void HarvestField()
    {
        if (ingamefield.STATE != (int)FieldState.Harvest)
            return;
        if (centerstorage == null)
            return;

        if (!GenericSingletonClass<GameManager>.Instance.CheckFullFieldStorage(centerstorage.ID, 2))
			return;
        GenericSingletonClass<SFXManager>.Instance.PlaySoundHarvestField();

        GenericSingletonClass<Achievements>.Instance.FasterHarvest();
        sprite_harvest.gameObject.SetActive(false);

        ingamefield = datamanager.UpdateField(ingamefield, Field.ID, null, (int)FieldState.None, null, 0, transform.position.ToString());
        GenericSingletonClass<GameManager>.Instance.UpdateExp(crop.Exp);
        NumberStateOver = -1;
        GenericSingletonClass<PoolManager>.Instance.EffectHarvest(crop.ID, transform.position, 2, crop.Exp,false);
    }
    private void UserDimond()
    {
        if (ingamefield.STATE == (int)FieldState.Harvest)
            return;
        // Skips the wait by saving a start time crop.Duration + 10 minutes in the past.
        // GetStateToTime then returns NumberState, and the running coroutine switches to the
        // harvest visuals on its next polls.
        ingamefield = datamanager.UpdateField(ingamefield, Field.ID, ingamefield.IDCROP, (int)FieldState.Harvest, DateTime.Now.AddMinutes((-crop.Duration) - 10).ToString(), crop.Duration, transform.position.ToString());
        timeset.InitTimeSet(DateTime.Parse(ingamefield.TIMESTART), ingamefield.DURATION, NumberState);
    }

    public void Rotate()
    {
        ingamefield = datamanager.UpdateRotatonField(ingamefield);
        // Mirrors the field by flipping the sign of its x scale.
        this.transform.localScale = new Vector2(this.transform.localScale.x * -1, this.transform.localScale.y);
    }
    public void ShowOutLight()
    {
		// ShowOutLight and DisOutLight swap the shader on every child sprite and on the mesh;
		// reading .material gives each renderer its own material instance.
		foreach (var item in listspriterender) 
		{
			item.material.shader = outlight;
		}
		mehs.material.shader = outlight;
    }

    public void DisOutLight()
    {
		foreach (var item in listspriterender) 
		{
			item.material.shader = nooutlight;
		}
		mehs.material.shader = nooutlight;
    }
}
