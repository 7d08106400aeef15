/*
 * Turns pointer input over the panel into a spin speed for the active spinner. Each pointer event
 * re-checks whether the point lies within a radius of the screen centre, then OnPoint measures the
 * signed angle swept since the last accepted point and sends angle/time to
 * SpinnerCtrl.UpdateAngleSpeed. Update zeroes the speed when tracking stalls. SetSpinner must be
 * called before input arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SpinnerPanel : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerDownHandler, IPointerUpHandler {
	private const float LONG_PRESS_TIME = 0.5f;

	private GameMain mGm;
		
	enum TouchState {
		eUp,
		eDown,
		eMoving,
		ePress
	}

	private TouchState mTouchState = TouchState.eUp;

	Vector2 mDelta = Vector2.zero;
	Vector2 mLastPos = Vector2.zero;
	Vector2 mFirstPos = Vector2.zero;
	float mLastPosTime = 0;
	float mFirstPosTime = 0;

	SpinnerCtrl mSpinnerCtrl;
	GameObject mCurrGo;
	bool mOnSpinner = false;

	Camera mUICamera;
	private float MOVING_DISTANCE = 10;
	private float SPINNER_R = 200;
	bool mInRange = false;

	Vector2 mCenterPos = Vector2.zero;

	bool mStart = false;
	float mScreenScale = 1;

	void Awake()
	{
		// Thresholds scale with screen width over the canvas reference width; for example 1080/720
		// gives 1.5, a radius of 3000 and a move threshold of 15. A CanvasScaler is required on
		// the root.
		CanvasScaler cs = transform.root.GetComponent<CanvasScaler> ();
		mScreenScale = Screen.width / cs.referenceResolution.x;
		SPINNER_R = mScreenScale * 2000;
		MOVING_DISTANCE = mScreenScale * 10;
	}
		
	// Use this for initialization
	void Start () {
		mGm = this.transform.parent.GetComponent<GameMain> ();
		// The centre is in screen pixels, computed with integer division.
		mCenterPos = new Vector2 (Screen.width / 2, Screen.height / 2);
	}

	public void SetSpinner(SpinnerCtrl sc)
	{
		mSpinnerCtrl = sc;
	}

	private void CheckInRange(Vector2 pos)
	{
		mInRange = Vector2.Distance (pos, mCenterPos) <= SPINNER_R;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (mUICamera == null) {
			mUICamera = eventData.enterEventCamera;
		}
		CheckInRange (eventData.position);
		OnPoint (eventData.position);
	}

	public void OnBeginDrag(PointerEventData eventData){
		CheckInRange (eventData.position);
		OnPoint (eventData.position);
	}

	//拖拽开始，不用去管什么实际点击哪个地方了
	public void OnDrag(PointerEventData eventData) {
		CheckInRange (eventData.position);
		OnPoint (eventData.position);
	}

	//拖拽结束了，不一定非得要用到State
	public void OnPointerUp(PointerEventData eventData) {
		CheckInRange (eventData.position);
		OnPoint (eventData.position);
		// The last sample still sets a speed; clearing mStart afterwards stops Update from zeroing
		// it, so the wheel coasts.
		mStart = false;
	}
		

	private float CalAngle(Vector2 startPos,Vector2 endPos){
		float cc = CalCC (startPos, endPos, mCenterPos);
		// Vector2.Angle is unsigned (0 to 180), so the cross-product sign supplies the direction.
		float angle = Vector2.Angle (startPos - mCenterPos, endPos - mCenterPos) * Mathf.Sign (cc);
		return angle;
	}

	void Update(){
		if (mStart) {
			// If tracking stalls for more than 0.5 s without an accepted point, the spin speed is
			// set to zero and tracking ends.
			if (Time.time - mLastPosTime > LONG_PRESS_TIME) {
				mSpinnerCtrl.UpdateAngleSpeed (0);
				mStart = false;
			}
		}
	}

	private void OnPoint(Vector2 position) {
		float deltaTime = Time.time - mLastPosTime;
		// The clamp avoids dividing by zero when two events arrive in the same frame.
		if (deltaTime < 0.00001) {
			deltaTime = 0.00001f;
		}
		if (mStart) {
			// Short moves are skipped without updating mLastPos, so small steps add up until they
			// exceed the threshold.
			if (Vector2.Distance (mLastPos, position) < MOVING_DISTANCE) {
				return;
			}
			float angle = CalAngle (mLastPos, position);
			// Degrees per second: for example, 30 degrees over 0.1 s gives 300.
			mSpinnerCtrl.UpdateAngleSpeed (angle / deltaTime);
		}

		if (mInRange) {
			mLastPos = position;
			mLastPosTime = Time.time;
			mStart = true;
		} else {
			mStart = false;
		}
	}
	private float CalCC(Vector2 startPos,Vector2 endPos,Vector2 centerPos)
	{
		var startVec = startPos - centerPos;
		var endVec = endPos - centerPos;

		var cc = startVec.x * endVec.y - startVec.y * endVec.x;
		return cc;
	}

	private void DrawLine(Vector2 startPos,Vector2 endPos){

		// Requires mUICamera, which is set on the first pointer down.
		var sp = mUICamera.ScreenToWorldPoint (startPos);
		var ep = mUICamera.ScreenToWorldPoint (endPos);
		Debug.DrawLine (this.transform.position + sp, this.transform.position + ep, Color.red,5);
	}

	private void SendEventToGm()
	{
		if (mGm == null) {
			Debug.LogError ("GameMain is null!");
			return;
		}


    }
}
