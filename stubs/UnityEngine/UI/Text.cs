// Stands in for Unity's engine: a UI text. Nothing is drawn; the start's "screen" prints it.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField]
        string m_Text = "";

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value;
        }
    }
}
