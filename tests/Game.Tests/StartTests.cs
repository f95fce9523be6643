/*
 * Runs the whole game through GameRun with scripted commands and checks the dumped screens for the
 * subscription gate, registering and switching players, mode select, the daily reward, gifts,
 * settings and unsubscribing. Each test builds its own GameRun. Most tests then call Start again
 * on the same run, so whatever the first start saved in the run's data folder (PlayerPrefs.txt,
 * billing-owned.txt) is what the restart has to load. StartAsAli is the shared prefix: register,
 * pick normal mode and take the daily reward. Its two screens come before any screen the test
 * appends.
 */
using System.IO;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Jobs 1-4: the subscription gate, players, mode select and main menu, settings.</summary>
    public class StartTests
    {
        /// <summary>A subscribed start that registers Ali and takes the daily reward in the main menu, then the commands.</summary>
        static string StartAsAli(GameRun run, params string[] then) => run.StartSubscribed(Join(new[] { Name("Ali"), Register, Normal, "wait 3", "screen", Ok, "wait 2", "screen" }, then));

        [Fact]
        public void Unpaid_StaysAtTheIntro()
        {
            using var run = new GameRun();
            // Start, unlike StartSubscribed, leaves the daily purchase unpaid. Paging through the
            // intro and pressing OK keeps the subscribe page up, and closing the window still ends
            // on the intro.
            string[] screens = Screens(run.Start("click IntroWindow.NextPage_Click", "click IntroWindow.NextPage_Click",
                "click IntroWindow.OkButton_Clicked", "wait 1", "screen", "click IntroWindow.CloseButton_Click", "wait 3", "screen"));

            // The billing check logs before the first screen dump, so it shows up in screens[0].
            Assert.Contains("billing: purchase of daily_subscription not paid", screens[0]);
            Assert.Contains("Intro Window/text: Subscribe to the daily plan to play.", screens[1]);
            Assert.Contains("lastPageLayout/Label: OK, subscribe", screens[1]);
            // Closing goes to mode select, which sends an unsubscribed player back to the intro.
            Assert.Contains("Intro Window/text: Ride through", screens[2]);
            // No mode select widgets are on screen, so the player was sent back rather than kept
            // at mode select.
            Assert.DoesNotContain("SelectMode/", screens[2]);
        }

        [Fact]
        public void Subscribed_RegisterSelectModeMainMenu_DailyRewardOnceADay()
        {
            using var run = new GameRun();
            string[] screens = Screens(StartAsAli(run));

            Assert.Contains("User Info Box/usernameTextEN: Ali", screens[1]);
            Assert.Contains("Message Box/messageText: Daily reward: 1300 coins", screens[1]);
            // The reward message is up while the coins still read 0. The 1,300 appear only after
            // OK closes the box.
            Assert.Contains("coinsText: 0", screens[1]);
            Assert.Contains("coinsText: 1,300", screens[2]);

            // A restart goes straight to mode select with the same player and coins, and no second reward today.
            screens = Screens(run.Start("screen", Normal, "wait 3", "screen"));
            // The saved player lets the restart skip registration entirely.
            Assert.DoesNotContain("Register Name Window", screens[1]);
            Assert.Contains("SelectMode/Normal Button", screens[1]);
            Assert.Contains("usernameTextEN: Ali", screens[2]);
            Assert.Contains("coinsText: 1,300", screens[2]);
            Assert.DoesNotContain("Daily reward", screens[2]);

            // A last reward late in the year before (a day number past today's) gives today's.
            string prefs = Path.Combine(run.DataPath, "PlayerPrefs.txt"), day = "AlrarenLastReward\t";
            // Worked example: if today is day 100, the saved "AlrarenLastReward\t100" is rewritten
            // to "…\t101". A last-reward day past today's counts as last year, so today's reward
            // is due again.
            File.WriteAllText(prefs, File.ReadAllText(prefs).Replace(day + System.DateTime.Now.DayOfYear, day + (System.DateTime.Now.DayOfYear + 1)));
            Assert.Contains("Daily reward", run.Start(Normal, "wait 3", "screen"));
        }

        [Fact]
        public void RegisterName_EachFaultGivesItsMessage()
        {
            using var run = new GameRun();
            // The new-user window is opened with no name typed, then four tries are made: empty,
            // "Al" (2 letters, under 3), a 16-letter name (over 15), and the name already
            // registered. Screens 3 to 6 follow StartAsAli's two.
            string[] screens = Screens(StartAsAli(run, "click UserInfoBox.ChangeUser_Click", "click UsersListWindow.NewUser_Click", Register, "screen",
                Name("Al"), Register, "screen", Name("Abcdefghijklmnop"), Register, "screen", Name("Ali"), Register, "screen"));

            Assert.Contains("errorText: The name cannot be empty.", screens[3]);
            Assert.Contains("errorText: The name must be at least 3 letters.", screens[4]);
            Assert.Contains("errorText: The name must be at most 15 letters.", screens[5]);
            // A taken name is reported in the message box, not in the window's errorText.
            Assert.Contains("messageText: This name is taken, brother.", screens[6]);

            // After a restart the texts still know the loaded player.
            screens = Screens(run.Start(Normal, "wait 3", "click UserInfoBox.ChangeUser_Click", "click UsersListWindow.NewUser_Click",
                Name("Ali"), Register, "screen"));
            // The duplicate check still sees the player loaded from the saved data.
            Assert.Contains("messageText: This name is taken, brother.", screens[1]);
        }

        [Fact]
        public void Players_KeepTheirOwnCoins()
        {
            using var run = new GameRun();
            // A second player is registered with the gender flag false. The user list is then
            // dumped, and the first user button switches back to the first player.
            string[] screens = Screens(StartAsAli(run, "click UserInfoBox.ChangeUser_Click", "click UsersListWindow.NewUser_Click",
                Name("Sara"), "click RegisterNameWindow.GenderButton_Click false", Register, "wait 1",
                "click UserInfoBox.ChangeUser_Click", "screen", "click UserButton.Button_Click", "wait 3", Normal, "wait 3", "screen"));

            // The new player starts at 0 coins, while the first player still has the 1,300 from
            // the daily reward.
            Assert.Contains("coinsText: 0", screens[3]);
            Assert.Contains("User Button/text: Ali", screens[3]);
            Assert.Contains("User Button(Clone)/text: * Sara", screens[3]);
            Assert.Contains("coinsText: 1,300", screens[4]);

            // After the restart, the player chosen last is the one loaded.
            screens = Screens(run.Start(Normal, "wait 3", "screen"));
            Assert.Contains("usernameTextEN: Ali", screens[1]);
        }

        [Fact]
        public void Gifts_CoinsCollectedWhenTheGiftWindowShows()
        {
            using var run = new GameRun();
            // RecordGift is called before the start, so the gift is waiting when the game loads.
            run.RecordGift(-1, 500);
            string[] screens = Screens(StartAsAli(run, "click MainMenuController.SelectModeButton_Click", "wait 3", Normal, "wait 3",
                "click MainMenuController.PhoneButton_Click", "wait 2", "screen"));

            // 1,300 daily reward + 500 gift = 1,800. The coins are added only once the phone's
            // gift window opens.
            Assert.Contains("coinsText: 1,800", screens[3]);
        }

        [Fact]
        public void Japan_RefusedBeforeTheStoryEnds()
        {
            using var run = new GameRun();
            string[] screens = Screens(run.StartSubscribed(Name("Ali"), Register,
                "click SelectModeSceneController.JapanVersionButton_Click", "screen", Ok, "wait 3", "screen"));

            Assert.Contains("messageText: Japan opens once the story has ended.", screens[1]);
            // After OK the player is still on mode select, with the Japan button shown.
            Assert.Contains("SelectMode/Japan Button", screens[2]);
        }

        [Fact]
        public void Settings_VolumesAndMuteKeptOnThePlayer()
        {
            using var run = new GameRun();
            // The music slider is set to 0.3 and its change handler fired, then mute is switched
            // on. Contact-us only logs an OpenURL with a mailto link.
            string output = StartAsAli(run, "click MainMenuController.SettingButton_Click", "click Slider.set_value 0.3",
                "click VolumeSlider.SliderValue_Change", "click Toggle.set_isOn true", "click SettingsWindow.MuteButton_Click",
                "click SettingsWindow.ContactUs_Click");
            Assert.Contains("OpenURL: mailto:support@motor.example?subject=\"Motor\"", output);

            string[] screens = Screens(run.Start(Normal, "wait 3", "click MainMenuController.SettingButton_Click", "screen"));
            // 0.3 shows as 30%. The dialogue slider was never touched and stays at 100%.
            Assert.Contains("Music Volume/volumeText: 30%", screens[1]);
            Assert.Contains("Dialogue Volume/volumeText: 100%", screens[1]);
            string prefs = File.ReadAllText(Path.Combine(run.DataPath, "PlayerPrefs.txt"));
            // The mute flag is saved under a key built from the player's name, so each player
            // keeps their own.
            Assert.Contains("Ali-mute\t1", prefs);
        }

        [Fact]
        public void Unsubscribe_BackToTheIntro_AndThereAfterARestart()
        {
            using var run = new GameRun();
            string[] screens = Screens(StartAsAli(run, "click MainMenuController.UnsubscribeButton_Click", "click MessageBox.YesButton_Click",
                "wait 2", "screen", Ok, "wait 2", "screen"));

            // The unsubscribe request is logged by the commands after the menu's second dump, so
            // it lands in that chunk.
            Assert.Contains("operator server: /hamrahaval.php?action=unsubscribe", screens[2]);
            Assert.Contains("messageText: Your subscription has ended.", screens[3]);
            Assert.Contains("Intro Window/text: Ride through", screens[4]);

            // The store no longer holds the subscription: a restart with the player stops at the intro.
            File.Delete(Path.Combine(run.DataPath, "billing-owned.txt"));
            screens = Screens(run.Start("wait 1", "screen"));
            Assert.Contains("Intro Window/text: Ride through", screens[1]);
        }
    }
}
