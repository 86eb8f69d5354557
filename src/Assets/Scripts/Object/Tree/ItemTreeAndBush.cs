/*
 * Receives mouse releases and supply drops for a TreeAndBush on a separate collider and passes
 * them on. The camera checks here repeat the ones in TreeAndBush.OnMouseUp.
 */
using UnityEngine;

public class ItemTreeAndBush : MonoBehaviour
{
    public TreeAndBush treeandbush;
    private void OnMouseUp()
    {
        if (GenericSingletonClass<CameraController>.Instance.CheckCamera())
            return;
        if (GenericSingletonClass<CameraController>.Instance.GetSpeed())
            return;
        treeandbush.OnMouseUp();
    }

    public bool CheckID(string ID)
    {
        // A tree or bush that is already being cut rejects every supply.
        if (treeandbush.isDestroy)
            return false;
        return treeandbush.IDBreak == ID ? true : false;
    }

    public void Break()
    {
        treeandbush.Break();
    }
}
