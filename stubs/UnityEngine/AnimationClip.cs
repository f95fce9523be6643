// Stands in for Unity's engine: an animation clip asset (only its name is read).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
