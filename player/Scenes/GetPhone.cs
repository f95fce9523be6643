/*
 * Builds the GetPhone scene: a root carrying GetPhoneSceneController, and under it an IntroWindow
 * that is linked back to the controller. The window's separate game object and animator children
 * are replaced by its own object and a new Animator on it. The page layouts and version buttons
 * get their labels.
 */
using UnityEngine;
using VelmeRel;

namespace Player
{
    /// <summary>The "GetPhone" scene: the intro window over Alraren's intro pages; its "flip" clip changes the page.</summary>
    static class GetPhone
    {
        [SceneBuilder("GetPhone")]
        static void BuildGetPhone()
        {
            // Build here means the Player.Build class, because this method is named BuildGetPhone;
            // the other scene classes name their method Build and so must write Player.Build.
            GetPhoneSceneController controller = Build.Add<GetPhoneSceneController>(Build.Go("GetPhone"));

            IntroWindow intro = Build.Ui<IntroWindow>("Intro Window", controller.transform);
            Object.DestroyImmediate(intro.myGameObject);
            Object.DestroyImmediate(intro.windowAnimator.gameObject);
            intro.myGameObject = intro.gameObject;
            // With the animator on the window's own object, the flip clip's event reaches the
            // IntroWindow component there.
            intro.windowAnimator = intro.gameObject.AddComponent<Animator>();
            // The event fires at 0.15 s of a 0.3 s clip, so the page changes halfway through the
            // flip.
            intro.windowAnimator.AddClip("flip", 0.3f, (0.15f, "ActuallyChangeThePage"));
            intro.controller = controller;
            Loader.Label("Next", intro.otherPagesLayout.transform);
            Loader.Label("Close", intro.otherPagesLayout.transform);
            Loader.Label("OK, subscribe", intro.lastPageLayout.transform);
            Loader.Label("Subscribe", intro.normalVersionButton.transform);
            Loader.Label("Try it free", intro.limitedTimeVersionButton.transform);
            controller.introWindow = intro;
        }
    }
}
