/*
 * Opens the order screen when the board is clicked, unless the camera is moving, a building is
 * being dragged or the level is below 4.
 */
using UnityEngine;
using DG.Tweening;
public class OrderBoard : MonoBehaviour
{
    void OnMouseUp()
    {
        if (CameraController.Instance.CheckCamera() || CameraController.Instance.GetSpeed() || MoveBuilding.Instance.GetIsDrag)
        {
            return;
        }
        if (GameManager.Instance.Level < 4)
        {
            return;
        }
        // An interstitial ad is requested before the order screen opens.
        AdsManager.Instance.Interstitia();
        OrderManager.Instance.ShowUIOrder();
    }
}
