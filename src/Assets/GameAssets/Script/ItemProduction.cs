/*
 * Keeps this object's 2D collider off while its production is being dragged, or while
 * SetCollider(true) holds it off, and forwards mouse-up to the production.
 */
using UnityEngine;

public class ItemProduction : MonoBehaviour
{
    public Production production;
    Collider2D _collider2D;
    bool IsSetCollider;
    private void Start()
    {
        _collider2D = GetComponent<Collider2D>();
    }
    public void MouseDown()
    {
       
    }
    public void MouseUp()
    {
        production.MouseUp();
    }
    private void Update()
    {
        // Rechecked every frame, so SetCollider(true) overrides the drag state.
        if(IsSetCollider)
        {
            _collider2D.enabled = false;
        }
        else
        {
            _collider2D.enabled = !production.isDrag;
        }
    }
    public void SetCollider(bool isSet)
    {
        IsSetCollider = isSet;
    }
}
