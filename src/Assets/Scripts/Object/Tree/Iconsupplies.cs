/*
 * Implements a draggable supply icon from the supplies panel. When it is dropped on a tree whose
 * IDBreak matches, one unit is taken from storage and the tree breaks. When storage has none, a
 * dialog offers the item for its GEM price and breaks the tree through a callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
public class Iconsupplies : DragUI
{
    public Text tx_current;
    public string ID;

    SUPPLIES sUPPLIES;
    /// <summary>
    /// Snaps the icon back to its slot whenever the panel is shown again after an earlier drag.
    /// </summary>
    void OnEnable()
    {
        if (rt != null)
            rt.anchoredPosition = Vector3.zero;
    }
    /// <summary>
    /// Must run before a drop, since ConfirmEnemy reads sUPPLIES.GEM and uses ID for matching and
    /// for the stock deduction.
    /// </summary>
    public void Init(string _ID)
    {
        ID = _ID;
        sUPPLIES = GenericSingletonClass<DataManager>.Instance.GetSupplies(ID);
        tx_current.text = GenericSingletonClass<DataManager>.Instance.GetCenterstorage(ID).Current.ToString();
    }
    #region EventTrigger
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
    }
    public override void OnDrag(PointerEventData data)
    {
        SetDraggedPosition(data);
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        // Runs before the base end-drag so the hit test uses the point where the icon was
        // released.
        ConfirmEnemy();
        base.OnEndDrag(eventData);
    }
    #endregion
    void ConfirmEnemy()
    {
        // A zero-length ray acts as a point test at the cursor's world position.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.collider != null)
        {
            ItemTree itemTree = hit.collider.GetComponent<ItemTree>();

            if (itemTree != null)
            {
                if(!itemTree.CheckID(ID))
                {
                    // A wrong supply stops here, before any stock is spent.
                    GenericSingletonClass<UIController>.Instance.ShowDialog(GenericSingletonClass<DataManager>.Instance.GetContent(27));
                    return;
                }
                // When the stock update fails, nothing is broken now; the dialog's callback breaks
                // the tree only if the player accepts the gem offer.
                if (!GenericSingletonClass<DataManager>.Instance.UpdateCenterStorage(ID, -1))
                {
                    GenericSingletonClass<UIController>.Instance.ShowDialog(GenericSingletonClass<DataManager>.Instance.GetContent(28), GenericSingletonClass<DataManager>.Instance.GetContent(29),
                        ID,1, sUPPLIES.GEM,
                        () => itemTree.Breaker());
                    return;
                }
                itemTree.Breaker();
                GenericSingletonClass<ShopController>.Instance.ResetCanvas();
            }
            // The same check-spend-break sequence for growing trees and bushes, tried on the same
            // hit.
            ItemTreeAndBush itemTreeAndBush = hit.collider.GetComponent<ItemTreeAndBush>();
            if (itemTreeAndBush != null)
            {
                if (!itemTreeAndBush.CheckID(ID))
                {
                    GenericSingletonClass<UIController>.Instance.ShowDialog(GenericSingletonClass<DataManager>.Instance.GetContent(27));
                    return;
                }
                if (!GenericSingletonClass<DataManager>.Instance.UpdateCenterStorage(ID, -1))
                {
                    GenericSingletonClass<UIController>.Instance.ShowDialog(GenericSingletonClass<DataManager>.Instance.GetContent(28), GenericSingletonClass<DataManager>.Instance.GetContent(29),
                        ID,1, sUPPLIES.GEM,
                        () => itemTreeAndBush.Break());
                    return;
                }
                itemTreeAndBush.Break();
                GenericSingletonClass<ShopController>.Instance.ResetCanvas();
            }
        }
    }
}
