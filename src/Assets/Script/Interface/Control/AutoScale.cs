/*
 * Rescales an object each time it is enabled, keeping it in proportion to the current camera zoom.
 */
using UnityEngine;

public class AutoScale : MonoBehaviour
{
    Vector2 localscale;
    void Awake() {
        localscale = transform.localScale;
    }
    void OnEnable()
    {
        // Scales from the size saved in Awake, not the current size. A camera at twice MinZoom
        // doubles it.
        float X = localscale.x * Camera.main.orthographicSize / CameraController.Instance.MinZoom;
        float Y = localscale.y * Camera.main.orthographicSize / CameraController.Instance.MinZoom;
        transform.localScale = new Vector2(X, Y);
    }
}
