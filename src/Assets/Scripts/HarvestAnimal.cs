/*
 * Dragging tool that harvests animals: Init stores an ID, sets its sprite from Configuration and
 * passes the round flag to ConfirmMoveStart. Each OnDrag call raycasts at the pointer and calls
 * Harvest(ID) on every Animal hit, and ending the drag destroys the tool.
 */
using UnityEngine;

public class HarvestAnimal : Drag
{
    public string ID;
    public void Init(string _id, bool _IsRound)
    {
        ID = _id;
        GetComponent<SpriteRenderer>().sprite = GenericSingletonClass<Configuration>.Instance.GetIconHarvestAnimal(ID);
        ConfirmMoveStart(_IsRound);
    }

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
                if (hit.collider.GetComponent<Animal>() != null)
                {
                    hit.collider.GetComponent<Animal>().Harvest(ID);
                }
            }
        }
    }
}
