// Stands in for Unity's engine: a controller that plays another controller's state machine; its
// clips are that controller's (none without one).
namespace UnityEngine
{
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController()
        {
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        internal override AnimationClip[] _AnimationClips() => runtimeAnimatorController == null ? new AnimationClip[0] : runtimeAnimatorController.animationClips;
    }
}
