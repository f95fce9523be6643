// Stands in for Unity's engine: a UI scroll view (nothing scrolls by itself here).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
    }
}
