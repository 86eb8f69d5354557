/*
 * While a pointer is held on this object, the ScrollRect content is shifted every 0.02 seconds by
 * offef until it reaches a limit, and releasing the pointer stops the shifting. Each press
 * recomputes that limit as 88.3 units for every row under the content's first child whose own
 * first child is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangedValueCrollView : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UnityEngine.UI.ScrollRect scroll;
    float max;
    public float offef;
    private void Awake()
    {
        max = scroll.content.offsetMax.x;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        max = 0;
        for (int i = 0; i < scroll.content.GetChild(0).transform.childCount; i++)
        {
            if (scroll.content.GetChild(0).GetChild(i).GetChild(0).gameObject.activeSelf)
            {
                max += 1;
            }
        }
        // For example, three active rows give max = 264.9, so a positive offef scrolls until
        // offsetMin.x reaches -264.9.
        max = max * 88.3f;
        // The method is looked up by its string name, so renaming ChangValue breaks both this call
        // and CancelInvoke.
        InvokeRepeating("ChangValue", 0.02f, 0.02f);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        CancelInvoke("ChangValue");
    }
    private void ChangValue()
    {
        if (offef > 0)
        {
            if (scroll.content.offsetMin.x <= -max)
            {
                return;
            }
            scroll.content.offsetMin = new Vector2(scroll.content.offsetMin.x - offef, scroll.content.offsetMin.y);
        }
        if (offef < 0)
        {
            if (scroll.content.offsetMin.x >= 0)
            {
                return;
            }
            scroll.content.offsetMin = new Vector2(scroll.content.offsetMin.x - offef, scroll.content.offsetMin.y);
        }
    }
}
