// Stands in for Unity's engine: a sprite renderer. Nothing is drawn; sprite and colour are kept.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        Sprite m_Sprite;
        [SerializeField]
        Color m_Color = new Color(1f, 1f, 1f, 1f);

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }
    }
}
