/*
 * Fills the end-of-run window with the current game session's totals. Its restart, main-menu and
 * store buttons are forwarded as PauseWindow actions through OnAction, so GameplayUI handles them
 * with the same handler it uses for the pause window.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverMenu : WindowBase
{
    public Text distanceText;

    public Text coinsText;

    public Text timeText;
    public Text wheelieText;
    public Text brakeText;
    public Text questsText;

    public delegate void onPauseAction(PauseWindow.PauseAction action);

    public event onPauseAction OnAction;

    public MorgageNotifier morgageNotifier;

    protected override void Activating()
    {
        // The mortgage notice appears only for users who have a mortgage item.
        if (User.CurrentUser.HasMorgageItem)
        {
            morgageNotifier.Activate();
        }
        else
        {
            morgageNotifier.Deactivate();
        }

        // Coins use a format string, while distances and time go through the Formats helpers.
        coinsText.text = string.Format(Formats.Instance.coinsFormat, GameController.Instance.gameSession.Coins);
        distanceText.text = Formats.Instance.GetDistanceString(GameController.Instance.gameSession.Distance);
        timeText.text = Formats.Instance.GetTimeString(GameController.Instance.gameSession.Time);
        wheelieText.text= Formats.Instance.GetDistanceString(GameController.Instance.gameSession.WheelieMeters);
        brakeText.text = Formats.Instance.GetDistanceString(GameController.Instance.gameSession.BrakeMeters);
        questsText.text = GameController.Instance.gameSession.Quests.ToString();
        // The base activation runs after all texts are set.
        base.Activating();
    }

    public void RestartButton_Click()
    {
        // Clicks do nothing when no handler has subscribed.
        if (OnAction != null)
        {
            OnAction(PauseWindow.PauseAction.Restart);
        }
    }

    public void MainMenuButton_Click()
    {
        if (OnAction != null)
        {
            OnAction(PauseWindow.PauseAction.MainMenu);
        }
    }

    public void StoreButton_Click()
    {
        if (OnAction != null)
        {
            OnAction(PauseWindow.PauseAction.Store);
        }
    }
}
