// Stands in for Unity's engine: a pointer (touch) event, with its screen position.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}
