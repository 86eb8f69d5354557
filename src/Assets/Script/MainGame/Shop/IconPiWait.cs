/*
 * A wait-slot icon that cannot be dragged, because its drag handlers are empty overrides. Pressing
 * it fills the three text fields from the linked PiWait's product and shows the background, and
 * releasing hides the background again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IconPiWait : DragUI
{
    public PiWait piWait;
    public Text tx_NameProduct ;
    public Text tx_Content;
    public Text tx_Time;
    private GameObject background;

    private void Awake()
    {
        // The background is the first child, so the hierarchy must keep it at index 0.
        background = transform.GetChild(0).gameObject;
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {

    }

    public override void OnDrag(PointerEventData data)
    {
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        piWait.ShowContentProduct(tx_NameProduct,tx_Content, tx_Time);
        background.SetActive(true);
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        background.SetActive(false);
        base.OnPointerUp(eventData);
    }
}
