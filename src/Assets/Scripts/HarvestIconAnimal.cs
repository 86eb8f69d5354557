/*
 * An animal-harvest icon: dragging it spawns a HarvestAnimal object for the same ID from the Item
 * resources folder, then resets the shop canvas. Init must run first, since an empty ID makes the
 * drag do nothing. While a drag it started lasts, each OnDrag tells the camera controller the UI
 * is moving.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HarvestIconAnimal : DragUI
{
    public string ID;
    private bool isDrag;

    public void Init(string _ID)
    {
        ID = _ID;
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.sprite = GenericSingletonClass<Configuration>.Instance.GetIconHarvestAnimal(ID);
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        isDrag = false;
        if (string.IsNullOrEmpty(ID))
        {
            return;
        }
        GameObject prefab = Constant.GetItem(NameItemResources.Item.ToString(), "HarvestAnimal") as GameObject;
        if (prefab == null)
        {
            return;
        }
        GameObject tmp = Instantiate(prefab);
        tmp.GetComponent<HarvestAnimal>().Init(ID, false);
        isDrag = true;
        GenericSingletonClass<ShopController>.Instance.ResetCanvas();
    }

    public override void OnDrag(PointerEventData data)
    {
        if (isDrag)
        {
            GenericSingletonClass<CameraController>.Instance.SetUIMove();
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }
}
