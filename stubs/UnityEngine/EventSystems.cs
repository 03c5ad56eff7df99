// Stand-in for Unity's event system interfaces (UnityEngine.EventSystems): the host fills PointerEventData and calls the handlers.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        /// <summary>
        /// Unity's class has many more fields.
        /// </summary>
        public Vector2 position, delta;
    }
}
