using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Game.Tests
{
    /// <summary>The commands, preludes and screen splitting the test files share.</summary>
    static class Play
    {
        public const string Register = "click RegisterNameWindow.OKButton_Click";
        public const string Normal = "click SelectModeSceneController.NormalVersionButton_Click";
        public const string Ok = "click MessageBox.OKButton_Click";
        public const string Story = "click MainMenuController.StartStory_Click";
        public const string Go = "click StartOffersWindow.LetsGoButton_Click";
        public const string Offers = "click StartOffersWindow.CloseButton_Click";
        public const string ItemsNeeded = "click StoryItemsNeededWindow.CloseButton_Click";
        public const string Crash = "click HUD.CrashButton_Click";
        public const string Pause = "click HUD.PauseButton_Click";

        /// <summary>Types the name into the register window.</summary>
        public static string Name(string name) => "type RegisterNameWindow.nameField " + name;

        /// <summary>The main menu's cheat back to story node 7, past the tutorial, confirmed.</summary>
        public static readonly string[] PastTutorial = { "click MainMenuController.Cheat_Click 2", "click MainMenuController.Cheat_Click 2",
            "click MainMenuController.Cheat_Click 2", "click MainMenuController.Cheat_Click 2", "click MainMenuController.Cheat_Click 2",
            "click MessageBox.YesButton_Click", Ok };

        /// <summary>Each part holds a screen and what the commands after it printed.</summary>
        public static string[] Screens(string output) => output.Split("== screen ==");

        public static int Number(string screen, string pattern) => int.Parse(Regex.Match(screen, pattern).Groups[1].Value.Replace(",", ""));

        public static string[] Join(params string[][] parts)
        {
            var all = new List<string>();
            foreach (string[] part in parts)
            {
                all.AddRange(part);
            }
            return all.ToArray();
        }

        /// <summary>Behind the gate: registers the name, picks Normal mode and closes the daily reward (1300 coins) in the main menu, then the commands.</summary>
        public static string[] MainMenu(string name, params string[] then) => Join(new[] { Name(name), Register, Normal, "wait 3", Ok }, then);

        /// <summary>Starts a round in a city from the main menu (1 Jade Shomaal, 2 Tehran ... 6 Japan) and closes the story's items-needed window, leaving the start offers open.</summary>
        public static string[] StartIn(int city) => new[] { "click MainMenuController.StartButton_Click " + city, "wait 3", ItemsNeeded, "wait 1" };

        /// <summary>
        /// A subscribed start that registers Sara, takes the daily reward, moves the story past the tutorial with the
        /// main menu's cheat, starts a round in the city past the items-needed window, then the commands; its screens.
        /// </summary>
        public static string[] Round(GameRun run, int city, params string[] then) => Screens(run.StartSubscribed(MainMenu("Sara", Join(PastTutorial, StartIn(city), then))));
    }
}
