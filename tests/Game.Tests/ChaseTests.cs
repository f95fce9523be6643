using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Job 11: the chase round a GameplayChange action of the story starts.</summary>
    public class ChaseTests
    {
        [Fact]
        public void ChaseRound_RunsToItsGameOver_ThenTheStoryRidesOn()
        {
            using var run = new GameRun();
            // Part 2 changes the gameplay to the chase: the runner after the thief on the player's bike.
            string output = StoryTests.At(run, 2, 0, Story, "wait 3", "screen", Go, "swipe up", "click HUD.WheelieButton_Down", "click HUD.HornButton_Click",
                "wait 2", "screen", "wait 6", "screen", "click GameOverMenu.RestartButton_Click", "wait 3", "screen");
            string[] screens = Screens(output);

            Assert.Contains("Runner/Lane Manager/Body/kamar/White shirt Weist: White shirt", screens[1]);
            Assert.Contains("Thief/Lane Manager/Bike 1(Clone)/Plate: Bike 1", screens[1]);
            Assert.DoesNotContain("Hero(Clone)", screens[1]);
            Assert.Matches("HUD/Distance: [1-9][0-9] m", screens[2]);
            // An obstacle ends the run: the game over menu with the round's metres.
            Assert.Contains("Game Over/Distance", screens[3]);
            // The chase was the part's one round: the next round is on the bike again.
            Assert.Contains("Hero(Clone)/Lane Manager/Bike 1(Clone)", screens[4]);
            Assert.DoesNotContain("Runner/", screens[4]);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
