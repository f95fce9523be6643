/*
 * Opens the Credits, Info and Update scenes from a subscribed player's main menu and checks their
 * screens and the way back. Run waits 2 s after the menu before running the commands. Part n of
 * the split output is screen n with what the following commands printed. The last test seeds
 * PlayerPrefs.txt before the start, so the game goes to Update on its own.
 */
using System.IO;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Job 16: the Credits, Info and Update scenes.</summary>
    public class ScenesTests
    {
        /// <summary>A subscribed start that registers Ali and reaches the main menu, then the commands; the screens.</summary>
        static string[] Run(GameRun run, params string[] then) => Screens(run.StartSubscribed(MainMenu("Ali", Join(new[] { "wait 2" }, then))));

        [Fact]
        public void Credits_ExitGoesToTheMainMenu()
        {
            using var run = new GameRun();
            string[] screens = Run(run, "click MainMenuController.CreditsButton_Click", "wait 3", "screen", "click CreditsScene.DragStarted",
                "wait 20", "click CreditsScene.ExitButton_Click", "wait 3", "screen");

            Assert.Contains("Credits/Scroll View/Content/Line 0: Motor Runner", screens[1]);
            // No coin balance on the credits screen shows that the menu has gone.
            Assert.DoesNotContain("coinsText", screens[1]);
            Assert.DoesNotContain("Exception", screens[1]);
            // Exiting after the drag loads the main menu, as the output after the first screen
            // prints.
            Assert.Contains("level MainMenu loaded", screens[1]);
            Assert.Contains("MainMenu/User Info Box/usernameTextEN: Ali", screens[2]);
        }

        [Fact]
        public void Credits_LeftSoonAfterLoading_MainMenuComesOnceTheLoadingScreenIsOn()
        {
            using var run = new GameRun();
            string[] screens = Run(run, "click MainMenuController.CreditsButton_Click", "wait 1.2", "click CreditsScene.ExitButton_Click",
                "wait 0.4", "screen", "wait 3", "screen");

            // The credits' loading screen went off 0.7 s before: that is no call to load the menu yet.
            Assert.Contains("Credits/Exit Button", screens[1]);
            Assert.DoesNotContain("MainMenu/", screens[1]);
            Assert.Contains("MainMenu/User Info Box/usernameTextEN: Ali", screens[2]);
        }

        [Fact]
        public void Info_EditsTheStoryPosition()
        {
            using var run = new GameRun();
            string[] screens = Run(run, "click MainMenuController.InfoButton_Click", "wait 3", "screen", "click Slider#1.set_value 40",
                "click InfoScene.ProgressSlider_ValueChanged", "screen", "click InfoScene.ExitButton_Click", "wait 3",
                "click MainMenuController.InfoButton_Click", "wait 3", "screen");

            // Each \\n pair is a backslash and n printed inside the info text; only the final \n
            // ends the line.
            Assert.Contains("Info/infoText: Last User played=Ali\\nUser Level 0\\n\\nStory Node 0, Progress=0\n", screens[1]);
            Assert.Contains("Info/progressText: 40.0", screens[2]);
            // The slider's 40 is kept as a story progress of 0.4, seen after leaving the scene and
            // opening it again.
            Assert.Contains("Story Node 0, Progress=0.4\n", screens[3]);
        }

        [Fact]
        public void FaultyVersion_GoesToUpdate()
        {
            using var run = new GameRun();
            // A saved fvs string listing 129 and 130 sends the start to the Update scene.
            File.WriteAllText(Path.Combine(run.DataPath, "PlayerPrefs.txt"), "s\tfvs\t129, 130\n");
            string[] screens = Run(run, "screen", "click UpdateScene.UpdateButton_Click");

            Assert.Contains("Update/text: This version has a fault.", screens[1]);
            // The update button opens the store link.
            Assert.Contains("OpenURL: https://store.example/app/motor", screens[1]);
        }
    }
}
