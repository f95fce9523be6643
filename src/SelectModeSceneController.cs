/*
 * Mode selection scene. The normal button sets Normal mode and opens the main menu, while Japan
 * mode is set only once the current story has ended; otherwise only notFinishedGameMessage is
 * shown and the mode is left unchanged.
 */
using UnityEngine;

public class SelectModeSceneController : SceneBase
{
    [Multiline]
    public string notFinishedGameMessage;
    [Multiline]
    public string finishedGameMessage;

    protected override void Start()
    {
        base.Start();
        // This runs even when base.Start has just called Scene.LoadGame and returned.
        VelmeRel.Alraren.GetUserState(null);
    }

    public void NormalVersionButton_Click()
    {
        GameController.Instance.Mode = GameMode.Normal;
        Scene.Load(Scenes.MainMenu);
    }

    public void JapanVersionButton_Click()
    {

        if (GameController.Instance.currentStory.IsEnded)
        {
            GameController.Instance.Mode = GameMode.Japan;
            CommonUI.Instance.messageBox.Show(finishedGameMessage, () =>
            {
                Scene.Load(Scenes.MainMenu);
            });
        }
        else
        {
            CommonUI.Instance.messageBox.Show(notFinishedGameMessage, null);

        }
    }
}
