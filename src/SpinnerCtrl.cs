/*
 * Drives one spinner image that can either sit in a selectable scrolling list or act as the active
 * spinning wheel. While in the list, a button click forwards this spinner to GameMain via
 * SelectedOneItem; calling SetInScroll(false) turns it into the wheel by attaching a UIRotate and
 * a looping audio source and disabling the button. After that, StopRotate, FollowMe and
 * UpdateAngleSpeed pass straight to UIRotate, and StartDrag converts a drag gesture into a
 * rotation impulse. SetGameMain must run before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class SpinnerCtrl : MonoBehaviour {


	public RawImage mImage;
	public Button mButton;
	int mIndex=0;
	GameMain mGm;
	bool mIsInScroll = true;

	private TouchState mState = TouchState.eStateNull;

	private Vector2 mStartPos = Vector2.zero;
	private float mStartTime;

	Camera mUICamera;

	UIRotate mRotateCtrl;

	float interval = 0.8f;
	bool hadInvoke = false;

	bool isPointerDown = false;
	float recordTime = 0f;

	enum TouchState {
		eStateNull=0,
		eStateDraging,
		eStateEnd
	}

	// Use this for initialization
	void Start () {
		mImage = this.gameObject.GetComponent<RawImage> ();
		mButton = this.gameObject.GetComponent<Button> ();
	}

	public void StopRotate() {
		if (mRotateCtrl != null) {
			mRotateCtrl.StopRotate ();
		}
	}

	public void FollowMe(float angle) {
		if (mRotateCtrl != null) {
			mRotateCtrl.FollowMe (angle);
		}
	}

	public void UpdateAngleSpeed(float angle){
		if (mRotateCtrl != null) {
			mRotateCtrl.UpdateAngleSpeed (angle);
		}
	}
		
	public void SetGameMain(GameMain gm)
	{
		mGm = gm;
	}

	public int GetIndex()
	{
		return mIndex;
	}

	/// <summary>
	/// Leaving the scroll adds the UIRotate and AudioSource only on the first call, because
	/// mRotateCtrl is checked for null. Disabling the button stops clicks from selecting the item
	/// again.
	/// </summary>
	public void SetInScroll(bool inScroll)
	{
		mIsInScroll = inScroll;
		if (mIsInScroll == false) {
			if (mRotateCtrl == null) {
				mRotateCtrl = this.gameObject.AddComponent<UIRotate> ();
				AudioSource audio = this.gameObject.AddComponent<AudioSource> ();
				audio.clip = (AudioClip)Resources.Load ("Audio/Swing", typeof(AudioClip));
				audio.playOnAwake = false;
				audio.loop = true;
                Debug.Log("SetInScroll");
			}

			if(mButton != null)
			{
				mButton.enabled = false;
			}
		}
	}

	public void SetIndex(int index)
	{
		mIndex = index;
	}

	public void SetImage(Texture texture)
	{
		if (mImage != null) {
			mImage.texture = texture;
		}
	}

	/// <summary>
	/// Returns 0 while still in the scroll list or before a rotator exists; otherwise it floors the
	/// absolute lap count.
	/// </summary>
	public int GetLapCount(){
		if (mIsInScroll == false && mRotateCtrl != null) {
			return Mathf.FloorToInt(Mathf.Abs(mRotateCtrl.GetLapCount()));
		}

		return 0;
	}



	public void ButtonOnClick()
	{
		Debug.Log (this.name + "被点了");
		// Clicks only select while in the list, and mGm must already be set through SetGameMain.
		if (mIsInScroll == true) {
			mGm.SelectedOneItem (this);
		}
	}

	public void OnPointerEnter (PointerEventData eventData)
	{
		Debug.Log ("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaOnPointerEnter:" + eventData.position);
	}

	public void OnDrag(PointerEventData eventData){
		Debug.Log ("aaaaaaaaaaaaaaaaaaOnDrag:" + eventData.position + " press POS:" + eventData.pressPosition);
	}

	public void OnBeginDrag(PointerEventData eventData){
		Debug.Log ("aaaaaaaaaaaaaOnBeginDrag:" + eventData.position + " press POS:" + eventData.pressPosition);
	}

	public void OnEndDrag(PointerEventData eventData) {
		Debug.Log (" aaaaaaaaaaaaaaaaaaaOnEndDrag:" + eventData.position + " press POS:" + eventData.pressPosition);
	}

	/// <summary>
	/// The centre is passed as the origin, so both positions are treated as relative to the spinner
	/// centre.
	/// </summary>
	public void StartDrag(Vector2 startPos,Vector2 endPos,float deltaTime){
		CalRotateForce (startPos, endPos, Vector2.zero, deltaTime);
	}

	/// <summary>
	/// The sign of the cross product sets the direction, and a cross product of zero (drag in line
	/// with the centre) is ignored. Example with the centre at the origin: start (100,0) to end
	/// (0,100) gives cc=10000, counterclockwise; dis≈141.4, and over 0.5 s force≈282.8; the lever
	/// is ≈70.7, so rotateForce≈20000, which UIRotate scales to 2000.
	/// </summary>
	private void CalRotateForce(Vector2 startPos,Vector2 endPos,Vector2 centerPos,float deltaTime){
		float cc = CalCC (startPos, endPos, centerPos);
		if (cc == 0) {
			Debug.Log ("CC为零，不算");
			return;
		}
		if (cc > 0) {
			Debug.Log ("逆时针");
		} else if (cc < 0) {
			Debug.Log ("顺时针");
		}

		var dis = Vector2.Distance (startPos, endPos);
		Debug.Log ("dis = " + dis);
		// Drags shorter than 5 units give no impulse.
		if (dis < 5) {
			Debug.Log ("距离太短不算");
			return;
		}

		var force = dis / deltaTime;
		var dragVec = CalculateDragVector (startPos,endPos,centerPos);

		var rotateForce = force * dragVec;
		Debug.Log ("rotateForce:" + rotateForce + " force:" + force + " time:" + deltaTime);

		if (mRotateCtrl != null) {
			mRotateCtrl.StartRotate ((float)rotateForce * Mathf.Sign (cc));
		}
	}

	/// <summary>
	/// Z component of the 2D cross product of the two centre-relative vectors; a positive value
	/// means the turn from start to end is counterclockwise.
	/// </summary>
	private float CalCC(Vector2 startPos,Vector2 endPos,Vector2 centerPos)
	{
		var startVec = startPos - centerPos;
		var endVec = endPos - centerPos;

		var cc = startVec.x * endVec.y - startVec.y * endVec.x;
		return cc;
	}

	/// <summary>
	/// Returns the distance from the centre to the drag segment, used as the lever arm. When the
	/// angle at start is right or obtuse, the nearest point is start, so b is returned; when the
	/// angle at end is, c is returned. Otherwise the triangle area from Heron's formula gives the
	/// height 2s/a. If the centre lies on an endpoint the result is 0, and a zero-length drag
	/// returns b.
	/// </summary>
	private double CalculateDragVector(Vector2 startPos,Vector2 endPos,Vector2 centerPos)
	{
		double a = vectorDistance (startPos, endPos);
		double b = vectorDistance (startPos, centerPos);
		double c = vectorDistance (endPos, centerPos);
		if (c <= 0.000001 || b <= 0.000001) {
			return 0;
		}
		if (a <= 0.000001) {
			return b;
		}

		if (c * c >= a * a + b * b) {
			return b;
		}

		if (b * b >= a * a + c * c) {
			return c;
		}

		double p = (a + b + c) / 2;
		double s = Math.Sqrt (p * (p - a) * (p - b) * (p - c));
		double vec = 2 * s / a;

		Debug.Log ("CalculateDragVector:" + vec);
		return vec;
	}

	private double vectorDistance(Vector2 a,Vector2 b){
		return Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}
}
