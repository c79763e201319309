// Stand-in for Unity's UI and event system: only the members that the game scripts and the
// example call. Nothing is drawn; the host hands drags to the handlers itself.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta;
	}

	public interface IBeginDragHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag (PointerEventData eventData); }
}
