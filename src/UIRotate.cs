/*
 * Spins its transform about the z axis at a speed in degrees per second, which decays each frame,
 * and maps that speed to audio pitch. UpdateAngleSpeed replaces the speed and StartRotate adds an
 * impulse to it. Both are clamped to ±3600 and notify parents with RotateStarted, while StopRotate
 * sends RotateStoped.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour {
	private const float MAX_SPEED = 3600;
	private const float FORCE_RATIO = 0.1f;
	private const float RESISTANCE = 360;
	private const float LOW_SPEED = 180;
	private const float STOP_SPEED = 5;

	private float mCurrSpeed = 0;
	private float mRotateLapCount = 0;
	private float mBestLapCount = 0;

	Transform mTrans;
	float mDir;

	AudioSource mAudio;

    void Start()
    {
        mTrans = this.transform;
		mCurrSpeed = 0;
		mAudio = this.GetComponent<AudioSource> ();
        Debug.Log("uirotate start");
        if(mAudio != null)
        {
            Debug.Log("uirotate audio loop = " + mAudio.loop);
        }
    }

    void Update()
    {
		// Speed falls by 360 degrees per second each second, so 720 reaches the stop threshold in
		// about 2 s; the swept degrees add to the lap count.
		if (mTrans != null && mCurrSpeed != 0) {
			var angle = mCurrSpeed * Time.deltaTime;
			mTrans.Rotate (new Vector3 (0,0,angle));

			SetPitchBySpeed (Mathf.Abs (mCurrSpeed));
			if (Mathf.Abs (mCurrSpeed) <= STOP_SPEED) {
				StopRotate ();
			} else {
				mCurrSpeed = mCurrSpeed - Time.deltaTime * RESISTANCE * Mathf.Sign (mCurrSpeed);
			}
			mRotateLapCount += Mathf.Abs (angle);
		}
    }

	/// <summary>
	/// Only turns the wheel directly while it is not spinning.
	/// </summary>
	public void FollowMe(float angle){
		if (mCurrSpeed == 0) {
			this.transform.Rotate (new Vector3 (0, 0, angle));
		}
	}

	public void UpdateAngleSpeed(float angle){
		// The lap count resets only when starting from rest.
		if (mCurrSpeed == 0) {
			mRotateLapCount = 0;
		}
		if (Mathf.Abs (angle) > MAX_SPEED) {
			mCurrSpeed = Mathf.Sign (angle) * MAX_SPEED;
		} else {
			mCurrSpeed = angle;
		}
		Debug.Log ("UpdateAngleSpeed angle:" + angle + " speed:" + mCurrSpeed);
		SetPitchBySpeed (Mathf.Abs (mCurrSpeed));

		this.gameObject.SendMessageUpwards ("RotateStarted");
	}

	public void StartRotate(float force)
	{
		force *= FORCE_RATIO;
		if (mCurrSpeed == 0) {
			mRotateLapCount = 0;
		}
		// When the sum would exceed the limit, the clamp takes the sign of force rather than of
		// the sum.
		if (Mathf.Abs (mCurrSpeed + force) > MAX_SPEED) {
			mCurrSpeed = Mathf.Sign (force) * MAX_SPEED;
		} else {
			mCurrSpeed = mCurrSpeed + force;
		}
		Debug.Log ("StartRotate force:" + force + " speed:" + mCurrSpeed);
		SetPitchBySpeed (Mathf.Abs (mCurrSpeed));

		this.gameObject.SendMessageUpwards ("RotateStarted");
	}

	private void SetPitchBySpeed(float speed)
	{
		if (mAudio == null) {
			return;
		}
		float pitch = 1;
		if (speed <= STOP_SPEED) {
			if (mAudio.isPlaying) {
				mAudio.Stop ();
			}
			return;
		}
		// Below 180 the pitch rises linearly from 0 to 1; above it, the pitch goes from 1 up to 3
		// at 3600. For example, 1890 gives 1+2×1710/3420=2.
		if (speed < LOW_SPEED) {
			pitch = speed / LOW_SPEED;
		} else {
			pitch = 1 + 2 * (speed - LOW_SPEED) / (MAX_SPEED - LOW_SPEED);
		}
		mAudio.pitch = pitch;
		if (mAudio.isPlaying == false) {
			mAudio.Play ();
		}
	}

	public void StopRotate()
	{
		mCurrSpeed = 0;
		SetPitchBySpeed (Mathf.Abs (mCurrSpeed));
		this.gameObject.SendMessageUpwards ("RotateStoped");
	}

	public float GetLapCount()
	{
		// Divides the accumulated degrees by 360, so 720 degrees gives 2.
		return mRotateLapCount / RESISTANCE;
	}
}
