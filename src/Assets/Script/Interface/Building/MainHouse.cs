/*
 * Snaps the main house onto the building grid when it starts and opens its panel when it is
 * tapped. A tap is ignored while the camera is busy, still moving, or a building is being dragged.
 * A tap also plays a short punch-scale tween.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class MainHouse : MonoBehaviour {
    public GameObject panel;
    public Text title;
    bool isTouch;
    void Start() {
        title.text = DataManager.Instance.GetContent(39);
        // Uses the same snapping as Drag.SetPositionStart. For example, (3.2, 5.6) rounds to (3,
        // 6); X 3 becomes 4, and since 4 is a multiple of 4, Y must be even and stays 6.
        int positionX = (int)Mathf.Round(transform.position.x);
        int positionY = (int)Mathf.Round(transform.position.y);
        positionX = Mathf.Abs(positionX) % 2 == 1 ? positionX + 1 : positionX;
        if (positionX % 4 == 0)
            positionY = Mathf.Abs(positionY) % 2 == 1 ? positionY + 1 : positionY;
        else
            positionY = positionY % 2 == 0 ? positionY + 1 : positionY;
        transform.position = new Vector3(positionX, positionY, transform.position.z);
    }

    void OnMouseUp() {
        if (CameraController.Instance.CheckCamera() || CameraController.Instance.GetSpeed() || MoveBuilding.Instance.GetIsDrag)
            return;
        panel.SetActive(true);
        Achievements.Instance.AutoScroll();
        // isTouch blocks a second punch tween for 0.5 seconds, so quick taps don't stack scale
        // changes.
        if (!isTouch)
            StartCoroutine(Touch());
    }
    IEnumerator Touch() {
        isTouch = true;
        transform.DOPunchScale(new Vector3(0.05f, 0.05f, 0), 0.5f, 2, 1f);
        yield return new WaitForSeconds(0.5f);
        isTouch = false;
    }
}
