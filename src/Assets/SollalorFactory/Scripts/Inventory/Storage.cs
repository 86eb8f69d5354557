/*
 * A draggable silo or barn building. After the base Start it records its position as the drag
 * start. Ending a drag saves the new position through ItemMapObject or calls ResetCanvas,
 * depending on ConfirmTimeStart. A click that passes the camera and building-drag checks shows an
 * interstitial ad, calls ResetCanvas with (10000, 10000) and opens the silo or barn list.
 */
using UnityEngine;

public class Storage : Drag
{
    public SpriteRenderer spriterender;
    public Sprite[] sprite_statesilo;
    public Sprite[] sprite_statebarn;
    public enum TypeStorage { SiloStorage = 0, BarnStorage = 1 };
    public TypeStorage typestorage;

    public override void Start()
    {
        base.Start();
        SetPositionStart(this.transform.position);
    }

    public override void OnDragEnd()
    {
        if (ConfirmTimeStart())
        {
            GetComponent<ItemMapObject>().UPdatePositionObject(transform.position);
        }
        else
        {
            GenericSingletonClass<ShopController>.Instance.ResetCanvas();
        }
        base.OnDragEnd();
    }


    public void OnMouseUp()
    {
        if (GenericSingletonClass<CameraController>.Instance.CheckCamera() 
            || GenericSingletonClass<CameraController>.Instance.GetSpeed() || GenericSingletonClass<MoveBuilding>.Instance.GetIsDrag)
        {
            return;
        }
        GenericSingletonClass<AdsManager>.Instance.Interstitia();
        StartCoroutine(Touch());
        GenericSingletonClass<ShopController>.Instance.ResetCanvas(new Vector2 (10000,10000));

        switch (typestorage)
        {
            case TypeStorage.SiloStorage:
                GenericSingletonClass<StorageMananger>.Instance.SiloItem();
                break;
            case TypeStorage.BarnStorage:
                GenericSingletonClass<StorageMananger>.Instance.BarnItem();
                break;
        }
    }

    /// <summary>
    /// Index 1 of the matching array is the full sprite and index 0 the normal one, so each array
    /// needs at least two entries.
    /// </summary>
    public void CheckSpriteStorage(bool isFull)
    {
        switch (typestorage)
        {
            case TypeStorage.SiloStorage:
                spriterender.sprite = isFull ? sprite_statesilo[1] : sprite_statesilo[0];
                break;
            case TypeStorage.BarnStorage:
                spriterender.sprite = isFull ? sprite_statebarn[1] : sprite_statebarn[0];
                break;

            default:
                break;
        }
    }
}
