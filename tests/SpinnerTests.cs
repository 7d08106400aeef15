using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

// The game as the start program joins it: a Canvas with CanvasScaler and GameMain, 800x600, frames at 60 a second.
// One class, so that its tests, which share the stand-in's static state, never run in parallel.
public class SpinnerTests {
	GameMain mGm;

	public SpinnerTests () {
		// Clears scripts and clock left by an earlier test. Without this, their Update would also
		// run in this test's frames.
		Engine.Reset ();
		Screen.width = 800;
		Screen.height = 600;
		GameObject canvas = new GameObject ("Canvas");
		canvas.AddComponent<CanvasScaler> ().referenceResolution = new Vector2 (800, 600);
		mGm = canvas.AddComponent<GameMain> ();
		// Runs GameMain.Start. The items' own Start runs with the next frame.
		Frames (1);
	}

	SpinnerPanel Panel () {
		return mGm.transform.GetChild (0).GetComponent<SpinnerPanel> ();
	}

	SpinnerCtrl Item (int index) {
		return mGm.transform.GetChild (index + 1).GetComponent<SpinnerCtrl> ();
	}

	void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame (1f / 60);
		}
	}

	void Select (int index) {
		// Calls the listeners directly, so it fires even when the button is disabled.
		Item (index).GetComponent<Button> ().onClick.Invoke ();
		Frames (1);
	}

	// A touch 200 px from the screen's centre, at this angle counter-clockwise from its right.
	PointerEventData At (double degrees) {
		PointerEventData e = new PointerEventData ();
		// At (0) is (600, 300) and At (90) is about (400, 500).
		e.position = new Vector2 (400 + 200 * (float)Math.Cos (degrees * Math.PI / 180), 300 + 200 * (float)Math.Sin (degrees * Math.PI / 180));
		return e;
	}

	void Swipe (float degrees, int frames) {
		Panel ().OnPointerDown (At (0));
		Frames (frames);
		Panel ().OnDrag (At (degrees));
		Panel ().OnPointerUp (At (degrees));
	}

	// How far the spinner turns in the next frame, in degrees.
	float Turn (int index) {
		float before = Item (index).transform.eulerAngles.z;
		Frames (1);
		// C# keeps the sign in %, hence + 540. From 350 to 5: (-345 + 540) % 360 - 180 = 15, a
		// turn of 15 the short way round.
		return ((Item (index).transform.eulerAngles.z - before) % 360 + 540) % 360 - 180;
	}

	[Fact]
	public void Start_ListsTheSpinnersOfTheSettings () {
		string[] names = { "Red", "Blue", "Gold" };
		Assert.Equal (names.Length + 1, mGm.transform.childCount);
		Assert.NotNull (Panel ());
		for (int i = 0; i < names.Length; i++) {
			Assert.Equal (names [i], Item (i).name);
			Assert.Equal (i, Item (i).GetIndex ());
			Assert.Equal (names [i].ToLower (), Item (i).GetComponent<RawImage> ().texture.name);
		}
	}

	[Fact]
	public void Select_TakesTheSpinnerOutOfTheListForThePanel () {
		Select (0);
		AudioSource audio = Item (0).GetComponent<AudioSource> ();
		Assert.NotNull (Item (0).GetComponent<UIRotate> ());
		Assert.True (audio.loop);
		Assert.Equal ("Swing", audio.clip.name);
		Assert.False (Item (0).GetComponent<Button> ().enabled);
		Swipe (90, 6);
		Select (0);
		Assert.True (Turn (0) > 0);
		Select (1);
		// Selecting another item leaves the first still, and the next swipe drives item 1.
		Assert.Equal (0, Turn (0));
		Swipe (90, 6);
		Assert.True (Turn (1) > 0);
	}

	/// <summary>
	/// Rows give angle, frames, expected turn per frame and pitch. For example, 90 over 6 frames
	/// gives 15 a frame, and a 2 degree swipe neither turns nor sounds.
	/// </summary>
	[Theory]
	[InlineData (90f, 6, 15f, 1 + 2 * 720 / 3420f)]
	[InlineData (-9f, 6, -1.5f, 0.5f)]
	[InlineData (90f, 1, 60f, 3f)]
	[InlineData (2f, 6, 0f, 1f)]
	public void Swipe_TurnsTheSpinnerAtTheSweptAngleOverTheTime (float degrees, int frames, float turn, float pitch) {
		Select (0);
		Swipe (degrees, frames);
		AudioSource audio = Item (0).GetComponent<AudioSource> ();
		Assert.Equal (turn != 0, audio.isPlaying);
		Assert.Equal (pitch, audio.pitch, 2);
		Assert.Equal (turn, Turn (0), 1);
	}

	[Fact]
	public void Coast_SlowsUntilItStopsAndShowsTheLaps () {
		Select (0);
		Swipe (90, 6);
		float first = Turn (0);
		Assert.True (Turn (0) < first);
		Frames (200);
		Assert.Equal (0, Turn (0));
		Assert.False (Item (0).GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (3, Item (0).GetLapCount ());
		Assert.Equal ("3", mGm.GetComponent<Text> ().text);
		Swipe (90, 6);
		Assert.Equal ("", mGm.GetComponent<Text> ().text);
	}

	[Fact]
	public void Brake_AFingerHeldStillStopsTheSpinner () {
		Select (0);
		Swipe (90, 1);
		// A new touch held still, with no drag, brakes: the spinner is still turning after 20
		// frames and stopped by 40.
		Panel ().OnPointerDown (At (180));
		Frames (20);
		Assert.True (Turn (0) > 0);
		Frames (20);
		Assert.Equal (0, Turn (0));
		Assert.False (Item (0).GetComponent<AudioSource> ().isPlaying);
	}

	/// <summary>
	/// A vertical drag of 100 in one second expects 1000/60 a frame, and its reverse expects the
	/// negative. A horizontal drag expects nothing.
	/// </summary>
	[Theory]
	[InlineData (100f, -50f, 100f, 50f, 1f, 1000 / 60f)]
	[InlineData (100f, 50f, 100f, -50f, 1f, -1000 / 60f)]
	[InlineData (100f, -50f, 100f, 50f, 0.01f, 60f)]
	[InlineData (-100f, 0f, 100f, 0f, 1f, 0f)]
	[InlineData (100f, 0f, 100f, 4f, 1f, 0f)]
	public void Flick_StartsTheSpinnerWithTheForceOfTheDrag (float startX, float startY, float endX, float endY, float time, float turn) {
		Select (0);
		Item (0).StartDrag (new Vector2 (startX, startY), new Vector2 (endX, endY), time);
		Assert.Equal (turn, Turn (0), 1);
	}

	[Fact]
	public void FollowMe_TurnsAStoppedSpinnerOnly () {
		Select (0);
		// From z 0, so 30 lands at 30. Once the spinner is spinning, the same call leaves the
		// angle alone.
		Item (0).FollowMe (30);
		Assert.Equal (30, Item (0).transform.eulerAngles.z, 3);
		Swipe (90, 6);
		float angle = Item (0).transform.eulerAngles.z;
		Item (0).FollowMe (30);
		Assert.Equal (angle, Item (0).transform.eulerAngles.z);
	}
}
