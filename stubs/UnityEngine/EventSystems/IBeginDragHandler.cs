// Stands in for Unity's engine: the start of a drag on a UI object (the start's "swipe" sends it).
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
