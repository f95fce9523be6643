namespace Player
{
    /// <summary>
    /// The tutorial's texts, in the order its steps read them ("*" becomes the player's brother or
    /// sister); the tick's text, the hand and the overlay's button sit inside what shows them.
    /// </summary>
    static partial class GameplayUIScene
    {
        static partial void FillTutorial(Tutorial tutorial)
        {
            tutorial.tikText.transform.SetParent(tutorial.tikGameObject.transform, false);
            tutorial.handTransform.SetParent(tutorial.handGameObject.transform, false);
            tutorial.handAnimator.transform.SetParent(tutorial.handGameObject.transform, false);
            tutorial.overlayButton.transform.SetParent(tutorial.overlayGameObject.transform, false);
            tutorial.lines = new[]
            {
                "Welcome, *! Let's learn to ride. Tap to go on.",
                "Swipe down to move a lane down.",
                "Well done!",
                "Hold accelerate until it is full.",
                "Keep holding it, *, until it is full.",
                "Swipe up to move a lane up.",
                "Fast!",
                "Hold the brake until it is full.",
                "Stopped!",
                "A car in your way: tap the horn.",
                "It made way!",
                "That's all, *. Tap to go on.",
                "Now ride, *! Tap to start.",
            };
        }
    }
}
