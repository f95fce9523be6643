// Stands in for Unity's engine: a UI toggle.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public bool isOn;
    }
}
