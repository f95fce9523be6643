// Stands in for Unity's engine: a camera. Nothing is drawn; its values are kept. The aspect is a
// 16:9 screen's until set.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField]
        float orthographic_size = 5f;
        [SerializeField]
        Rect m_NormalizedViewPortRect = new Rect(0f, 0f, 1f, 1f);
        float _aspect = 16f / 9f;

        public float orthographicSize
        {
            get => orthographic_size;
            set => orthographic_size = value;
        }

        public float aspect
        {
            get => _aspect;
            set => _aspect = value;
        }

        /// <summary>Where on the screen the camera draws, from 0 to 1.</summary>
        public Rect rect
        {
            get => m_NormalizedViewPortRect;
            set => m_NormalizedViewPortRect = value;
        }
    }
}
