// Stands in for UnityEngine.EventSystems: the event system (current one, selected object), the pointer
// event data and raycast results, and the handler interfaces. The host delivers pointer events by
// calling the handlers (e.g. IPointerClickHandler.OnPointerClick) itself.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		static EventSystem s_Current;
		GameObject m_Selected;

		/// <summary>The first enabled event system (null once it is disabled or destroyed).</summary>
		public static EventSystem current { get { return s_Current != null ? s_Current : null; } set { s_Current = value; } }
		public GameObject currentSelectedGameObject { get { return m_Selected; } }

		public void SetSelectedGameObject(GameObject selected) { m_Selected = selected; }

		void OnEnable() { if (current == null) s_Current = this; }
		void OnDisable() { if (ReferenceEquals(s_Current, this)) s_Current = null; }
	}

	public abstract class AbstractEventData { }

	public class BaseEventData : AbstractEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public override string ToString() { return "Name: " + (gameObject == null ? "" : gameObject.name); }
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
