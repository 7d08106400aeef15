// Stand-in for the Unity engine's event system (namespace UnityEngine.EventSystems): the host hands these to the handlers.
namespace UnityEngine.EventSystems {
	/// <summary>
	/// Unity's constructor takes an EventSystem; this one takes none.
	/// </summary>
	public class PointerEventData {
		public Vector2 position;
		public Vector2 pressPosition;
		public Camera enterEventCamera;
	}

	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp (PointerEventData eventData);
	}

	public interface IBeginDragHandler {
		void OnBeginDrag (PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag (PointerEventData eventData);
	}
}
