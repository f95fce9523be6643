// Stands in for Unity's engine: a UI toggle.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [SerializeField]
        bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            set => m_IsOn = value;
        }
    }
}
