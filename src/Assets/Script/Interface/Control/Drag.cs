/*
 * Base behaviour for placing and moving objects on the map. BeginDrag saves the restore point and
 * grab offset, OnDrag follows the pointer with grid snapping, and OnDragEnd either accepts the
 * spot or goes back. Trigger callbacks count overlapping colliders not tagged "Cay" in count.
 * Update tints the object red while count is nonzero and green otherwise. Sorting order comes from
 * the world Y position, so lower objects draw in front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Drag : MonoBehaviour {

    public int Layer;

    public Vector2 DistanceX;
    public Vector2 DistanceY;

    [HideInInspector] public bool isMove;
    [HideInInspector] public bool isMoveStart;
    /// <summary>
    /// Stays false while an overlap is seen, which makes ConfirmTimeStart refuse the drop.
    /// </summary>
    [HideInInspector] private bool isMoveComplete = true;
    private Vector3 pos_Start;
    private float time;
    private Vector3 screenPoint;
    private Vector3 offset;
    public Color colorHit = Color.red;
    public Color colorDrag = new Color(174f / 255f, 255f / 255f, 178f / 255f);
    bool IsRound = true;
    [HideInInspector] public int count = 0;

    /// <summary>
    /// Puts a new object under the pointer and marks it as following the pointer from Start onward.
    /// If that first drop is refused, the object is destroyed.
    /// </summary>
    public void ConfirmMoveStart(bool _isRound) {
        this.IsRound = _isRound;
        isMoveStart = true;
        Vector3 mousePosition =  Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        transform.position = new Vector3(mousePosition.x, mousePosition.y, 0);
    }
    public virtual void Start() {
        time = Time.time;
        BeginDrag();
        if (isMoveStart) {
            ChangedColor(colorDrag);
        }
        ChangedLayer();
    }
    public virtual void Update() {
        // A newly placed object moves itself and ends on release. Objects moved another way get
        // OnDrag and OnDragEnd from outside.
        if (isMoveStart) {
            OnDrag();
            if (Input.GetMouseButtonUp(0)) {
                OnDragEnd();
            }
        }
        if (!isMove)
            return;
        if (count == 0) {
            isMoveComplete = true;
            ChangedColor(colorDrag);
        } else {
            isMoveComplete = false;
            ChangedColor(colorHit);
        }
    }
    public virtual void BeginDrag() {
        // The restore point is saved only when the object is resting with no overlap, so going
        // back always targets the last valid spot.
        if (count == 0 && !isMove) {
            pos_Start = this.transform.position;
        }
        screenPoint = Camera.main.WorldToScreenPoint(this.transform.position);
        // Keeps the distance between the pointer and the pivot, so the object doesn't jump to the
        // pointer when the drag starts.
        offset = this.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }
    public virtual void OnDrag() {
        CameraController.Instance.SetItemDrag();
        isMove = true;
        // A sorting order of 100 draws the moving object above the rest of the map.
        ChangedLayer(100);
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        if (IsRound)
            SetPositionStart(curPosition);
        else
            transform.position = curPosition;
    }
    public virtual void OnDragEnd() {
        // The drop is refused while overlapping, or within 0.1 seconds of Start. A refused new
        // object is destroyed, and a moved one tweens back to pos_Start.
        if (!ConfirmTimeStart()) {
            if (isMoveStart)
                Destroy(this.gameObject);
            if (isMove) {
                iTween.MoveTo(gameObject, pos_Start, 0.5f);
                ShopController.Instance.ResetCanvas();
            }
        }

        isMove = false;
        isMoveStart = false;
        isMoveComplete = true;
        // The layer is reset after 0.6 seconds, which gives the 0.5-second return tween time to
        // finish first.
        Invoke("ChangedLayer", 0.6f);
        ChangedColor(Color.white);
        count = 0;
    }
    public void ComeBackPosition() {
        transform.position = pos_Start;
        iTween.MoveTo(gameObject, pos_Start, 0.5f);
        // OnDragEnd may also start a tween to the same pos_Start. The object is already there, so
        // the result is the same.
        OnDragEnd();
    }
    public bool ConfirmTimeStart() {
        // Needs both no overlap and at least 0.1 seconds since Start.
        return isMoveComplete && Time.time - time >= 0.1f;
    }
    public virtual void OnTriggerEnter2D(Collider2D collision) {
        if (!isMove)
            return;
        if (collision != null && collision.gameObject.tag != "Cay")
            {
                count++;
            }
            
    }
    public void OnTriggerStay2D(Collider2D collision) {
        if (!isMove)
            return;
        if (collision != null && collision.gameObject.tag != "Cay") {
            // Holds count at 1 while any overlap lasts, even if enter and exit events went
            // missing.
            count = 1;
        }
    }
    public virtual void OnTriggerExit2D(Collider2D collision) {
        if (!isMove)
            return;
        if (collision != null && collision.gameObject.tag != "Cay" && count > 0) {
            count--;
        }
    }
    public void SetPositionStart(Vector3 pos) {
        // Rounds to whole units, then moves odd X up to the next even value. When X is a multiple
        // of 4, Y must be even; otherwise Y must be odd. For example, (1.4, 2.2) becomes X 2 and Y
        // 3.
        int positionX = (int)Mathf.Round(pos.x);
        int positionY = (int)Mathf.Round(pos.y);
        positionX = Mathf.Abs(positionX) % 2 == 1 ? positionX + 1 : positionX;
        if (positionX % 4 == 0)
            positionY = Mathf.Abs(positionY) % 2 == 1 ? positionY + 1 : positionY;
        else
            positionY = positionY % 2 == 0 ? positionY + 1 : positionY;
        transform.position = new Vector3(positionX, positionY, pos.z);
    }
    public void ChangedColor(Color color) {
        var rendererSprite = GetComponentsInChildren<SpriteRenderer>(true);
        foreach (var _item in rendererSprite) {
            _item.color = color;
        }
        var rendererMesh = GetComponentsInChildren<MeshRenderer>(true);
        foreach (var _item in rendererMesh) {
            _item.material.color = color;
        }
    }
    public void ChangedLayer() {
        // The int cast cuts toward zero, so y = 3.4 gives -3. With Layer 2, each child's own
        // renderer gets -1, and its deeper renderers get 0.
        int currentLayer = -(int)transform.position.y;
        for (int i = 0; i < transform.childCount; i++) {
            // GetComponentsInChildren also includes the child itself. The direct GetComponent
            // calls below then set the child back to the base order.
            var rendererSprite = transform.GetChild(i).GetComponentsInChildren<SpriteRenderer>(true);
            foreach (var _item in rendererSprite) {
                try {
                    _item.sortingOrder = currentLayer + Layer + 1;
                }
                catch { }
            }
            var rendererMesh = transform.GetChild(i).GetComponentsInChildren<MeshRenderer>(true);
            foreach (var _item in rendererMesh) {
                try {
                    _item.sortingOrder = currentLayer + Layer + 1;
                }
                catch { }
            }
            // GetComponent returns null when the child has no renderer of this type, and the catch
            // absorbs the error that follows.
            try
            {
            transform.GetChild(i).GetComponent<MeshRenderer>().sortingOrder = currentLayer + Layer;
            }
            catch { }
            try
            {
            transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = currentLayer + Layer;
            }
            catch { }
        }
    }
    /// <summary>
    /// Same ordering as ChangedLayer(), but from a fixed base instead of Y. OnDrag uses it to lift
    /// the object.
    /// </summary>
    public void ChangedLayer(int layer) {
        for (int i = 0; i < transform.childCount; i++) {
            var rendererSprite = transform.GetChild(i).GetComponentsInChildren<SpriteRenderer>(true);
            foreach (var _item in rendererSprite) {
                try {
                    _item.sortingOrder = layer + Layer + 1;
                }
                catch { }
            }
            var rendererMesh = transform.GetChild(i).GetComponentsInChildren<MeshRenderer>(true);
            foreach (var _item in rendererMesh) {
                try {
                    _item.sortingOrder = layer + Layer + 1;
                }
                catch { }
            }
            try
            {
            transform.GetChild(i).GetComponent<MeshRenderer>().sortingOrder = layer + Layer;
            }
            catch { }
            try
            {
            transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = layer + Layer;
            }
            catch { }
        }
    }
    public IEnumerator Touch() {
        var renderer = GetComponentsInChildren<SpriteRenderer>(true);
        foreach (var _item in renderer) {
            // Tints all sprites and materials for 0.2 seconds, then sets them straight to white
            // instead of fading back.
            _item.DOColor(new Color(0.7f, 0.6f, 0.6f), 0.2f);

        }
        var rendererMesh = GetComponentsInChildren<MeshRenderer>(true);
        foreach (var _item in rendererMesh) {
            _item.material.DOColor(new Color(0.7f, 0.6f, 0.6f), 0.2f);
        }
        yield return new WaitForSeconds(0.2f);
        foreach (var _item in GetComponentsInChildren<SpriteRenderer>(true)) {
            _item.color = new Color(1f, 1f, 1f);
        }
        foreach (var _item in GetComponentsInChildren<MeshRenderer>(true)) {
            _item.material.color = new Color(1f, 1f, 1f);
        }

    }
    bool isTouch;
    public IEnumerator TouchScale() {
        // The tint replays on every call, but the punch-scale only starts when none is running.
        StartCoroutine(Touch());
        if (isTouch)
            yield break;
        isTouch = true;
        transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0), 0.5f, 2, 1f);
        yield return new WaitForSeconds(0.5f);
        isTouch = false;
    }
    public void RotateStart(int direction) {
        // Multiplies the X scale: -1 mirrors the object, and 1 leaves it unchanged.
        transform.localScale = new Vector2(transform.localScale.x * direction, transform.localScale.y);
    }
}
