/*
 * Turns single-touch input into a press-and-hold gesture that moves buildings. A press finds the
 * Drag behind the touched object. Holding past 0.2 seconds shows a countdown panel, and holding
 * past 1.1 seconds enters move mode. In move mode the drag follows the finger until bt_ok commits
 * it or bt_cancel returns it. dragOld keeps the object being edited across separate touches. A
 * two-finger touch commits it.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoveBuilding : GenericSingletonClass<MoveBuilding> {
    public GameObject panelMoveBuilding;
    public GameObject panelMove;
    public Image slider;
    Drag drag;
    //Save first item to monitor
    Drag dragOld;
    bool isdrag;
    /// <summary>
    /// Set when the press landed on an ItemTree. EndMove then skips the canvas reset for that
    /// touch.
    /// </summary>
    bool inogre;
    float time;
    Vector2 offer;
    Vector2 tmp;
    public bool GetIsDrag {
        get { return isdrag; }
    }
    void Update() {
        // Only runs with exactly one touch present. Mouse button calls stand in for that touch.
        if (Input.touchCount == 1) {
            if (Input.GetMouseButtonDown(0)) {
                if (CameraController.Instance.isPointer || CameraController.Instance.IsUiMove)
                    return;
                BeginMove();
            }
            if (Input.GetMouseButton(0)) {
                if (CameraController.Instance.isPointer || CameraController.Instance.IsUiMove)
                    return;
                if (CameraController.Instance.GetSpeed())
                    {
                        // Restarting the hold timer while the camera moves stops a pan from
                        // counting as a long press.
                        time = Time.time;
                        return;
                    }
                OnMove();
            }
            if (Input.GetMouseButtonUp(0)) {
                if (CameraController.Instance.GetSpeed())
                    return;
                EndMove();
            }
        }
        //2 finger zoom in screen then end drag
        else if (Input.touchCount >= 2 && dragOld != null) {
            bt_ok();
        }
    }
    void BeginMove() {
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        time = Time.time;
        drag = null;
        if (hit.collider != null) {
            // Animals are not moved from here. Trees only mark the touch as ignored.
            if (hit.collider.GetComponent<Animal>() != null) {
                return;
            } else if (hit.collider.GetComponent<ItemTree>() != null) {
                inogre = true;
                return;
            }
            if (hit.collider.GetComponent<BodyStorage>() != null) {
                drag = hit.collider.GetComponent<BodyStorage>().Storage.GetComponent<Drag>();
                drag.BeginDrag();
            }
            if (hit.collider.GetComponent<ItemProduction>() != null) {
                drag = hit.collider.GetComponent<ItemProduction>().production.GetComponent<Drag>();
                drag.BeginDrag();
            }
            if (hit.collider.GetComponent<ItemTreeAndBush>() != null) {
                drag = hit.collider.GetComponent<ItemTreeAndBush>().treeandbush.GetComponent<Drag>();
                drag.BeginDrag();
            }

            if (hit.collider.GetComponent<Shel>() != null) {
                drag = hit.collider.GetComponent<Shel>().shelter.GetComponent<Drag>();
                drag.BeginDrag();
            }
            // These checks run in order and later matches replace earlier ones. A Drag on the hit
            // collider itself wins.
            if (hit.collider.GetComponent<Drag>() != null) {
                drag = hit.collider.GetComponent<Drag>();
                drag.BeginDrag();
            }


            // In move mode, pressing a different object commits the old one where it stands and
            // clears the overlap count on the new one.
            if (isdrag) {
                //set canvas on top first item
                ShopController.Instance.ResetCanvas();
                //check dragold is null or not
                if (drag != dragOld && drag!=null) {
                    drag.count=0;
                    dragOld.OnDragEnd();
                }
            }

            //SetOfferValue
            if (drag != null) {
                dragOld = drag;
                tmp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Offset from the object to a point one unit above the finger. The hold panel is
                // shown at that point.
                offer = new Vector2(tmp.x, tmp.y + 1) - (Vector2)drag.transform.position;
            }
        }
    }
    void OnMove() {
        if (!isdrag) {
            //long press on item
            if (drag != null && Time.time - time > 1.1f) {
                isdrag = true;

                ShopController.Instance.ResetCanvas();
                panelMoveBuilding.SetActive(true);
            }
            //holding on item
            if (drag != null && Time.time - time <=1f)
            {
                    tmp = (Vector2)drag.transform.position + offer;
                    if (Time.time - time > 0.2f)
                    {
                        if (!panelMove.activeSelf)
                        {
                            ShopController.Instance.ResetCanvas(tmp);
                        }
                        panelMove.SetActive(true);
                        // The fill drains as the hold goes on: 0.3 seconds shows 0.7, and 0.5
                        // seconds shows 0.5.
                        slider.fillAmount = 1 - (Time.time - time);
                    }
            }
        }
        //drag on item
        else if (drag != null) {
            panelMove.SetActive(false);
            drag.OnDrag();

        }
    }
    void EndMove() {
        // Releasing over empty map resets the canvas, unless the touch started on a tree or a
        // pointer is still down.
        if (drag == null && !inogre && !CameraController.Instance.isPointerDown) {
            ShopController.Instance.ResetCanvas();
        }
        inogre = false;
        // In move mode, drag is kept so the next press can keep moving the same building.
        if (isdrag)
            return;

        drag = null;
        time = Time.time;
        panelMove.SetActive(false);
    }
    public void bt_rotate() {
        IRotate rotate = dragOld.gameObject.GetComponent<IRotate>();
        if (rotate != null) {
            rotate.Rotate();
        }
    }
    public void bt_ok() {
        // OnDragEnd still sends the building back if it overlaps something, so OK cannot leave it
        // in a blocked spot. dragOld must be set before OK or cancel is pressed.
        dragOld.OnDragEnd();
        isdrag = false;
        drag = null;
        dragOld = null;
        panelMoveBuilding.SetActive(false);
    }
    public void bt_cancel() {
        dragOld.ComeBackPosition();
        isdrag = false;
        drag = null;
        dragOld = null;
        panelMoveBuilding.SetActive(false);
    }
}
