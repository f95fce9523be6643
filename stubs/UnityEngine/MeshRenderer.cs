// Stands in for Unity's engine: a mesh renderer (nothing drawn).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
