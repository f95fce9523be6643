// Stands in for Unity's engine: how an Animator advances, a setting the scene holds. UnscaledTime
// keeps a clip going while the game is paused (Time.timeScale 0), as windows shown over a paused
// game need.
namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal,
        UnscaledTime,
    }
}
