/*
 * On release, passes a tap to the first Animal under the pointer, or else to a Shel. Nothing is
 * sent while the camera is moving, while a building is being dragged, or when the camera check was
 * true while the button was held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class SelectShelter : MonoBehaviour
{
    bool checkcamera;
    void Update()
    {
        // While the button is held the camera check is read each frame until it turns true, and
        // then it stays true until the release uses it up.
        if (Input.GetMouseButton(0))
        {
            if (checkcamera) return;
            checkcamera = GenericSingletonClass<CameraController>.Instance.CheckCamera();
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (GenericSingletonClass<CameraController>.Instance.GetSpeed()) return;
            if (GenericSingletonClass<MoveBuilding>.Instance.GetIsDrag) return;

            Raycast();
        }
    }
    private void Raycast()
    {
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
        Shel shel=null;

        // Animals take priority and end the search; if there is no Animal, the last Shel in hit
        // order gets the click.
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].collider.GetComponent<Animal>() != null)
            {
                hit[i].collider.GetComponent<Animal>()
                    .MouseUp();
                return;
            }
            if (hit[i].collider.GetComponent<Shel>() != null)
            {
                shel = hit[i].collider.GetComponent<Shel>();
            }
        }
        if (shel != null)
        {
            shel.OnClick();
        }
    }
}
