// Stands in for Unity's engine: a UI button. Its handlers are called by the start's "click".
namespace UnityEngine.UI
{
    public class Button : Selectable
    {
    }
}
