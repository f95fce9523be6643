// Stands in for Unity's engine: whether a renderer casts shadows (nothing is drawn).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
    }
}
