// Stands in for Unity's engine: a UI text input. The start's "type" puts text into it.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum ContentType
        {
            Standard = 0,
            Password = 7,
        }

        [SerializeField]
        string m_Text = "";
        [SerializeField]
        ContentType m_ContentType;

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }

        public ContentType contentType
        {
            get => m_ContentType;
            set => m_ContentType = value;
        }
    }
}
