/*
 * Sorts sprites by height: lower objects get a higher order and draw in front.
 */
using UnityEngine;

public class SetLayer : MonoBehaviour
{
    public int Layer;

    void Start()
    {
        ChangedLayer();
    }

   public void ChangedLayer()
    {
        // The cast truncates toward zero, so y = 3.7 gives −3 and, with Layer 2, every child
        // sprite gets order 0.
        int order =-(int) transform.position.y;
        
        foreach (var r in transform.GetComponentsInChildren<SpriteRenderer>(true))
        {
            r.sortingOrder = order+ Layer + 1;
        }
    }
}
