using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Dialog" scene, loaded over the gameplay by GameController.LoadConversation: the
    /// speaker, the line and the next button of DialogSceneController.
    /// </summary>
    static class Dialog
    {
        [SceneBuilder("Dialog")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Dialog");
            root.AddComponent<RectTransform>();
            DialogSceneController dialog = Player.Build.Add<DialogSceneController>(root);
            Loader.Label("Next", Player.Build.Go("Next", root.transform).transform);
        }
    }
}
