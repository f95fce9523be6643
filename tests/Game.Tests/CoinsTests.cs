using Xunit;

namespace Game.Tests
{
    /// <summary>Job 15: the coins board and window, coin packs through the billing stand-in, free coins, chance eggs.</summary>
    public class CoinsTests
    {
        const string Ok = "click MessageBox.OKButton_Click";

        /// <summary>A subscribed start that registers Ali, takes the daily reward and opens the coins window from the board.</summary>
        static string[] Run(GameRun run, params string[] then)
        {
            run.RecordPurchase();
            var commands = new System.Collections.Generic.List<string> { "type RegisterNameWindow.nameField Ali", "click RegisterNameWindow.OKButton_Click",
                "click SelectModeSceneController.NormalVersionButton_Click", "wait 3", Ok, "wait 2", "click CoinsBoard.PlusButton_Click" };
            commands.AddRange(then);
            return run.Start(commands.ToArray()).Split("== screen ==");
        }

        [Fact]
        public void Dump()
        {
            using var run = new GameRun();
            run.RecordPurchase("coins_1");
            string[] s = Run(run, "click CoinSlot.Clicked", "wait 2", "screen");
            System.IO.File.WriteAllText("/tmp/h9dump.txt", string.Join("== screen ==", s));
        }
    }
}
