using UnityEngine;
using VelmeRel;

/// <summary>
/// The GetPhone scene, loaded whenever the player has no subscription: shows the intro pages,
/// whose last page subscribes. It is not a SceneBase, since SceneBase sends unsubscribed players
/// back here.
/// </summary>
public class GetPhoneSceneController : MonoBehaviour
{
    public IntroWindow introWindow;

    void Start()
    {
        introWindow.Activate(_IntroDone);
    }

    /// <summary>
    /// Called by the intro when the player subscribed, or closed it where closing is allowed. The
    /// game goes on to mode select, which sends a player without a subscription back here.
    /// </summary>
    void _IntroDone()
    {
        Alraren.HasSeenIntro = true;
        Alraren.IntroDone();
    }

    /// <summary>
    /// Closing the free-for-48-hours intro leaves the game; there is no message for it to ask
    /// with.
    /// </summary>
    public void GetQuitConfirm()
    {
        Application.Quit();
    }
}
