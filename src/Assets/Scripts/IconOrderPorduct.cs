/*
 * Forwards pointer press and release on this UI element to the linked ItemOrderProduct, so holding
 * an order's item icon shows its dialog until the pointer is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class IconOrderPorduct : MonoBehaviour,IPointerDownHandler, IPointerUpHandler
{
    public ItemOrderProduct itemorderproduct;
    public void OnPointerDown(PointerEventData eventData)
    {
        itemorderproduct.OnDown();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        itemorderproduct.OnUp();
    }
}
