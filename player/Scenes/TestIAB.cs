/*
 * Builds the testIAB scene: a root with a TestIABScene set to Scenes.TestIAB, plus a label under
 * that root.
 */
using UnityEngine;

namespace Player
{
    /// <summary>The "testIAB" scene: the in-app billing log.</summary>
    static class TestIAB
    {
        [SceneBuilder("testIAB")]
        static void Build()
        {
            GameObject root = Player.Build.Go("testIAB");
            TestIABScene scene = Player.Build.Add<TestIABScene>(root);
            scene.scene = Scenes.TestIAB;
            Loader.Label("In-app billing test", root.transform);
        }
    }
}
