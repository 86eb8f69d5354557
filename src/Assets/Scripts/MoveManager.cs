/*
 * Turns single-touch input into moving placed objects. A touch on a draggable object, either
 * directly or through ItemProduction, ItemTreeAndBush or Shel, selects its Drag. Holding shows the
 * move panel after 0.2 seconds and starts dragging after 0.7 seconds. Release ends the drag. If a
 * drag happened on an object with IRotate, it also asks the camera to set rotation and shows the
 * rotation panel, whose button rotates the last selected object. Touches on animals, trees or UI
 * do not select anything.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;

public class MoveManager : GenericSingletonClass<MoveManager>
{
    /// <summary>
    /// Time.time when the current touch began; hold durations are measured from it.
    /// </summary>
    private float time;
    public Drag drag;
    /// <summary>
    /// Last selected Drag, kept after release so the rotate button still has a target.
    /// </summary>
    public Drag dragRotate;
    private bool isColor;
    /// <summary>
    /// Set once the hold passes 0.7 seconds; EnMOve offers rotation only when it is true.
    /// </summary>
    private bool isDrag;
    /// <summary>
    /// Marks a touch that started on an ItemTree or over UI, so the release does not reset the shop
    /// canvas.
    /// </summary>
    private bool isUi;
    public GameObject panelMove, Rotation, Move;
    public Button bt_rotate;
    public Image slider;
    /// <summary>
    /// Offset from the object to the touch point shifted by (-0.5, +1) in world units, used to
    /// place the move panel.
    /// </summary>
    private Vector2 offer;
    private bool isMove;
    public bool GetIsMove
    {
        get
        {
            return isMove;
        }
    }

    public void Start()
    {
        bt_rotate.onClick.AddListener(Rotate);
    }

    private void Update()
    {
        // Mouse button states are read only while exactly one touch is down. With no touch or
        // several, any held object returns to its position and the selection is dropped.
        if (Input.touchCount == 1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                BeginTouch();
            }
            if (Input.GetMouseButton(0))
            {
                // While the pointer is over UI or the camera reports UI movement, dragging is
                // skipped for that frame.
                if (GenericSingletonClass<CameraController>.Instance.isPointer || GenericSingletonClass<CameraController>.Instance.IsUiMove)
                {
                    isUi = true;
                    return;
                }

                MoveTouch();
            }
            if (Input.GetMouseButtonUp(0))
            {
                EndTouch();
            }
        }
        else
        {
            isDrag = false;
            if (drag != null)
            {
                drag.ComeBackPosition();
            }
            drag = null;
            time = 0;
        }
    }

    private void BeginTouch()
    {
        time = Time.time;
        drag = null;
        isDrag = false;
        // A zero-direction 2D raycast picks the collider under the touch point.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.collider != null)
        {
            if (hit.collider.GetComponent<Animal>() != null)
            {
                return;
            }
            if (hit.collider.GetComponent<ItemTree>() != null)
            {
                isUi = true;
                return;
            }

            if (hit.collider.GetComponent<ItemProduction>() != null)
            {
                // While both the rotation and move panels are open, no new object can be picked.
                if (Rotation.activeSelf && panelMove.activeSelf)
                {
                }
                else
                {
                    drag = hit.collider.GetComponent<ItemProduction>().production.GetComponent<Drag>();
                    dragRotate = drag;
                    drag.BeginDrag();
                    isColor = false;
                    slider.fillAmount = 1;
                }
            }
            if (hit.collider.GetComponent<ItemTreeAndBush>() != null)
            {
                if (Rotation.activeSelf && panelMove.activeSelf)
                {
                }
                else
                {
                    drag = hit.collider.GetComponent<ItemTreeAndBush>().treeandbush.GetComponent<Drag>();
                    dragRotate = drag;
                    drag.BeginDrag();
                    isColor = false;
                    slider.fillAmount = 1;
                }
            }
            if (hit.collider.GetComponent<Shel>() != null)
            {
                if (Rotation.activeSelf && panelMove.activeSelf)
                {
                }
                else
                {
                    drag = hit.collider.GetComponent<Shel>().shelter.GetComponent<Drag>();
                    dragRotate = drag;
                    drag.BeginDrag();
                    isColor = false;
                    slider.fillAmount = 1;
                }
            }
            // The checks run in sequence, so a collider that carries its own Drag overrides a
            // match found above.
            if (hit.collider.GetComponent<Drag>() != null)
            {
                if (Rotation.activeSelf && panelMove.activeSelf)
                {
                }
                else
                {
                    drag = hit.collider.GetComponent<Drag>();
                    dragRotate = drag;
                    drag.BeginDrag();
                    isColor = false;
                    slider.fillAmount = 1;
                }
            }
            if (drag != null)
            {
                Vector2 touchPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                offer = new Vector2(touchPoint.x - 0.5f, touchPoint.y + 1) - (Vector2)drag.transform.position;
            }
        }
    }

    private void MoveTouch()
    {


        if (Input.touchCount > 1) return;

        // This runs every frame of the hold. The slider fill is 0.5 minus the held time, so 0.2 s
        // gives 0.3 and 0.35 s gives 0.15. Once it goes negative, EnMOve closes the Move part.
        if (Time.time - time >= 0.2f && drag != null)
        {
			GenericSingletonClass<ShopController>.Instance.ResetCanvas();
            StartConfirmMove(Time.time - time);
        }
        // After 0.7 seconds the object turns green once and then follows the touch every frame.
        if (Time.time - time > 0.7f && drag != null)
        {
            isDrag = true;
            if (!isColor)
            {
				GenericSingletonClass<ShopController>.Instance.ResetCanvas();
                drag.ChangedColor(Color.green);
                isColor = true;
            }
            drag.OnDrag();
        }
    }

    private void EndTouch()
    {
        // A tap that hits nothing draggable and is not on UI resets the shop canvas.
        if (drag == null && !isUi)
        {
			GenericSingletonClass<ShopController>.Instance.ResetCanvas();
        }
        isUi = false;
        if (drag != null)
        {
            drag.OnDragEnd();
        }
        EnMOve();
    }

    public void StartConfirmMove(float elapsed)
    {
        // The panel is placed at the object's position plus the stored touch offset.
        Vector2 location = (Vector2)drag.transform.position + offer;
        GenericSingletonClass<ShopController>.Instance.ResetCanvas(location);
        panelMove.SetActive(true);
        Move.SetActive(true);
        Rotation.SetActive(false);
        slider.fillAmount = 0.5f - elapsed;
        if (0.5f - elapsed < 0)
        {
            EnMOve();
        }

    }

    public void EnMOve()
    {

        if (isDrag)
        {
            // Rotation is offered only for objects that implement IRotate.
            IRotate rotate = dragRotate.gameObject.GetComponent<IRotate>();
            if (rotate != null)
            {
                GenericSingletonClass<CameraController>.Instance.SetRotate();
                Rotation.SetActive(true);
            }
        }
        Move.SetActive(false);
    }

    private void Rotate()
    {
        IRotate rotate = dragRotate.gameObject.GetComponent<IRotate>();
        if (rotate != null)
        {
            rotate.Rotate();
        }
    }
}
