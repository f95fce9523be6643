// Stands in for Unity's engine: a text asset (only its name is kept).
namespace UnityEngine
{
    public class TextAsset : Object
    {
    }
}
