// The engine's part for the game: an 800x600 canvas with GameMain, frames at 60 a second, and input typed one line at a time.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

class Program {
	const int FPS = 60;

	static void Main () {
		Screen.width = 800;
		Screen.height = 600;
		GameObject canvas = new GameObject ("Canvas");
		canvas.AddComponent<CanvasScaler> ().referenceResolution = new Vector2 (800, 600);
		GameMain gm = canvas.AddComponent<GameMain> ();
		// This frame runs GameMain.Start, which builds the panel and items. The items' own scripts
		// start only in the next frame.
		Engine.Frame (1f / FPS);
		Show (gm);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				// Empty entries are dropped, so extra spaces do no harm. A blank line has no
				// words, so the exception from words [0] is printed by the catch.
				Input (gm.transform, line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
				Show (gm);
			} catch (Exception e) {
				Console.WriteLine ("Error: \"" + line + "\": " + e.Message);
			}
		}
	}

	// Child 0 of the canvas is the SpinnerPanel; the spinner items follow it.
	static void Input (Transform canvas, string[] words) {
		int frames = 1;
		if (words [0] == "click") {
			// Numbers count from 0 after the panel, so click 2 reaches child 3. A disabled button
			// takes no click.
			Button button = canvas.GetChild (int.Parse (words [1]) + 1).GetComponent<Button> ();
			if (button.enabled) {
				button.onClick.Invoke ();
			}
		} else if (words [0] == "wait") {
			// Seconds become frames: wait 0.5 runs 30 frames, and wait 0 runs none.
			frames = (int)Math.Round (float.Parse (words [1]) * FPS);
		} else if (words [0] == "down" || words [0] == "drag" || words [0] == "up") {
			SpinnerPanel panel = canvas.GetChild (0).GetComponent<SpinnerPanel> ();
			PointerEventData e = new PointerEventData ();
			e.position = new Vector2 (float.Parse (words [1]), float.Parse (words [2]));
			if (words [0] == "down") {
				panel.OnPointerDown (e);
			} else if (words [0] == "drag") {
				panel.OnDrag (e);
			} else {
				panel.OnPointerUp (e);
			}
		} else {
			throw new FormatException ("no such command");
		}
		// Any other command advances exactly one frame.
		for (int i = 0; i < frames; i++) {
			Engine.Frame (1f / FPS);
		}
	}

	static void Show (GameMain gm) {
		string screen = "";
		// The loop starts at 1 to skip the panel and prints i - 1, so the numbers shown match
		// those that click takes.
		for (int i = 1; i < gm.transform.childCount; i++) {
			GameObject item = gm.transform.GetChild (i).gameObject;
			screen += (i - 1) + " " + item.name + " [" + item.GetComponent<RawImage> ().texture.name + "]";
			if (gm.mSelected != null && gm.mSelected.gameObject == item) {
				AudioSource audio = item.GetComponent<AudioSource> ();
				screen += " selected, angle " + item.transform.eulerAngles.z.ToString ("0") + (audio.isPlaying ? ", sound at pitch " + audio.pitch.ToString ("0.00") : ", silent");
			}
			screen += " | ";
		}
		// A Text that was never set is null and prints as nothing.
		Console.WriteLine (screen + "laps: " + gm.GetComponent<Text> ().text);
	}
}
