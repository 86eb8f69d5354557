/*
 * A drag icon that seeds whatever it passes over. While it moves, every IBuildable collider under
 * the pointer gets Seed(ID). The icon is destroyed as soon as the drag ends.
 */
using UnityEngine;

public class ItemDrag : Drag {
    public string ID;
    public override void OnDragEnd() {
        // Skips the base placement check, so the icon never snaps back or stays on the map.
        Destroy(this.gameObject);
    }
    void Awake() {
        // Awake runs when the object is created, so ID must already be set on the prefab to pick
        // the right sprite.
        GetComponent<SpriteRenderer>().sprite = Configuration.Instance.GetIconProduct(ID);
    }
    public override void BeginDrag() {
        base.BeginDrag();
    }
    public override void OnDrag() {
        base.OnDrag();
        Seed();
    }
    void Seed() {
        // RaycastAll hits every collider at the pointer, so each stacked buildable there receives
        // the seed.
        RaycastHit2D[] hit = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.Length > 0) {
            for(int i = 0; i < hit.Length; i++) { 
            if (hit[i].collider != null)
                if (hit[i].collider.GetComponent<IBuildable>() != null) {
                    hit[i].collider.GetComponent<IBuildable>().Seed(ID);
                }
            }
        }
    }
}
