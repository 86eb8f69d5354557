/*
 * Dragging tool for buildings: each OnDrag call raycasts at the pointer and calls HarvestField on
 * every IBuildable under it, and the tool destroys itself when the drag ends.
 */
using UnityEngine;

public class Harvest : Drag
{
    public override void OnDragEnd()
    {
        Destroy(gameObject);
    }

    public override void BeginDrag()
    {
        base.BeginDrag();
    }

    public override void OnDrag()
    {
        base.OnDrag();
        HarvestField();
    }


    void HarvestField()
    {
        var hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        foreach (var hit in hits)
        {
            if (hit.collider != null)
            {
                if (hit.collider.GetComponent<IBuildable>() != null)
                {
                    hit.collider.GetComponent<IBuildable>().HarvestField();
                }
            }
        }
    }
}
