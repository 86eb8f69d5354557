/*
 * Exposes a tree to IBuildable; only HarvestField has an effect, passing the call to
 * TreeAndBush.HarvestTree, while Build and Seed do nothing.
 */
using UnityEngine;

public class HarvestTree : MonoBehaviour, IBuildable
{
    public TreeAndBush treeandbush;
    public void Build()
    {
    }
    #region
    public void HarvestField()
    {
        Debug.Log("harvest tree");
        treeandbush.HarvestTree();
    }

    public void Seed(string ID)
    {
    }
    #endregion
}
