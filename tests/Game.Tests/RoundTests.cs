/*
 * Plays rounds in Tehran from a subscribed start past the tutorial, through Play.Round with city
 * 2, and reads figures from the printed screens. Number takes the first captured group of a
 * pattern and drops thousands commas, so coin and distance figures compare as ints. The third test
 * starts the game a second time on the same DataPath to check that the collected coins were saved.
 */
using System.Collections.Generic;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Jobs 5 and 6: a round in Tehran from the main menu to its game over, and the pause window.</summary>
    public class RoundTests
    {
        /// <summary>A round in Tehran past the tutorial, the daily reward (1300 coins) taken, then the commands; its screens.</summary>
        static string[] Round(GameRun run, params string[] then) => Play.Round(run, 2, then);

        [Fact]
        public void Round_DistanceCounts_CrashShowsTheGameOverFigures_RestartStartsAnew()
        {
            using var run = new GameRun();
            // After 40 s with no further input the game-over panel is up for the fourth screen.
            string[] screens = Round(run, "screen", Offers, "wait 3", "screen", "wait 1", "screen",
                "click HUD.WheelieButton_Down", "wait 1", "click HUD.WheelieButton_Up", "click ChargingButton.BrakeButton_Hold", "wait 1",
                "click ChargingButton.BrakeButton_Release", "wait 40", "screen", "click GameOverMenu.RestartButton_Click", "wait 4", "screen");

            // The first start offer reads m 300/0 before the round begins.
            Assert.Contains("Start Offers/Offer 1/titleText: m 300/0", screens[1]);
            int distance = Number(screens[2], @"HUD/Distance: (\d+) m");
            // The distance grows between two screens one second apart.
            Assert.True(Number(screens[3], @"HUD/Distance: (\d+) m") > distance);
            Assert.Contains("Game Over/Label: Game over", screens[4]);
            Assert.DoesNotContain("HUD/Distance", screens[4]);
            // [1-9]\d* forbids a leading zero, so each game-over figure is at least 1.
            Assert.Matches(@"Game Over/Distance: m [1-9]\d*/\d", screens[4]);
            Assert.Matches(@"Game Over/Wheelie: m [1-9]\d*/\d", screens[4]);
            Assert.Matches(@"Game Over/Brake: m [1-9]\d*/\d", screens[4]);
            Assert.Contains("Game Over/Coins: ", screens[4]);
            // Restart goes through the items-needed window again and drops the game-over panel.
            Assert.Contains("Items Needed/Item 1/titleText", screens[5]);
            Assert.DoesNotContain("Game Over/", screens[5]);
        }

        [Fact]
        public void Pause_StopsTime_ResumeGoesOn_StoreLeavesTheRound()
        {
            using var run = new GameRun();
            string[] screens = Round(run, Offers, "wait 4", Pause, "screen", "wait 2",
                "screen", "click PauseWindow.ResumeButton_Click", "wait 1", "screen", Pause, "click PauseWindow.StoreButton_Click",
                "wait 3", "screen");

            Assert.Contains("Pause Window/Story/storyQuestText: Dress up for the wedding.", screens[1]);
            int paused = Number(screens[1], @"HUD/Distance: (\d+) m");
            // Two seconds of waiting while paused leave the distance unchanged.
            Assert.Equal(paused, Number(screens[2], @"HUD/Distance: (\d+) m"));
            Assert.DoesNotContain("Pause Window", screens[3]);
            // After resuming the distance grows past the paused figure.
            Assert.True(Number(screens[3], @"HUD/Distance: (\d+) m") > paused);
            Assert.DoesNotContain("Gameplay UI", screens[4]);
            Assert.Contains("\nStore/", screens[4]);
        }

        [Fact]
        public void Rush_RefundedOnDeselect_KeepsTheLane_CoinsCollectedAreSaved()
        {
            using var run = new GameRun();
            // Lanes 0-4 from the hero's 2: three up stop at 0, six down stop at 4, one up is 3.
            var commands = new List<string> { "swipe up", "swipe up", "swipe up" };
            for (int i = 0; i < 6; i++)
            {
                commands.Add("swipe down");
            }
            commands.AddRange(new[] { "swipe up", "click StartOfferSlot.Button_Click", "wait 1", "screen", "click StartOfferSlot.Button_Click", "wait 1",
                "screen", "click StartOfferSlot.Button_Click", "click StartOffersWindow.LetsGoButton_Click", "wait 4", "swipe up", "wait 40", "screen" });
            string[] screens = Round(run, commands.ToArray());

            // Selecting the rush offer costs 100, so 1,300 becomes 1,200.
            Assert.Contains("coinsText: 1,200", screens[1]);
            // Deselecting refunds the 100 and brings the balance back to 1,300.
            Assert.Contains("coinsText: 1,300", screens[2]);
            // The rush holds the lane the swipes left the hero in.
            Assert.Contains("can't change lane to 2, hero stays at lane 3", screens[2]);
            // The third tap selects the offer again, so the balance after the round is 1,200 plus
            // the coins collected.
            int coins = Number(screens[3], @"Game Over/Coins: (\d+) coins");
            Assert.True(coins > 0);
            Assert.Equal(1200 + coins, Number(screens[3], @"coinsText: ([\d,]+)"));

            screens = Screens(run.Start(Normal, "wait 3", "screen"));
            // A fresh start shows the same balance, so the coins were saved.
            Assert.Equal(1200 + coins, Number(screens[1], @"coinsText: ([\d,]+)"));
        }
    }
}
