// Stands in for Unity's engine: the keys the game reads (Unity's numbers).
namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32,
        LeftShift = 304,
    }
}
