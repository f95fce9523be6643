using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>The "Update" scene, shown when this version is listed as faulty: a message, a character and the update button.</summary>
    static class Update
    {
        [SceneBuilder("Update")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Update");
            UpdateScene scene = Player.Build.Add<UpdateScene>(root);
            scene.scene = Scenes.Update;
            scene.faultyVersionText = "This version has a fault.\nPlease update the game from the store.";
            scene.characters = new[] { Player.Build.Go("Biker", root.transform), Player.Build.Go("Runner", root.transform) };
            Player.Build.Ui<Text>("Update Button", root.transform).text = "Update";
        }
    }
}
