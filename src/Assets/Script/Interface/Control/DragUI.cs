/*
 * Makes a UI element follow the pointer while dragged and snaps it back to its anchor on release.
 * The RectTransform is fetched at drag start and reused, and every drag step notifies
 * CameraController through SetUIMove.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    protected RectTransform rt;

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        rt = GetComponent<RectTransform>();
    }

    public virtual void OnDrag(PointerEventData data)
    {
        SetDraggedPosition(data);
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (rt != null)
        {
            // Resets to the anchor point, so the element returns home after every drag.
            rt.anchoredPosition = Vector2.zero;
        }
    }

    public void SetDraggedPosition(PointerEventData data)
    {
        GenericSingletonClass<CameraController>.Instance.SetUIMove();
        if (rt == null)
        {
            rt = GetComponent<RectTransform>();
        }
        if (rt == null)
        {
            return;
        }
        // Converts the pointer to world space while keeping the element's own z.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(data.position.x, data.position.y, 0));
        rt.position = new Vector3(pos.x, pos.y, rt.position.z);
    }
}
