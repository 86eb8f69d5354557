/*
 * Forwards mouse-up on this body collider to the linked Storage's OnMouseUp.
 */
using UnityEngine;

public class BodyStorage : MonoBehaviour
{
    public Storage Storage;
    void OnMouseUp()
    {
        Storage.OnMouseUp();
    }

}
