// Stands in for Unity's engine: a UI graphic. Nothing is drawn; its colour is kept.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        Color m_Color = new Color(1f, 1f, 1f, 1f);

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public RectTransform rectTransform => (RectTransform)transform;

        /// <summary>A plain graphic has no size of its own, as in Unity; an Image takes its sprite's.</summary>
        public virtual void SetNativeSize()
        {
        }
    }
}
