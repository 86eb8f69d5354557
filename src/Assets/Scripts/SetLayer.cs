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
        int a =-(int) transform.position.y;
        
        foreach (var r in transform.GetComponentsInChildren<SpriteRenderer>(true))
        {
            r.sortingOrder = a+ Layer + 1;
        }
    }
}
