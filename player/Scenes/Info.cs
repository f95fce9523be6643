using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>The "Info" scene: the last player, level and story position, with sliders to edit the position.</summary>
    static class Info
    {
        [SceneBuilder("Info")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Info");
            InfoScene scene = Player.Build.Add<InfoScene>(root);
            scene.scene = Scenes.Info;
            scene.progressSlider.maxValue = 100f;
            Player.Build.Ui<Text>("Exit", root.transform).text = "Save and exit";
            Player.Build.Ui<Text>("Clear", root.transform).text = "Clear";
        }
    }
}
