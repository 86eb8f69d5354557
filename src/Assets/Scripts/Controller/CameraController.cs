/*
 * Drives a 2D map camera from touch and mouse input: a one-finger drag pans with inertia, a
 * two-finger pinch zooms between MinZoom and MaxZoom, a quick double tap flies to the tapped
 * point, and dragging an item or UI element near a screen edge scrolls the view. Update gates
 * panning and zooming on shared flags (IsItemDrag, IsUiMove, isPointer, isMove) that other scripts
 * set through SetItemDrag, SetUIMove and Move. HandlePan clears the pointer, zoom and rotate flags
 * shortly after release. Each frame the ProCamera2D numeric boundaries are pulled inward by how
 * far the camera is zoomed out past MinZoom. Callers use CheckCamera and GetSpeed to ignore taps
 * while the camera is busy.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraController : GenericSingletonClass<CameraController> {
	public float orthoZoomSpeed = 0.1f;
	public float MaxZoom = 15.0f;
	public float MinZoom = 2;
	public float SpeedAuto = 2;
	private MoveManager movemanager;
	private ShopController shopmanager;
	private float catchTime = 0.25f;
	public ProCamera2DNumericBoundaries Boundaries;
	public bool IsItemDrag;
	public bool IsUiMove;
	public bool isPointer;
	public bool isPointerDown;
	private float timeMoveDefault = 1;
	public Camera MainCamera;
	public DOTweenPath path;
	public bool IsZoom;
	public Camera _camera;
	private Vector3 screenPoint;
	private Vector3 offset;
	public bool isMove;
	private bool isRotate;
	private bool isInertia;
	private bool IsDoubleClick;
	private float lastClickTime;
	private Vector2 pos;
	private Vector2 direction;
	private float speed;
	private float B_Top;
	private float B_Bottom;
	private float B_Right;
	private float B_Left;
	private Tweener _tweener;
	public override void Awake() {
		Application.targetFrameRate = 30;
		base.Awake();
		// UpdatePos runs for the object's lifetime and resamples the pointer every 0.08 s as the
		// reference point for pan speed.
		StartCoroutine(UpdatePos());
		// Keeps the inspector boundaries so SetBound can rebuild them from these originals every
		// frame instead of compounding its own changes.
		B_Top = Boundaries.TopBoundary;
		B_Bottom = Boundaries.BottomBoundary;
		B_Left = Boundaries.LeftBoundary;
		B_Right = Boundaries.RightBoundary;
	}
	void Start() {
		this.StartCoroutine(DelayOrthoSize());
	}
	/// <summary>
	/// Eighteen seconds after start, eases the main camera's orthographic size to 7 over 5 seconds.
	/// </summary>
	IEnumerator DelayOrthoSize() {
		yield return new WaitForSeconds(18);
		Camera.main.DOOrthoSize(7, 5).SetEase(Ease.OutQuart);
	}
	/// <summary>
	/// True while the pan or fling speed is at least 1, so a tap during a fling is not treated as a
	/// selection.
	/// </summary>
	public bool GetSpeed() {
		return Mathf.Abs(speed) >= 1;
	}
	void Update() {
		// A single-touch release within catchTime (0.25 s) of the previous one counts as a double
		// tap; lastClickTime is zeroed so a third quick tap starts a new pair instead of chaining.
		if (Input.GetMouseButtonUp(0)) {
			if (Input.touchCount == 1) {
				if (Time.time - lastClickTime < catchTime) {
					lastClickTime = 0f;
					StartCoroutine(MoveDefault());
				}
				else
					lastClickTime = Time.time;
			}
			IsItemDrag = false;
			IsUiMove = false;
			// The flags are cleared after 0.1 s rather than at once, so CheckCamera keeps
			// reporting busy for a moment after release.
			Invoke("HandlePan", 0.1f);
		}
		if (Input.GetMouseButton(0)) {
			SetRotateAuto();
			CheckIsPointer();
		}
		// Zoom and pan only run when nothing is dragged, the pointer is not over UI, and no
		// scripted Move is playing.
		if (!IsDragAndPoint()) {
			if (isMove)
				return;
			ZoonCamera();
			PanCamera();
		}
		SetBound();
	}
	private void SetBound() {
		// Each edge moves inward by the zoom-out amount; with B_Top 20, MinZoom 2 and size 7,
		// TopBoundary becomes 20 - 5 = 15, and Bottom and Left rise by the same 5.
		Boundaries.TopBoundary = B_Top - (MainCamera.orthographicSize - MinZoom);
		Boundaries.BottomBoundary = B_Bottom + (MainCamera.orthographicSize - MinZoom);
		Boundaries.LeftBoundary = B_Left + (MainCamera.orthographicSize - MinZoom);
		Boundaries.RightBoundary = B_Right - (MainCamera.orthographicSize - MinZoom);
	}
	private void SetRotateAuto() {
		// Edge scroll acts only inside the band from 1% to 15% of the viewport from an edge and
		// grows toward the edge: x = 0.05 gives dt = 1 + 0.10 × 20 = 3, so three times SpeedAuto.
		// A horizontal and a vertical scroll can combine, but only one vertical direction applies
		// per frame.
		if (IsItemDrag || IsUiMove) {
			Vector2 pos = Camera.main.ScreenToViewportPoint (Input.mousePosition);
			if (pos.x < 0.15f && pos.x > 0.01f) {
				var dt = 1+(0.15f-pos.x)*20f;
				this.transform.Translate(Vector2.left * dt * SpeedAuto * Time.deltaTime);
			}
			if (pos.x > 0.85f && pos.x < 0.99f) {
				var dt = 1+(pos.x - 0.85f)*20f;
				this.transform.Translate(Vector2.right * dt * SpeedAuto * Time.deltaTime);
			}
			if (pos.y < 0.15f && pos.y > 0.01f) {
				var dt = 1+(0.15f-pos.y)*20f;
				this.transform.Translate(Vector2.down * dt * SpeedAuto * Time.deltaTime);
			}
			else if (pos.y > 0.85f && pos.y < 0.99f) {
				var dt = 1+(pos.y-0.85f)*20f;
				this.transform.Translate(Vector2.up * dt * SpeedAuto * Time.deltaTime);
			}
		}
	}
	void HandlePan() {
		IsZoom = false;
		isRotate = false;
		isPointerDown = false;
		isPointer = false;
	}
	public bool IsDragAndPoint() {
		bool isTmp = false;
		if (IsItemDrag || isPointer || IsUiMove) {
			isTmp =  true;
		}
		return isTmp;
	}
	/// <summary>
	/// Busy means any drag, UI pointer, pinch, rotation, scripted move or latched pointer-down;
	/// MoveDefault and field taps bail out on it.
	/// </summary>
	public bool CheckCamera() {
		return IsDragAndPoint() || IsZoom || isRotate || isMove || isPointerDown;

	}
	public void CheckIsPointer() {
		// Raycasts the pointer against every EventSystem raycaster; any hit means the pointer is
		// over UI. isPointerDown latches until HandlePan, while isPointer is rechecked every frame
		// the button is held.
		PointerEventData ped = new PointerEventData(EventSystem.current);
		ped.pointerId = -1;
		ped.position = Input.mousePosition;
		List<RaycastResult> rrList = new List<RaycastResult>();
		EventSystem.current.RaycastAll(ped, rrList);
		if (rrList.Count > 0) {
			isPointer = true;
			isPointerDown = true;
		}
		else
			isPointer = false;
	}
	public void SetItemDrag() {
		IsItemDrag = true;
	}
	public void SetUIMove() {
		IsUiMove = true;
	}
	/// <summary>
	/// Kills running transform tweens, flies to the tapped world point at z = -100 and eases the
	/// size to 6 over timeMoveDefault; IsDoubleClick blocks MoveTarget until that time has passed.
	/// </summary>
	IEnumerator MoveDefault() {
		if (CheckCamera())
			yield break;
		this.transform.DOKill();
		IsDoubleClick = true;
		Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		this.transform.DOMove (new Vector3(pos.x,pos.y,-100f), timeMoveDefault);
		Camera.main.DOOrthoSize (6, timeMoveDefault).SetEase(Ease.OutQuart);
		yield return new WaitForSeconds (timeMoveDefault);
		IsDoubleClick = false;
	}
	/// <summary>
	/// Keeps a tapped object inside a margin box around the camera. Only distanceX.x and the two
	/// distanceY components are read; they are half-extents at MinZoom, scaled by size / MinZoom,
	/// and by the aspect ratio for x. A target past a side moves the camera by the overshoot plus a
	/// zoom-dependent margin.
	/// </summary>
	public void MoveTarget(Vector2 postarget, Vector2 distanceX, Vector2 distanceY) {
		if (IsDoubleClick)
			return;
		
		var z = MainCamera.orthographicSize;
		var distanceYtop = distanceY.x*z/MinZoom;
		var distanceYbot = distanceY.y*z/MinZoom;
		var distance = distanceX.x*((float)Screen.width/(float)Screen.height)*z/MinZoom;

		// Margins grow linearly with zoom-out: MinZoom 2, MaxZoom 15 and size 7 give temRigt =
		// 7/13 × 6 ≈ 3.23, temTop ≈ 1.85 and temBot ≈ 0.92.
		var temBot = (2.0f)/(MaxZoom-MinZoom)*((MainCamera.orthographicSize-MinZoom)+1);
		var temTop = (4.0f)/(MaxZoom-MinZoom)*((MainCamera.orthographicSize-MinZoom)+1);
		var temRigt = (7.0f)/(MaxZoom-MinZoom)*((MainCamera.orthographicSize-MinZoom)+1);
		bool move = false;
		Vector2 pos = transform.position;
		Vector3 postion = transform.position;
		if (postarget.x > pos.x + distance) {
			var dx = (postarget.x - pos.x - distance) + temRigt;
			postion = new Vector3 (postion.x + dx, postion.y, postion.z);
			move = true;
		}
		if (postarget.x < pos.x - distance) {
			var dx = pos.x - distance - postarget.x +temRigt;
			move = true;
			postion = new Vector3 (postion.x - dx, postion.y, postion.z);
		}
		if (postarget.y > pos.y + distanceYtop) {
			// On the top side the margin is subtracted from the overshoot rather than added.
			var dx = (postarget.y - pos.y - distanceYtop) - temTop;
			postion = new Vector3 (postion.x, postion.y + dx, postion.z);
			move = true;
		}
		if (postarget.y < pos.y - distanceYbot) {
			var dx = pos.y - distanceYbot - postarget.y + temBot;
			postion = new Vector3 (postion.x, postion.y - dx, postion.z);
			move = true;
		}
		if (!move)
			return;
		Camera.main.transform.DOMove (postion, 1).SetEase(Ease.Linear); 
	}
	public void AutoZoom () {
		StartCoroutine (BeginZoom ());
	}
	/// <summary>
	/// The size check comes before the decrement, so the last step lands just below 5; 5.00 becomes
	/// 4.95, and a size already under 5 still takes one step.
	/// </summary>
	IEnumerator BeginZoom() {
		bool isRun = true;
		while (isRun) {
			if (MainCamera.orthographicSize <= 5)
				isRun = false;
			MainCamera.orthographicSize -= 0.05f;
			yield return new WaitForSeconds (0.02f);
		}
	}
	private void ZoonCamera() {
		if (isMove)
			return;
		// Compares finger spacing now with the spacing one frame earlier; fingers spreading 100 px
		// further apart shrink the size by 100 × 0.1 = 10 before clamping.
		if (Input.touchCount == 2) {
			IsZoom = true;
			GenericSingletonClass<ShopController>.Instance.ResetCanvas();
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			float preTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			float deltaMagnitudeDiff = preTouchDeltaMag - touchDeltaMag;
			MainCamera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
			_camera.fieldOfView = MainCamera.orthographicSize;
			MainCamera.orthographicSize = Mathf.Clamp(MainCamera.orthographicSize, MinZoom, MaxZoom);
		}
		if (Input.GetMouseButtonUp(0)) {
			screenPoint = _camera.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		}
	}
	private void PanCamera() {
		if (isMove)
			return;
		if (Input.touchCount == 1) {
			// After a pinch the grab offset is rebased every frame, so lifting one finger does not
			// snap the camera to the remaining finger.
			if (IsZoom) {
				screenPoint = _camera.WorldToScreenPoint(gameObject.transform.position);
				offset = gameObject.transform.position - _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
			}
			var touch = Input.GetTouch (0);
			switch (touch.phase) {
			// A new touch stops inertia, a pending HandlePan invoke and running tweens, and
			// records the world-space offset between the camera and the finger.
			case TouchPhase.Began:
				CancelInvoke();
				_tweener.Kill();
				transform.DOKill();
				isInertia = false;
				speed = 0;
				pos = Input.mousePosition;
				direction = Vector2.zero;
				screenPoint = _camera.WorldToScreenPoint (gameObject.transform.position);
				offset = gameObject.transform.position - _camera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
				break;
			case TouchPhase.Moved:
				speed = 0;
				CancelInvoke();
				_tweener.Kill();
				isInertia = true;
				GenericSingletonClass<ShopController>.Instance.ResetCanvas();
				var currentRay = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
				var curPosition = _camera.ScreenToWorldPoint (currentRay) + offset;
				transform.position = curPosition;
				// Speed is the pointer's distance from the position sampled by UpdatePos, halved
				// and scaled by size / MaxZoom. The cap grows with zoom: size 10 gives 60 + 4 × 5
				// = 80. direction points opposite the finger motion.
				speed = Vector2.Distance (Input.mousePosition, pos) * 0.5f * MainCamera.orthographicSize / MaxZoom;
				speed = Mathf.Clamp (speed, 0f, 60 + (MainCamera.orthographicSize - 6)*5);
				direction = (pos - (Vector2)Input.mousePosition);
				break;
			case TouchPhase.Ended:
				if (isInertia && !IsZoom) {
					OnDereatespeed ();
				}
				break;
			}
		}
	}
	/// <summary>
	/// Fling: speed is tweened linearly to 0 over speed × 0.01 seconds (speed 80 lasts 0.8 s), and
	/// each update translates the camera along the last drag direction.
	/// </summary>
	private void OnDereatespeed() {
		_tweener.Kill();
		var t = speed*0.01f;
		_tweener = DOTween.To(delegate (float x) {
			speed = x;
		}, speed, 0, t).SetEase(Ease.Linear);
		_tweener.OnUpdate (delegate {
			this.transform.Translate (direction.normalized * Mathf.Abs(speed) * Time.deltaTime);
		});
		_tweener.OnComplete (() => {
			direction = Vector2.zero;
			isInertia = false;
			_tweener.Kill();
		});
	}
	IEnumerator UpdatePos() {
		for (;; ) {
			yield return new WaitForSeconds(0.08f);
			if (isInertia)
				pos = Input.mousePosition;
		}
	}
	/// <summary>
	/// isMove blocks manual pan and zoom. The camera first moves to the first waypoint in 0.5 s
	/// while zooming in to about 5, then follows the whole path linearly over time seconds, and
	/// OnComplete clears isMove.
	/// </summary>
	public void Move(int time) {
		isMove = true;
		StartCoroutine (BeginMove (time));
	}
	IEnumerator BeginMove(int time) {
		this.transform.DOMove (path.wps.ToArray()[0], 0.5f);
		AutoZoom ();
		yield return new WaitForSeconds (0.5f);
		this.transform.DOPath (path.wps.ToArray (), time, PathType.Linear, PathMode.TopDown2D).SetEase(Ease.Linear).OnComplete(OnComplete);
	}
	private void OnComplete () {
		isMove = false;
	}
	public void SetRotate () {
		isRotate = true;
	}
}
