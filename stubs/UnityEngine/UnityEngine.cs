// Stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts, GameMain and the example call.
// It runs the scripts' messages frame by frame; it draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object {
	}

	public class Texture : Object {
	}

	public class Component {
		public GameObject gameObject;

		public string name { get { return gameObject.name; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour> ();
		internal bool mStarted;

		// Calls a message such as Start or Update if the script has it; as in Unity, an exception in it is logged and the game goes on.
		internal void Call (string method) {
			MethodInfo mi = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (mi == null) {
				return;
			}
			try {
				mi.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Debug.LogError (method + ": " + e.InnerException.Message);
			}
		}
	}

	public class GameObject {
		public string name;
		public Transform transform;
		List<Component> mComponents = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			mComponents.Add (c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				MonoBehaviour.sBehaviours.Add (mb);
				mb.Call ("Awake");
			}
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in mComponents) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public void SendMessageUpwards (string method) {
			for (Transform t = transform; t != null; t = t.parent) {
				foreach (Component c in t.gameObject.mComponents) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) {
						mb.Call (method);
					}
				}
			}
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 position;
		public Vector3 eulerAngles;
		List<Transform> mChildren = new List<Transform> ();

		public Transform root { get { return parent == null ? this : parent.root; } }

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild (int index) {
			return mChildren [index];
		}

		/// <summary>
		/// A null parent throws here, and the old parent keeps the child in its list. Unity's
		/// SetParent (null) makes the object a root and detaches it.
		/// </summary>
		public void SetParent (Transform p) {
			parent = p;
			p.mChildren.Add (this);
		}

		/// <summary>
		/// Only the z angle turns here, kept from 0 to 360. Unity's Rotate turns around all three
		/// axes.
		/// </summary>
		public void Rotate (Vector3 euler) {
			eulerAngles.z = ((eulerAngles.z + euler.z) % 360 + 360) % 360;
		}
	}

	// The host's frame step, which Unity's player loop does.
	public static class Engine {
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] all = MonoBehaviour.sBehaviours.ToArray ();
			foreach (MonoBehaviour mb in all) {
				if (!mb.mStarted) {
					mb.mStarted = true;
					// Start runs here even for a script whose enabled is false. Unity waits until
					// the script is enabled.
					mb.Call ("Start");
				}
			}
			foreach (MonoBehaviour mb in all) {
				if (mb.enabled) {
					mb.Call ("Update");
				}
			}
		}

		public static void Reset () {
			MonoBehaviour.sBehaviours.Clear ();
			Time.time = 0;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Screen {
		/// <summary>
		/// Writable here. In Unity, Screen.width and Screen.height can only be read.
		/// </summary>
		public static int width;
		public static int height;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("Error: " + message);
		}

		/// <summary>
		/// Draws nothing. Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration) {
		}
	}

	public class Camera : Behaviour {
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			// Gives the point back unchanged. Unity projects it through the camera.
			return position;
		}
	}

	public struct Color {
		/// <summary>
		/// This Color has no channels, so red is an empty value. Unity's red is (1, 0, 0, 1).
		/// </summary>
		public static Color red;
	}

	public static class Resources {
		// Loads path, with any extension, from the Resources folder beside the program; null where there is none.
		public static Object Load (string path, Type type) {
			string dir = Path.GetDirectoryName (Path.Combine (AppContext.BaseDirectory, "Resources", path));
			string[] files = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*") : new string[0];
			if (files.Length == 0) {
				return null;
			}
			Object asset = (Object)Activator.CreateInstance (type);
			asset.name = Path.GetFileName (path);
			TextAsset text = asset as TextAsset;
			if (text != null) {
				text.text = File.ReadAllText (files [0]);
			}
			return asset;
		}
	}

	// Records what would play.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float pitch = 1;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs (f);
		}

		public static float Sign (float f) {
			return f >= 0 ? 1 : -1;
		}

		public static int FloorToInt (float f) {
			return (int)Math.Floor (f);
		}
	}

	public struct Vector2 {
		public static readonly Vector2 zero = new Vector2 (0, 0);
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) {
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		// The angle between the two, in degrees, from 0 to 180.
		public static float Angle (Vector2 from, Vector2 to) {
			double lengths = Math.Sqrt ((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (lengths == 0) {
				return 0;
			}
			double cos = (from.x * to.x + from.y * to.y) / lengths;
			return (float)(Math.Acos (Math.Max (-1, Math.Min (1, cos))) * 180 / Math.PI);
		}

		public override string ToString () {
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}
}
