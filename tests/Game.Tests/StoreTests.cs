/*
 * Store runs: every test registers a player who gets the 1,300-coin daily reward, opens a store
 * category through InStore, and clicks slots. It then checks coins, slot overlays, and the hero or
 * bike shown in the store or in the next round. The consts and helpers build command strings.
 * Slot(n) clicks StoreSlot#n, and the test expectations show a first click buying a locked item
 * and a second selecting it. OnInstalments takes Bike 2 on the six payments offered by default and
 * selects it. Restarts on the same run check what was saved. The instalment tests chain ToRound
 * and Crashed so each round's game over can ask for a payment.
 */
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>Jobs 13 and 14: the store (buy, select, wear, bike colours) and instalments.</summary>
    public class StoreTests
    {
        const string Store = "click MainMenuController.StoreButton_Click";
        const string Close = "click StoreController.CloseButton_Click";

        static string Category(int category) => "click StoreController.CategoryButton_Click " + category;

        /// <summary>
        /// For example, Slot(3, "MorgageButton_Clicked") gives "click
        /// StoreSlot#3.MorgageButton_Clicked". It defaults to the plain buy-or-select click.
        /// </summary>
        static string Slot(int n, string method = "Button_Clicked") => "click StoreSlot#" + n + "." + method;

        static readonly string[] ToRound = { "click MainMenuController.StartButton_Click 2", "wait 3" };
        /// <summary>
        /// The crash, then 5 seconds for the game over screen and any instalment window to appear.
        /// </summary>
        static readonly string[] Crashed = { Crash, "wait 5" };
        /// <summary>
        /// Opens the instalment window on slot 1, accepts the default terms, selects the bike so
        /// the round rides it, then closes the store.
        /// </summary>
        static readonly string[] OnInstalments = { Slot(1, "MorgageButton_Clicked"), "click MorgageWindow.OKButton_Click", Slot(1), Close, "wait 2" };

        /// <summary>
        /// Reads the balance with its thousands separators (for example "1,050") so tests can do
        /// arithmetic on coins before and after a payment.
        /// </summary>
        static int Coins(string screen) => Number(screen, @"coinsText: ([\d,]+)");

        /// <summary>A subscribed start that registers Ali (1,300 coins, the daily reward) and opens a store category, then the commands.</summary>
        static string[] InStore(GameRun run, int category, params string[] then) => Screens(run.StartSubscribed(MainMenu("Ali", Join(new[] { Store, "wait 2", Category(category), "wait 2" }, then))));

        [Fact]
        public void BuyAndSelectAShirt_WornOnTheHeroOfTheNextRound()
        {
            using var run = new GameRun();
            // The first Slot(1) buys the shirt and the second selects it. The round is then
            // started so the worn item can be checked on the rider.
            string[] screens = InStore(run, 2, Slot(1), "wait 1", "screen", Slot(1), "screen", Close, "wait 2", "click MainMenuController.StartButton_Click 2", "wait 5", "screen");

            // 1,300 − 800 = 500 is the shirt's price. Bought but not yet selected, the hero
            // preview still wears the white shirt.
            Assert.Contains("coinsText: 800", screens[1]);
            Assert.DoesNotContain("Slot 1/lockOverlay", screens[1]);
            Assert.Contains("2-Clothes/Hero/kamar/White shirt Weist: White shirt", screens[1]);
            Assert.Contains("Slot 1/selectedOverlay: Selected", screens[2]);
            // Selecting the shirt changes the preview right away.
            Assert.Contains("2-Clothes/Hero/kamar/Red shirt Weist: Red shirt", screens[2]);
            Assert.Contains("Rider/kamar/Red shirt Weist: Red shirt", screens[3]);

            // The restart checks that both the lower balance and the selection were saved.
            screens = Screens(run.Start(Normal, "wait 3", Store, "wait 2", Category(2), "wait 2", "screen"));
            Assert.Contains("coinsText: 800", screens[1]);
            Assert.Contains("Slot 1/selectedOverlay: Selected", screens[1]);
        }

        [Fact]
        public void ShortOfCoins_Refused_FreeItem_TakenForNothing()
        {
            using var run = new GameRun();
            // Slot 16 of category 5 costs 60,000, far more than the 1,300 held. Category 0 then
            // tests the free "Shaved" item with a buy click and a select click.
            string[] screens = InStore(run, 5, Slot(16), "wait 1", "screen", "click MoreCoinsWindow.CloseButton_Click", Category(0), "wait 2", "screen",
                Slot(1), Slot(1), "wait 1", "screen");

            // The refusal is logged before the first dump. The More Coins window opens, the
            // balance is unchanged and the slot stays locked.
            Assert.Contains("not enough coins: 1300 of 60000", screens[0]);
            Assert.Contains("More Coins Window/", screens[1]);
            Assert.Contains("coinsText: 1,300", screens[1]);
            Assert.Contains("Slot 16/lockOverlay: Locked", screens[1]);

            // "Shaved" costs nothing: open before it is taken, and selecting it takes the hair off.
            Assert.Contains("Slot 1/titleText: Shaved", screens[2]);
            Assert.DoesNotContain("Slot 1/lockOverlay", screens[2]);
            // Taking the item alone does not change the hero: the short hair is still on until it
            // is selected.
            Assert.Contains("3-BarberShop/Hero/mo/Short hair Head: Short hair", screens[2]);
            Assert.Contains("Slot 1/selectedOverlay: Selected", screens[3]);
            Assert.Contains("coinsText: 1,300", screens[3]);
            Assert.DoesNotContain("Short hair Head", screens[3]);
        }

        [Fact]
        public void BikeColours_OwnedPerBike_KeptAfterARestart()
        {
            using var run = new GameRun();
            // ColorSlot#1 costs 300, so 1,300 becomes 1,000. Switching to colour 0 and back costs
            // nothing. Slot(1) twice buys Bike 2 for 1,000, leaving 0, and selects it.
            string[] screens = InStore(run, 5, "click ColorSlot#1.Button_Clicked", "wait 1", "screen", "click ColorSlot#0.Button_Clicked", "click ColorSlot#1.Button_Clicked", "wait 1", "screen",
                Slot(1), Slot(1), "wait 1", "screen");

            Assert.Contains("coinsText: 1,000", screens[1]);
            Assert.Contains("Color1/selectedOverlay: Selected", screens[1]);
            Assert.DoesNotContain("Color1/lockOverlay", screens[1]);
            // Owned colours are selected again without paying.
            Assert.Contains("coinsText: 1,000", screens[2]);
            Assert.Contains("Color1/selectedOverlay: Selected", screens[2]);
            // Bike 2 (1,000 coins) has its own colours: red is locked there.
            Assert.Contains("coinsText: 0", screens[3]);
            Assert.Contains("Bike 2(Clone)/Plate: Bike 2", screens[3]);
            Assert.Contains("Color1/lockOverlay: Locked", screens[3]);

            // After the restart, Slot(0) goes back to Bike 1 to check that its bought colour is
            // still owned and selected.
            screens = Screens(run.Start(Normal, "wait 3", Store, "wait 2", Category(5), "wait 2", Slot(0), "wait 1", "screen"));
            Assert.Contains("Bike 1(Clone)/Plate: Bike 1", screens[1]);
            Assert.Contains("Color1/selectedOverlay: Selected", screens[1]);
            Assert.DoesNotContain("Color1/lockOverlay", screens[1]);
        }

        [Fact]
        public void Instalments_Sums_PayOne_PayAll()
        {
            using var run = new GameRun();
            // Bike 2, 1,000 coins: a quarter down, and one more payment than the six offered.
            string[] screens = InStore(run, 5, Slot(1, "MorgageButton_Clicked"), "click DigitBox#3.UpButton_Click", "screen", "click MorgageWindow.OKButton_Click",
                Category(5), "wait 1", "screen", Slot(2, "MorgageButton_Clicked"), "click CurrentMorgageItemWindow.PayButton_Click", Slot(2, "MorgageButton_Clicked"), "wait 1",
                "screen", "click CurrentMorgageItemWindow.PayAllButton_Click", Category(5), "wait 1", "screen");

            // Worked example: Bike 2 costs 1,000, and a quarter down (250) leaves 750. 750 × 1.21
            // = 907.5, shown as 908. DigitBox#3's up button raises the count from six to seven,
            // and 908 / 7 ≈ 129.7, shown as 129.
            Assert.Contains("statsText: 750 coins left + 21% interest = 908 coins", screens[1]);
            Assert.Contains("shortResultText: 7 payments of 129 coins", screens[1]);
            // 1,300 − 250 down = 1,050. The bike is usable right away, with seven payments left.
            Assert.Contains("coinsText: 1,050", screens[2]);
            Assert.Contains("Slot 1/morgageOverlay/morgageText: 7 payments left", screens[2]);
            Assert.DoesNotContain("Slot 1/lockOverlay", screens[2]);
            // Paying one instalment: 1,050 − 129 = 921, leaving 6 × 129 = 774.
            Assert.Contains("coinsText: 921", screens[3]);
            Assert.Contains("descText: 6 payments of 129 coins left, 774 coins in all", screens[3]);
            // Paying all: 921 − 774 = 147. Once paid off, the instalment overlay is gone and the
            // bike stays unlocked.
            Assert.Contains("coinsText: 147", screens[4]);
            Assert.DoesNotContain("Slot 1/morgageOverlay", screens[4]);
            Assert.DoesNotContain("Slot 1/lockOverlay", screens[4]);
        }

        [Fact]
        public void BikeOnInstalments_PaidOffOverRounds()
        {
            using var run = new GameRun();
            // Bike 2 on the six instalments offered; each round's game over asks for one.
            string[] screens = InStore(run, 5, Join(OnInstalments, ToRound, Crashed, new[] { "screen", "click PayMorgageWindow.PayButton_Click", "wait 1", "screen",
                "click GameOverMenu.RestartButton_Click", "wait 3" }, Crashed, new[] { "screen", "click PayMorgageWindow.PayAllButton_Click", "wait 1", "screen" }));

            Assert.Contains("Bike 2(Clone)/Plate: Bike 2", screens[1]);
            // On the default six payments, the plan is 6 × 147 = 882.
            Assert.Contains("Pay Instalment/descText: 6 payments of 147 coins left, 882 coins in all", screens[1]);
            Assert.Equal(Coins(screens[1]) - 147, Coins(screens[2]));
            // After paying, the HUD counts down to the next instalment one round away.
            Assert.Contains("Instalment/roundsText: 1 rounds to the next instalment", screens[2]);
            Assert.Contains("Pay Instalment/descText: 5 payments of 147 coins left, 735 coins in all", screens[3]);
            // At the second game over, 5 × 147 = 735 remain, and pay-all takes exactly that. The
            // instalment HUD then disappears.
            Assert.Equal(Coins(screens[3]) - 735, Coins(screens[4]));
            Assert.Contains("Game Over/Label", screens[4]);
            Assert.DoesNotContain("Instalment/roundsText", screens[4]);
        }

        [Fact]
        public void OverdueInstalment_TakesTheItemBackUntilPaid()
        {
            using var run = new GameRun();
            // The first instalment is left unpaid: overdue after the second round, the bike is gone at the third's start.
            string[] screens = InStore(run, 5, Join(OnInstalments, ToRound, Crashed, new[] { "click PayMorgageWindow.CloseButton_Click", "click GameOverMenu.RestartButton_Click",
                "wait 3" }, Crashed, new[] { "screen", "click GameOverMenu.RestartButton_Click", "wait 3", "screen", Pause,
                "click PauseWindow.StoreButton_Click", "wait 3", Category(5), "wait 2", Slot(1), "wait 1", "screen", "click CurrentMorgageItemWindow.PayButton_Click",
                Category(5), Slot(1), "wait 1", "screen" }));

            Assert.Contains("Bike 2(Clone)/Plate: Bike 2", screens[1]);
            // Once overdue, the HUD says so and no pay window is offered at game over.
            Assert.Contains("Instalment/roundsText: Instalment overdue", screens[1]);
            Assert.DoesNotContain("Pay Instalment/", screens[1]);
            Assert.Contains("Bike 1(Clone)/Plate: Bike 1", screens[2]);
            // The store falls back to Bike 1 and locks Bike 2 until the overdue payment is made.
            Assert.Contains("Slot 0/selectedOverlay: Selected", screens[3]);
            Assert.Contains("Slot 1/lockMorgageOverlay: Locked: instalment overdue", screens[3]);
            Assert.Contains("payOverDuePaymentLayout: Your instalment is overdue", screens[3]);
            Assert.Contains("Slot 1/selectedOverlay: Selected", screens[4]);
            // Paying one of the six reopens the bike with 5 left, and selecting it puts it back in
            // the preview.
            Assert.Contains("Slot 1/morgageOverlay/morgageText: 5 payments left", screens[4]);
            Assert.Contains("1-Bikes/Bike Parent/Bike 2(Clone)/Plate: Bike 2", screens[4]);
        }
    }
}
