using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Job 7: a new player's first story round is the tutorial.</summary>
    public class TutorialTests
    {
        const string Tap = "click Tutorial.OverlayButon_Click";

        [Fact]
        public void FirstStoryRound_StepsThroughTheTutorial_SavesItDone()
        {
            using var run = new GameRun();
            string[] screens = Screens(run.StartSubscribed(MainMenu("Ali", Story, "wait 7", "screen",
                // A swipe the wrong way is not the step's.
                Tap, "wait 1", "swipe up", "wait 1", "screen", "swipe down", "swipe up", "wait 3",
                // Accelerate let go too soon starts again; then held to the full.
                "click HUD.WheelieButton_Down", "wait 1", "screen", "click HUD.WheelieButton_Up", "screen",
                "click HUD.WheelieButton_Down", "wait 2.5", "click HUD.WheelieButton_Up", "wait 3", "screen",
                "click ChargingButton.BrakeButton_Hold", "wait 2", "click ChargingButton.BrakeButton_Release", "wait 8", "screen",
                "click HUD.HornButton_Click", "wait 3", "screen", Tap, "wait 1", Tap, "wait 6", "screen")));

            Assert.Contains("Tutorial Window/myText: Welcome, brother!", screens[1]);
            Assert.Contains("Tutorial Window/myText: Swipe down", screens[2]);
            Assert.Matches(@"Arrow/percentageText: [1-9]\d%", screens[3]);
            Assert.Contains("Tutorial Window/myText: Keep holding it, brother", screens[4]);
            Assert.Contains("Arrow/percentageText: 0%", screens[4]);
            Assert.Contains("Tutorial Window/myText: Hold the brake", screens[5]);
            Assert.Contains("Tutorial Window/myText: A car in your way: tap the horn.", screens[6]);
            Assert.Contains("Tutorial Window/myText: That's all, brother.", screens[7]);
            // The tutorial counts no distance; done, it reloads the round as a plain one.
            Assert.Contains("HUD/Distance: 0 m", screens[7]);
            Assert.Contains("Start Offers/Label: Rush to a head start?", screens[8]);
            Assert.DoesNotContain("Tutorial Window", screens[8]);

            screens = Screens(run.Start(Normal, "wait 3", Story, "wait 7", "screen"));
            Assert.Contains("Start Offers/Label: Rush to a head start?", screens[1]);
            Assert.DoesNotContain("Tutorial", screens[1]);
        }
    }
}
