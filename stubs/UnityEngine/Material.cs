// Stands in for Unity's engine: a material asset (nothing is drawn; only its name is kept).
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
