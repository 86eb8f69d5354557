/*
 * Passes a click on this object to its linked Shelter's MouseUp.
 */
using UnityEngine;
using UnityEngine.UI;
public class Shel : MonoBehaviour
{
    public Shelter shelter;
    public void OnClick()
    {
        shelter.MouseUp();
    }
}
