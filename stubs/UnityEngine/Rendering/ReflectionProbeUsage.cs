// Stands in for Unity's engine: how a renderer uses reflection probes (nothing is drawn).
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeUsage
    {
        Off = 0,
    }
}
