/*
 * Controls a decorative obstacle tree that the player clears with a matching supply. Init places
 * it from a saved ENEMYDECO and starts a coroutine that replays the idle animation at a random
 * interval. MouseDown, reached through ItemTree, shows the supply panel for IDBreak. BreakeEnemy
 * records the removal, plays the break sequence and pays out the supply's RECEIVEDGOLD before
 * destroying the object.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeDeco : Drag
{
    [SpineAnimation]
    public string AnimationIdle;
    [SpineAnimation]
    public string AnimationBreak;

    public SkeletonAnimation skeleton;
    public SpriteRenderer spriterender;

    public GameObject Effect;

    public string ID;
    public string IDBreak;
    [HideInInspector]
    public bool isDestroy;

    public float timedelay;

    [HideInInspector]
    public SUPPLIES supplies;
    /// <summary>
    /// Saved record passed in by Init; BreakeEnemy hands it back to DataManager when the tree is
    /// cleared.
    /// </summary>
    ENEMYDECO enemedeco;

    /// <summary>
    /// Loads the supply for IDBreak before the base start-up runs, so supplies is ready before any
    /// break can pay out its gold.
    /// </summary>
    public override void Start()
    {
        supplies = GenericSingletonClass<DataManager>.Instance.GetSupplies(IDBreak);
        base.Start();
        SetPositionStart(transform.position);
    }

    public override void BeginDrag()
    {
       
    }

    public override void OnDrag()
    {
        
    }

    public override void OnDragEnd()
    {
       
    }
    public void Init(ENEMYDECO _enedeco)
    {
        enemedeco = _enedeco;
        transform.position = LoadData.StringToVector3(_enedeco.POSITION);
        ChangedLayer();
        // Both arguments are integers, so this is the integer overload and returns a whole number
        // from 10 to 29 seconds.
        float timerepeat = Random.Range(10, 30);
        StartCoroutine(PlayerAnimation(timerepeat));
    }
    IEnumerator PlayerAnimation(float timerepeat)
    {
        while(true)
        {
            // When Performance() is below 30, one extra frame passes before the normal wait; the
            // idle animation still plays afterwards.
            if(GenericSingletonClass<GameManager>.Instance.Performance()<30)
            {
                yield return null;
            }
            yield return new WaitForSeconds(timerepeat);
            if (skeleton != null && !isDestroy)
            {
                skeleton.state.SetAnimation(0, AnimationIdle, false);
            }
        }
    }
    /// <summary>
    /// Ignores clicks while the camera is busy, a building is being dragged, or the tree is already
    /// breaking. Otherwise it focuses the camera and opens the supply panel 3 units left of and 1
    /// unit above the tree.
    /// </summary>
    public void MouseDown()
    {
        if (GenericSingletonClass<CameraController>.Instance.CheckCamera() || GenericSingletonClass<CameraController>.Instance.GetSpeed())
            return;
        if (GenericSingletonClass<MoveBuilding>.Instance.GetIsDrag)
            return;
        if (isDestroy)
            return;
        StartCoroutine(TouchScale());
        GenericSingletonClass<SFXManager>.Instance.PlaySoundTouchTree();
        GenericSingletonClass<CameraController>.Instance.MoveTarget(transform.position, DistanceX, DistanceY);
        Vector2 post = new Vector2(transform.position.x - 3, transform.position.y + 1);
        GenericSingletonClass<ShopController>.Instance.ShowSupplies(post, IDBreak);
        
    }
    public void BreakeEnemy()
    {
        GenericSingletonClass<DataManager>.Instance.UpdateTreeDeCo(enemedeco);
        // CancelInvoke stops only Invoke-scheduled calls; the idle coroutine keeps running, but
        // isDestroy stops it from playing further animations.
        CancelInvoke();
        StartCoroutine(Breake());
    }
    /// <summary>
    /// Sets isDestroy first so further clicks and supply drops are rejected. The object is removed
    /// timedelay + 5 seconds after the break when a sprite renderer is set, otherwise after 5
    /// seconds.
    /// </summary>
    IEnumerator Breake()
    {
        GenericSingletonClass<SFXManager>.Instance.PlaySoundCutTree();
        isDestroy = true;
        if (skeleton != null)
        {
            skeleton.state.SetAnimation(0, AnimationBreak, false);
        }
        if(Effect!=null)
        {
            Effect.SetActive(true);
        }
        if (spriterender != null)
        {
            yield return new WaitForSeconds(timedelay);
            spriterender.enabled = false;
        }
        yield return new WaitForSeconds(4);
        GenericSingletonClass<GameManager>.Instance.UpdateGold(supplies.RECEIVEDGOLD);
        GenericSingletonClass<PoolManager>.Instance.EffecGold(this.transform.position, supplies.RECEIVEDGOLD);
        Destroy(this.gameObject, 1);
    }
}
