/*
 * Story runs: At puts a subscribed player in the main menu, sets the story part and percent with
 * the Info scene's two sliders, and appends the test's commands. Story and Go then open and ride a
 * story round. Position's three cheat clicks bring up the saved story position in a message box,
 * written as part/progress: 1/0 once part 0 is done, 0/0.5 when progress stops half way. ToMenu
 * leaves a game over for the main menu and reads that position. Each test checks one kind of part,
 * trigger or action through screen dumps or the raw log. Some restart the same run to see the
 * progress kept.
 */
using System.Linq;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Job 10: the story's parts, triggers and actions, its progress per player, the ending.</summary>
    public class StoryTests
    {
        /// <summary>
        /// Advances the open dialog by one line; past the last line it closes the dialog.
        /// </summary>
        const string Next = "click DialogSceneController.Next";
        /// <summary>
        /// The position box is dumped by the final "screen", so it is the last screen a test reads.
        /// </summary>
        static readonly string[] Position = { "click MainMenuController.Cheat_Click 1", "click MainMenuController.Cheat_Click 1", "click MainMenuController.Cheat_Click 1", "screen" };

        /// <summary>A subscribed Ali in the main menu with the story set at part and percent in the Info scene, then the commands.</summary>
        internal static string At(GameRun run, int part, int percent, params string[] then) => run.StartSubscribed(MainMenu("Ali", Join(new[] { "click MainMenuController.InfoButton_Click",
            "wait 2", "click Slider#0.set_value " + part, "click Slider#1.set_value " + percent, "click InfoScene.ExitButton_Click", "wait 2" }, then)));

        /// <summary>
        /// Called with no commands at the end of a run, it only goes to the menu and reads the
        /// position.
        /// </summary>
        static string[] ToMenu(params string[] before) => before.Concat(new[] { "click GameOverMenu.MainMenuButton_Click", "wait 3" }).Concat(Position).ToArray();

        [Fact]
        public void DistancePart_RiddenToItsEnd_MovesOn_AndStaysAfterARestart()
        {
            using var run = new GameRun();
            // The call at half way sits at the saved progress: it is behind, so the hero rides on.
            string[] screens = Screens(At(run, 0, 50, ToMenu(Story, "wait 3", Go, "wait 2", "screen", "wait 8", Crash, "wait 4", "screen")));

            Assert.Contains("Story Panel/togoText: m 50 to go", screens[1]);
            Assert.DoesNotContain("Phone/callerIDText", screens[2]);
            Assert.Contains("Game Over/Distance", screens[2]);
            // Finishing part 0 moves to part 1 with its progress reset to 0.
            Assert.Contains("messageText: Story position: 1/0", screens[3]);

            // Ok closes the position box before Story opens the round.
            screens = Screens(run.Start(new[] { Normal, "wait 3" }.Concat(Position).Concat(new[] { Ok, Story, "wait 3", Go, "wait 2", "screen" }).ToArray()));
            Assert.Contains("messageText: Story position: 1/0", screens[1]);
            Assert.Contains("Story Panel/text: Your old friend Reza needs a ride.", screens[2]);
        }

        [Fact]
        public void PhoneCall_StopsTheHero_PlaysTheDialog_ThenEndsTheRound()
        {
            using var run = new GameRun();
            // At 40%, the call at half way is still ahead. After 6 s the phone rings, Phone_Click
            // opens the dialog, and three Next clicks move past its lines.
            string[] screens = Screens(At(run, 0, 40, ToMenu(Story, "wait 3", Go, "wait 6", "screen", "click PhoneIndicator.Phone_Click", "wait 2", "screen",
                Next, "screen", Next, Next, "wait 2", "screen")));

            Assert.Contains("Phone/callerIDText: Uncle", screens[1]);
            // The ringing phone holds the round: no game over until the dialog has ended.
            Assert.DoesNotContain("Game Over", screens[1]);
            Assert.Contains("Dialog/speakerText: Uncle", screens[2]);
            Assert.Contains("Dialog/lineText: Where are you, nephew?", screens[2]);
            Assert.Contains("Dialog/lineText: On my way!", screens[3]);
            Assert.DoesNotContain("Dialog/", screens[4]);
            Assert.Contains("Game Over/Distance", screens[4]);
            // The ride up to the call counts.
            Assert.Contains("messageText: Story position: 0/0.5", screens[5]);
        }

        [Fact]
        public void SomeoneWalksUpAndTalks_ThenRidesAlong()
        {
            using var run = new GameRun();
            // Part 1 at 40%: 14 s of riding brings someone up to talk. Two Next clicks end the
            // talk and the round, and the restarted round carries the passenger.
            string[] screens = Screens(At(run, 1, 40, Story, "wait 3", Go, "wait 14", "screen", Next, Next, "wait 2", "screen",
                "click GameOverMenu.RestartButton_Click", "wait 3", Go, "wait 3", "screen"));

            Assert.Contains("Dialog/speakerText: Reza", screens[1]);
            Assert.Contains("Game Over/Distance", screens[2]);
            // Only the round after the talk shows the passenger HUD.
            Assert.DoesNotContain("Passenger Distance", screens[2]);
            Assert.Contains("HUD/Passenger Distance/remainingText", screens[3]);
        }

        [Fact]
        public void WaitUntilCrash_TheCallComesOnlyAtTheCrash()
        {
            using var run = new GameRun();
            // Half of the 30 seconds is at 15 s: the round passes it riding and the call waits for the crash.
            string[] screens = Screens(At(run, 4, 45, Story, "wait 3", Go, "wait 5", "screen", Crash, "wait 4", "screen",
                "click PhoneIndicator.Phone_Click", "wait 2", Next, Next, "wait 2", "screen"));

            // The call's trigger time passes during riding, yet no phone shows until the crash.
            Assert.Contains("Story Panel/togoText: seconds 1", screens[1]);
            Assert.DoesNotContain("Phone/callerIDText", screens[1]);
            Assert.Contains("Phone/callerIDText: Mother", screens[2]);
            Assert.DoesNotContain("Game Over", screens[2]);
            Assert.Contains("Game Over/Distance", screens[3]);
        }

        [Fact]
        public void ExitTrigger_TheHeroRidesOut_AndTheNextRoundIsInTheNextCity()
        {
            using var run = new GameRun();
            // The probe clicks answer "no active ..." when that city is not the one loaded.
            string output = At(run, 8, 40, new[] { Story, "wait 3", "click TehranEnvironment.IsInSideWalk 0", Go, "wait 10", "screen",
                "click JadeShomalEnvironment.IsInSideWalk 0", Pause, "click PauseWindow.MainMenuButton_Click", "wait 3" }.Concat(Position).ToArray());
            string[] screens = Screens(output);

            // The Tehran probe is sent before Go and must find Tehran loaded.
            Assert.DoesNotContain("no active TehranEnvironment", output);
            // After 10 s the hero has ridden out without a game over, and the next round's start
            // offers are on screen.
            Assert.DoesNotContain("Game Over", screens[1]);
            Assert.Contains("Start Offers/Label", screens[1]);
            // The JadeShomal probe is sent in the new round, so that city must be the one loaded.
            Assert.DoesNotContain("no active JadeShomalEnvironment", output);
            Assert.Contains("messageText: Story position: 8/0.5", screens[2]);
        }

        [Fact]
        public void HaveItem_NeedsTheItemsOwned_AndWornWhereAsked()
        {
            using var run = new GameRun();
            // The main menu's cheat goes back to part 7: the clothes for the wedding.
            string[] screens = Screens(At(run, 0, 0, Join(PastTutorial, new[] { Story, "wait 3", "screen", "click BriefItemSlot#1.Button_Clicked", "wait 3", "click StoreSlot#1.Button_Clicked", "click StoreController.CategoryButton_Click 2",
                "wait 2", "click StoreSlot#1.Button_Clicked", "click StoreController.CloseButton_Click", "wait 3", Story, "wait 3", "screen" })));

            // Story refuses to start and lists both required items as not yet bought.
            Assert.Contains("Items Needed/descText: Buy these first:", screens[1]);
            Assert.Contains("Items Needed/Item 1/titleText: Red shirt", screens[1]);
            Assert.Contains("Items Needed/Item 2/titleText: Black pants", screens[1]);
            // Both bought, the shirt not worn: only the shirt is asked for, and a round does not count.
            Assert.Contains("Items Needed/descText: Put these on first:", screens[2]);
            Assert.Contains("Items Needed/Item 1/titleText: Red shirt", screens[2]);
            Assert.DoesNotContain("Items Needed/Item 2", screens[2]);

            // The first restarted round runs without the shirt worn, so the position stays 7/0.
            // Then the shirt is selected in category 2, the items window no longer appears, and
            // the next round finishes part 7.
            screens = Screens(run.Start(ToMenu(Normal, "wait 3", Story, "wait 3", ItemsNeeded, Go, "wait 4", Crash, "wait 4")
                .Concat(new[] { Ok, "click MainMenuController.StoreButton_Click", "wait 2", "click StoreController.CategoryButton_Click 2",
                    "wait 2", "click StoreSlot#1.Button_Clicked", "click StoreController.CloseButton_Click", "wait 3", Story, "wait 3", "screen", Go, "wait 4", Crash, "wait 4" })
                .Concat(ToMenu()).ToArray()));
            Assert.Contains("messageText: Story position: 7/0", screens[1]);
            Assert.DoesNotContain("Items Needed", screens[2]);
            Assert.Contains("messageText: Story position: 8/0", screens[3]);
        }

        [Fact]
        public void ToGoText_FormatsByPartType()
        {
            using var run = new GameRun();
            // Each later round leaves through pause to the menu, sets only the part slider (to 3),
            // and rides for a second before dumping.
            string[] rounds = { Pause, "click PauseWindow.MainMenuButton_Click", "wait 3", "click MainMenuController.InfoButton_Click", "wait 2",
                "click Slider#0.set_value 3", "click InfoScene.ExitButton_Click", "wait 2", Story, "wait 3", Go, "wait 1", "screen" };
            string[] screens = Screens(At(run, 5, 0, new[] { Story, "wait 3", Go, "wait 1", "screen" }.Concat(rounds).ToArray()));

            // Part 5 is shown in metres with "about". Part 3 is shown as a count of quests.
            Assert.Contains("togoText: m 100 about to go", screens[1]);
            Assert.Contains("togoText: 1 quests to go", screens[2]);
        }

        [Fact]
        public void StartDialogue_PlaysTheFirstRoundOnly()
        {
            using var run = new GameRun();
            // Part 3's start dialogue lasts two lines of two seconds; once heard, the next round has none.
            string output = At(run, 3, 0, Story, "wait 3", Go, "wait 10", Pause, "click PauseWindow.RestartButton_Click", "wait 3", Go, "wait 10");

            // Assert.Single needs exactly one match in the whole log of both rounds.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "Bike Back\\(Clone\\) ended"));
        }

        [Fact]
        public void TheEnding_ThenCredits_UnlocksJapanAndFreePlay()
        {
            using var run = new GameRun();
            // Part 10 at 90%: the last call plays after 6 s. The restart after it shows the
            // ending, then the credits, then the main menu.
            string[] screens = Screens(At(run, 10, 90, Story, "wait 3", Go, "wait 6", "screen", Next, Next, "wait 2", "click GameOverMenu.RestartButton_Click",
                "wait 3", "screen", "wait 3", "click EndingSceneController.Button_Click", "wait 3", "screen", "click CreditsScene.ExitButton_Click", "wait 3",
                Story, "screen", "click MainMenuController.SelectModeButton_Click", "wait 3", "click SelectModeSceneController.JapanVersionButton_Click", "screen"));

            Assert.Contains("Dialog/speakerText: Mother", screens[1]);
            Assert.Contains("Ending/Label: Home at last. The end.", screens[2]);
            Assert.Contains("Credits/Exit Button", screens[3]);
            // Once the story is over, Story opens a location choice that includes Japan.
            Assert.Contains("Choose Location Window/Japan", screens[4]);
            // The same Japan button that was refused before the ending now lets the player in.
            Assert.Contains("messageText: Welcome to Japan!", screens[5]);
        }
    }
}
