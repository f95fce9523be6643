// Stands in for Unity's engine: a UI mask (nothing is drawn, so nothing is masked).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Mask : MonoBehaviour
    {
    }
}
