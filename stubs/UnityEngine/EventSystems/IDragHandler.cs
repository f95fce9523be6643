// Stands in for Unity's engine: the move of a drag on a UI object (the start's "swipe" sends it).
namespace UnityEngine.EventSystems
{
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
