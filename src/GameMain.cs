/*
 * Reads the Setting resource when the script starts and builds the game from it. A SpinnerPanel
 * becomes the canvas's first child, and each Setting entry adds an item with a RawImage, a Button
 * wired to its SpinnerCtrl, and a texture. SelectedOneItem stops the previous selection, if there
 * is one, and hands the new item to the panel. RotateStarted clears the lap text and RotateStoped
 * fills it from the selected spinner.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class GameMain : MonoBehaviour {
	public SpinnerCtrl mSelected;
	SpinnerPanel mPanel;
	Text mLapText;

	// Use this for initialization
	void Start () {
		TextAsset json = (TextAsset)Resources.Load ("Setting", typeof(TextAsset));
		Setting setting = JsonConvert.DeserializeObject<Setting> (json.text);
		mLapText = this.gameObject.AddComponent<Text> ();

		GameObject panel = new GameObject ("SpinnerPanel");
		panel.transform.SetParent (this.transform);
		mPanel = panel.AddComponent<SpinnerPanel> ();

		// The panel is parented before the loop, so entry i becomes child i + 1. The example and
		// the tests both rely on that offset.
		for (int i = 0; i < setting.spArray.Length; i++) {
			GameObject item = new GameObject (setting.spArray [i].name);
			item.transform.SetParent (this.transform);
			RawImage image = item.AddComponent<RawImage> ();
			Button button = item.AddComponent<Button> ();
			SpinnerCtrl sc = item.AddComponent<SpinnerCtrl> ();
			button.onClick.AddListener (sc.ButtonOnClick);
			sc.SetIndex (i);
			sc.SetGameMain (this);
			//SpinnerCtrl.Start fetches these only at the next frame
			sc.mImage = image;
			sc.mButton = button;
			sc.SetImage ((Texture)Resources.Load (setting.spArray [i].path, typeof(Texture)));
		}
	}

	public void SelectedOneItem (SpinnerCtrl sc) {
		if (mSelected != null) {
			mSelected.StopRotate ();
		}
		mSelected = sc;
		sc.SetInScroll (false);
		mPanel.SetSpinner (sc);
	}

	void RotateStarted () {
		mLapText.text = "";
	}

	void RotateStoped () {
		mLapText.text = mSelected.GetLapCount ().ToString ();
	}
}
