using System.Collections.Generic;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Job 5 in the other cities, with their own rules; job 8, the stunt move; job 9, the hitchhiker.</summary>
    public class CitiesTests
    {
        const string Coins = @"coinsText: ([\d,]+)", Distance = @"HUD/Distance: ([\d,]+) m", Passenger = @"Passenger Distance/remainingText: ([\d,]+) m";

        [Fact]
        public void EachCity_RoundMeetsItsCarsAndObstacles_ACrashEndsIt()
        {
            using var run = new GameRun();
            // Four looks at the road 3 s apart, then the game over.
            string[] ride = { Offers, "wait 3", "screen", "wait 3", "screen", "wait 3", "screen", "wait 3", "screen", "wait 30", "screen",
                "click GameOverMenu.MainMenuButton_Click", "wait 3" };
            var commands = new List<string>(ride);
            foreach (int city in new[] { 3, 4, 5, 6 })
            {
                commands.AddRange(StartIn(city));
                commands.AddRange(ride);
            }
            string[] screens = Round(run, 1, commands.ToArray());

            int i = 1;
            foreach (string city in new[] { "Jade Shomaal", "Raamsar", "Autoban", "Isfahan", "Japan" })
            {
                string round = string.Join("", screens, i, 5);
                Assert.Matches(city + @"/Cars/Car \d+/Label: ", round);
                Assert.Matches(city + @"/[^/\n]+/Label: ", round);
                Assert.Contains("Game Over/Label: Game over", screens[i + 4]);
                Assert.Matches(@"Game Over/Distance: m [1-9]\d*/\d", screens[i + 4]);
                i += 5;
            }
            Assert.DoesNotContain("Error", string.Join("", screens));
        }

        [Fact]
        public void JadeShomaal_ShouldersShutInsideTheTunnel_RoadGoesOnAfterIt()
        {
            using var run = new GameRun();
            // A 600 m rush, lane 2 to 1 inside the tunnel, then 1 to 0 once it is behind.
            string[] screens = Round(run, 1, "click StartOfferSlot#1.Button_Click", "click StartOffersWindow.LetsGoButton_Click", "wait 10.5", "screen",
                "swipe up", "swipe up", "wait 4", "screen", "swipe up", "wait 1", "screen");

            // Each part holds a screen and what the commands after it printed.
            Assert.Contains("Jade Shomaal/Tunnel/Label: Tunnel", screens[1]);
            Assert.DoesNotContain("can't change lane to 1", screens[1]);
            Assert.Contains("can't change lane to 0, hero stays at lane 1", screens[1]);
            // Past the tunnel its shoulders open again and obstacles come on the road again.
            Assert.DoesNotContain("Tunnel", screens[2]);
            Assert.Matches(@"Jade Shomaal/(Rock|Puddle|Cow)/Label", screens[2]);
            Assert.DoesNotContain("can't change lane to 0", screens[2]);
        }

        [Fact]
        public void Autoban_TheRailBetweenTheReverseLanesAndTheOthers_CrashesAHeroCrossingIt()
        {
            using var run = new GameRun();
            // From lane 4 to 3 on the hero's side, then across the rail into the reverse lane 2.
            string[] screens = Round(run, 4, Offers, "swipe up", "wait 3", "screen", "swipe up", "wait 4", "screen");

            Assert.Contains("Autoban/Guard Rail/Label: Guard Rail", screens[1]);
            Assert.Contains("HUD/Distance: 7 m", screens[1]);
            Assert.Contains("Game Over/Distance: m 7/", screens[2]);
        }

        [Fact]
        public void Move_BalanceTutorialPausesFirst_PaysThreeCoinsASecond_FailsPastTheEdge()
        {
            using var run = new GameRun();
            // Isfahan's sidewalks are clear: along one, then up to the move place in lane 1.
            string[] screens = Round(run, 5, Offers, "swipe down", "swipe down", "wait 18.9", "swipe up", "swipe up", "swipe up", "wait 1", "screen",
                "wait 1", "screen", "click MoveBalanceTutorial.Button_Click", "wait 1.1", "screen",
                // Accelerate pushes the balance past its edge; the brake, the move over, slows the bike.
                "click HUD.WheelieButton_Down", "wait 0.8", "click HUD.WheelieButton_Up", "click ChargingButton.BrakeButton_Hold", "wait 1", "screen",
                "click ChargingButton.BrakeButton_Release", "swipe up", "wait 2", "screen");

            Assert.Contains("Move Balance Tutorial/Label: Keep your balance", screens[1]);
            // Time stands still under the balance tutorial.
            Assert.Equal(Number(screens[1], Distance), Number(screens[2], Distance));
            int coins = Number(screens[1], Coins);
            Assert.DoesNotContain("Move Balance Tutorial", screens[3]);
            Assert.Contains("plusText: +3", screens[3]);
            // Past the edge the move ends: no more coins, though the ride goes on.
            Assert.Equal(coins + 3, Number(screens[4], Coins));
            Assert.Equal(coins + 3, Number(screens[5], Coins));
            Assert.True(Number(screens[5], Distance) > Number(screens[4], Distance));
        }

        [Fact]
        public void Hitchhiker_PickedUp_CountsDownTheMetres_DroppedOffForCoins()
        {
            using var run = new GameRun();
            // Along Isfahan's sidewalk; a brake lets a car by, then up to the hitchhiker in lane 2 and back.
            string[] screens = Round(run, 5, Offers, "swipe down", "swipe down", "wait 16", "click ChargingButton.BrakeButton_Hold", "wait 1.2",
                "click ChargingButton.BrakeButton_Release", "wait 0.3", "swipe up", "swipe up", "wait 1", "screen", "swipe down", "swipe down",
                "wait 10", "screen", "wait 23.5", "screen", "wait 3", "screen");

            int ridden = Number(screens[2], Distance) - Number(screens[1], Distance);
            int total = Number(screens[1], Passenger);
            Assert.InRange(total - Number(screens[2], Passenger), ridden - 1, ridden + 1);
            // Dropped off a few metres on: a coin each 10 m of the ride, and any coins picked up.
            Assert.InRange(Number(screens[3], Passenger), 1, 30);
            Assert.DoesNotContain("Passenger Distance", screens[4]);
            Assert.InRange(Number(screens[4], Coins) - Number(screens[3], Coins), total / 10, total / 10 + 12);
        }

        [Fact]
        public void Isfahan_SidewalkRideOverAKilometre_GameOverShowsKilometresWithOneDecimal()
        {
            using var run = new GameRun();
            // About 1.7 km along the sidewalk; the ride's quest panel is skipped on to the game over.
            string[] screens = Round(run, 5, Offers, "swipe down", "swipe down", "wait 200", Crash, "wait 6",
                "click NewNicknameWindow.CloseButton_Click", "wait 5", "click QuestsDonePanel.SkipNextButton_Click", "wait 1", "screen");

            Assert.Matches(@"Game Over/Distance: km 1/\d\n", screens[1]);
        }
    }
}
