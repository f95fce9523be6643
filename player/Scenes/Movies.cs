using UnityEngine;

namespace Player
{
    /// <summary>
    /// The movie scenes the story names (a Movie action's scene, loaded by Scene.LoadMovie when the
    /// round is restarted from its game over): the ending, whose button goes on to the credits
    /// once it has played a while.
    /// </summary>
    static class Movies
    {
        public const string Ending = "Ending";

        [SceneBuilder(Ending)]
        static void BuildEnding()
        {
            GameObject root = Build.Go(Ending);
            EndingSceneController ending = Build.Add<EndingSceneController>(root);
            // The unnamed slot of Scenes: a movie is no scene of Scene's own.
            ending.scene = (Scenes)9;
            ending.minWaitTime = 3f;
            Loader.Label("Home at last. The end.", root.transform);
            Loader.Label("Continue", Build.Go("Button", root.transform).transform);
        }
    }
}
