// Stands in for Unity's engine: text in the world. Nothing is drawn; the start's "screen" prints it.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField]
        string m_Text = "";

        public string text
        {
            get => m_Text;
            set => m_Text = value;
        }
    }
}
