using UnityEngine;

namespace Player
{
    /// <summary>
    /// The Irancell warning: a scene of its own, the one the Scenes enum keeps unnamed (slot 9,
    /// an empty name in Scene's list, so the code loads it no more). It holds the warning and its
    /// OK button, which goes on to the round.
    /// </summary>
    static class IrancellWarningScene
    {
        [SceneBuilder("IrancellWarning")]
        static void Build()
        {
            GameObject root = Player.Build.Go("IrancellWarning");
            root.AddComponent<IrancellWarning>();
            Loader.Label("Irancell subscribers: your daily subscription is charged to your phone bill.", root.transform);
            Loader.Label("OK", Player.Build.Go("OK Button", root.transform).transform);
        }
    }
}
