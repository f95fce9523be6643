// Stands in for Unity's engine: the end of a drag on a UI object (the start's "swipe" sends it).
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
