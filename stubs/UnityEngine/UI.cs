// Stand-in for the Unity engine's UI (namespace UnityEngine.UI): fields the scripts set and read; nothing is drawn.
using System;

namespace UnityEngine.UI {
	public class RawImage : Behaviour {
		public Texture texture;
	}

	public class Text : Behaviour {
		public string text;
	}

	public class CanvasScaler : Behaviour {
		public Vector2 referenceResolution;
	}

	/// <summary>
	/// Unity's Button ignores clicks while disabled; here only onClick exists and Invoke ignores
	/// enabled.
	/// </summary>
	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			Action mCalls;

			public void AddListener (Action call) {
				mCalls += call;
			}

			public void Invoke () {
				if (mCalls != null) {
					mCalls ();
				}
			}
		}
	}
}
