/*
 * Drives the coins window end to end through GameRun and checks what the printed screens show.
 * Each test starts a subscribed player whose daily reward leaves 1,300 coins, opens the window
 * from the board's plus button, runs its commands and splits the output on the screen marker. Part
 * 0 is what printed before the first screen; part n is screen n with what the commands after it
 * printed. Saved data is either seeded before the start, through RecordPurchase or a prefs file,
 * or read back afterwards from PlayerPrefs.txt.
 */
using System.Globalization;
using System.IO;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Job 15: the coins board and window, coin packs through the billing stand-in, free coins, chance eggs.</summary>
    public class CoinsTests
    {
        /// <summary>A subscribed start that registers Ali (1,300 coins of daily reward) and opens the coins window from the board, then the commands; the screens.</summary>
        static string[] Run(GameRun run, params string[] then) => Screens(run.StartSubscribed(MainMenu("Ali", Join(new[] { "wait 2", "click CoinsBoard.PlusButton_Click" }, then))));

        [Fact]
        public void UnpaidPack_CreditsNothing()
        {
            using var run = new GameRun();
            // With no purchase recorded for coins_1 the store answers unpaid, so the slot still
            // offers its 1,000 coins and the balance stays at the reward's 1,300.
            string[] screens = Run(run, "click CoinSlot.Clicked", "wait 2", "screen");

            Assert.Contains("billing: purchase of coins_1 not paid", screens[0]);
            Assert.Contains("Coin Slot 0/coinsText: 1,000 coins", screens[1]);
            // The trailing newline keeps a longer figure that starts with 1,300 from matching.
            Assert.Contains("coinsText: 1,300\n", screens[1]);
        }

        [Fact]
        public void RecordedPack_CreditsItsCoinsOnce_RemovesAds()
        {
            using var run = new GameRun();
            // RecordPurchase writes to the same DataPath in a load context of its own, so the
            // purchase is waiting when the game starts.
            run.RecordPurchase("coins_1");
            string[] screens = Run(run, "click CoinSlot.Clicked", "wait 2", "screen", "click CoinsBoard.PlusButton_Click", "click CoinSlot.Clicked", "wait 2", "screen");

            // CoinsK is 1: the pack's own 1,000 coins, the window closed.
            Assert.Contains("billing: purchase of coins_1 delivered", screens[0]);
            // 1,300 from the reward plus the pack's 1,000 gives 2,300.
            Assert.Contains("coinsText: 2,300\n", screens[1]);
            Assert.DoesNotContain("Coin Slot", screens[1]);
            // The saved int ads set to 1 is the mark the pack leaves for removed ads.
            Assert.Contains("i\tads\t1", File.ReadAllText(Path.Combine(run.DataPath, "PlayerPrefs.txt")));
            // Bought again, it is not paid: nothing more.
            Assert.Contains("billing: purchase of coins_1 not paid", screens[1]);
            // The balance after the second, unpaid tap is still 1,300 plus one pack.
            Assert.Contains("coinsText: 2,300\n", screens[2]);
        }

        [Fact]
        public void FreeLinkRow_PaysOnceOnResume()
        {
            using var run = new GameRun();
            string[] screens = Run(run, "click MoreCoinsWindow.TabButton_Click 1", "click FreeCoinSlot.Click", "screen", Ok, "wait 2", "screen",
                "click FreeCoinSlot.Click", "screen");

            // The first free row opens its link before the first screen, and the thanks message is
            // already up when that screen is taken.
            Assert.Contains("OpenURL: https://instagram.example/motor", screens[0]);
            Assert.Contains("messageText: Thanks for following us!", screens[1]);
            // Confirming the message pays 300, so 1,300 becomes 1,600.
            Assert.Contains("coinsText: 1,600\n", screens[2]);
            // A second tap on the same row only shows the already-got message.
            Assert.Contains("messageText: You already got these coins.", screens[3]);
        }

        [Fact]
        public void VideoAndUpdateRows_PayNotOnResume()
        {
            using var run = new GameRun();
            string[] screens = Run(run, "click MoreCoinsWindow.TabButton_Click 1", "click FreeCoinSlot#2.Click", "click FreeCoinSlot#3.Click", "wait 1", "screen");

            // No video ad is there to watch, and no newer version is known online.
            Assert.Contains("ads: no video ad to show", screens[0]);
            Assert.Contains("OpenURL: https://store.example/app/motor", screens[0]);
            // Neither row raises a message or changes the balance.
            Assert.DoesNotContain("messageText", screens[1]);
            Assert.Contains("coinsText: 1,300\n", screens[1]);
        }

        [Fact]
        public void NewerVersionThanLastPlayed_PaysTheUpdateReward()
        {
            using var run = new GameRun();
            // Seeds the saved int lvp with 129 before the start, so the update reward shows once
            // the coins window closes.
            File.WriteAllText(Path.Combine(run.DataPath, "PlayerPrefs.txt"), "i\tlvp\t129\n");
            string[] screens = Run(run, "click MoreCoinsWindow.CloseButton_Click", Ok, "wait 2", "screen");

            // Confirming the update message pays 500, so 1,300 becomes 1,800.
            Assert.Contains("coinsText: 1,800\n", screens[1]);
        }

        [Fact]
        public void OnlineVersionWithADot_ReadTheSameOnACommaDecimalPhone()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under fr-FR the decimal separator is a comma, so reading "130.5" with the current
            // culture would not give 130.5.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                using var run = new GameRun();
                string[] screens = Run(run, "click GameController.set_CurrentOnlineVersion 130.5", "click MoreCoinsWindow.TabButton_Click 1",
                    "click FreeCoinsMenu.SuccessfullyDone UpdateTheGame", "screen");

                // 130.5 is newer than this build's 130, so the update row pays.
                Assert.Contains("messageText: Thanks for updating the game!", screens[1]);
            }
            finally
            {
                // Restores the culture even when an assert fails, so later code on this thread
                // parses as before.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TappedChanceEgg_BreaksInFront()
        {
            using var run = new GameRun();
            string[] screens = Run(run, "click MoreCoinsWindow.TabButton_Click 2", "click ChanceEgg#0.Button_Clicked", "screen", "wait 1.5", "screen");

            // Because . does not match a newline, the three label lines must follow one another in
            // this order, with egg 0 now listed after eggs 1 and 2.
            Assert.Matches("Egg 1/Label: Egg\n.*Egg 2/Label: Egg\n.*Egg 0/Label: Egg", screens[1]);
            // After 1.5 s the tapped egg is gone while egg 1 stays.
            Assert.DoesNotContain("Egg 0/", screens[2]);
            Assert.Contains("Egg 1/", screens[2]);
        }
    }
}
