/*
 * Passes taps to ItemProduction objects. On press, the first ItemProduction under the pointer gets
 * MouseDown and its hit is kept; on release that same object gets MouseUp, unless the camera is
 * moving or a building is being dragged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class SelectProduction : MonoBehaviour
{
    bool checkcamera;
    RaycastHit2D ray_hit;
    private bool isHit;
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (checkcamera) return;
            checkcamera = GenericSingletonClass<CameraController>.Instance.CheckCamera();
            MouseDown();
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (GenericSingletonClass<CameraController>.Instance.GetSpeed())
            {
                isHit = false;
                return;
            }
            if (GenericSingletonClass<MoveBuilding>.Instance.GetIsDrag)
            {
                isHit = false;
                return;
            }
            Raycast();
        }
    }
    private void MouseDown()
    {

        // A true camera check cancels this press and is cleared at once, so only this press is
        // skipped.
        if (checkcamera)
        {
            checkcamera = false;
            return;
        }
        RaycastHit2D[] hit = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.Length == 0)
        {
            return;
        }
        for (int i = 0; i < hit.Length; i++)
        {
            ItemProduction itemProduction = hit[i].collider.GetComponent<ItemProduction>();
            if (itemProduction != null)
            {
                ray_hit = hit[i];
                isHit = true;
                itemProduction.MouseDown();
                return;
            }
        }
    }
    /// <summary>
    /// Release goes to the object stored at press, not to whatever is under the pointer now.
    /// </summary>
    private void Raycast()
    {
        if (isHit)
        {
            ray_hit.collider.GetComponent<ItemProduction>().MouseUp();
        }
        isHit = false;
    }
}
