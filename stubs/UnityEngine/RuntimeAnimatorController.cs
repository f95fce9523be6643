// Stands in for Unity's engine: an animator controller asset, holding its clips.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal AnimationClip[] _clips = new AnimationClip[0];

        public AnimationClip[] animationClips => _AnimationClips();

        internal virtual AnimationClip[] _AnimationClips() => _clips;
    }
}
