namespace Player
{
    /// <summary>The "SelectMode" scene: the mode buttons and the two messages of the Japan mode.</summary>
    static class SelectMode
    {
        [SceneBuilder("SelectMode")]
        static void BuildSelectMode()
        {
            SelectModeSceneController controller = Build.Add<SelectModeSceneController>(Build.Go("SelectMode"));
            controller.scene = Scenes.SelectMode;
            controller.notFinishedGameMessage = "Japan opens once the story has ended.";
            controller.finishedGameMessage = "Welcome to Japan!";
            Loader.Label("Normal", Build.Go("Normal Button", controller.transform).transform);
            Loader.Label("Japan", Build.Go("Japan Button", controller.transform).transform);
        }
    }
}
