/*
 * Forwards clicks and break requests from a decoration's collider to its TreeDeco, and answers
 * whether a dropped supply matches it. The drag overrides are empty and skip the base calls, so
 * the object cannot be dragged.
 */
using UnityEngine;

public class ItemTree : Drag
{
    public TreeDeco treeDeco;
    private void OnMouseUp()
    {
        treeDeco.MouseDown();
    }

    public void Breaker()
    {
        treeDeco.BreakeEnemy();
        GenericSingletonClass<PoolManager>.Instance.EffectSeed(treeDeco.IDBreak, transform.position, 1);
    }

    public bool CheckID(string ID)
    {
        // A tree already being destroyed rejects every supply.
        if (treeDeco.isDestroy)
            return false;
        return treeDeco.IDBreak == ID ? true : false;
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
}
