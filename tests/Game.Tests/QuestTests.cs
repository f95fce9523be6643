using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Job 12: quests. A new player's three quests (the same each run, the random numbers being
    /// seeded): "Ride 967 m in one game", "Horn 8 times" and "Near miss Pothole 3 times".
    /// </summary>
    public class QuestTests
    {
        const string Horn = "click HUD.HornButton_Click";

        /// <summary>
        /// A subscribed start that registers Sara, moves the story past the tutorial with the main
        /// menu's cheat, starts a round in Tehran past the items-needed window and the start
        /// offers, then the commands; its screens.
        /// </summary>
        static string[] Round(GameRun run, params string[] then) => Play.Round(run, 2, Join(new[] { Offers, "wait 1" }, then));

        [Fact]
        public void FinishedQuest_ShowsTheNotifier_PanelAddsItsXpAndLevel_NewQuestInTheNextRound()
        {
            using var run = new GameRun();
            string[] screens = Round(run, Enumerable.Repeat(Horn, 10).Concat(new[] { "wait 0.5", "screen", "wait 3", "screen", Crash,
                "wait 6", "screen",
                "click NewNicknameWindow.CloseButton_Click", "wait 5", "screen", "click QuestsDonePanel.SkipNextButton_Click", "wait 1", "screen",
                "click GameOverMenu.RestartButton_Click", "wait 3", ItemsNeeded, "wait 1", Offers, "wait 1", Pause, "screen" }).ToArray());

            Assert.Contains("Quest Done Notifier/descText: Horn 8 times", screens[1]);
            // Done at 8, it counts no more: no second notice, one quest in the round.
            Assert.DoesNotContain("Quest Done Notifier", screens[2]);
            Assert.Contains("Quests Done/Lines/Quest 2/myText: Horn 8 times", screens[3]);
            Assert.Contains("Quests Done/Nickname: - Learner -", screens[3]);
            // 50 XP reach the 50 points of the next nickname.
            Assert.Contains("New Nickname/nicknameText: Rider", screens[3]);
            Assert.Contains("Quests Done/Nickname: - Rider -", screens[4]);
            Assert.Contains("Quests Done/Lines/Quest 1/myText: Ride 967 m in one game", screens[4]);
            Assert.Contains("Quests Done/Lines/Quest 3/myText: Near miss Pothole 3 times", screens[4]);
            // The finished quest's slot gets a new one, which the next round's pause window shows.
            string newQuest = Regex.Match(screens[4], @"Quests Done/Lines/Quest 2/myText: (.+)").Groups[1].Value;
            Assert.NotEqual("Horn 8 times", newQuest);
            Assert.Contains("Game Over/Quests: 1", screens[5]);
            Assert.Contains("Pause Window/Quest 2/descText: " + newQuest, screens[6]);
            string prefs = File.ReadAllText(Path.Combine(run.DataPath, "PlayerPrefs.txt"));
            Assert.Contains("Sara-xp\t50", prefs);
            Assert.Contains("Sara-level\t1", prefs);
        }

        [Fact]
        public void Progress_CountsOnlyItsType_KeptPerPlayerAcrossARestart_OneGameQuestStartsAgain()
        {
            using var run = new GameRun();
            string[] screens = Round(run, Enumerable.Repeat(Horn, 7).Prepend("wait 3").Concat(new[] { Pause, "screen", "click PauseWindow.ResumeButton_Click",
                Crash, "wait 6", "click GameOverMenu.MainMenuButton_Click", "wait 3",
                "click UserInfoBox.ChangeUser_Click", "click UsersListWindow.NewUser_Click", Name("Ali"), Register, "wait 1" }).ToArray());
            // Horns count for the horn quest, metres for the ride, neither for the near misses.
            Assert.Contains("Pause Window/Quest 2/toGoText: (1 to go)", screens[1]);
            Assert.DoesNotContain("Pause Window/Quest 3/toGoText", screens[1]);
            int distanceLeft = int.Parse(Regex.Match(screens[1], @"Quest 1/toGoText: \((\d+) m to go\)").Groups[1].Value);

            // A restart with Ali, then back to Sara (the first in the list).
            screens = Screens(run.Start(Join(new[] { Normal, "wait 3", "click UserInfoBox.ChangeUser_Click", "click UserButton.Button_Click", "wait 3", Normal, "wait 3" },
                StartIn(2), new[] { Offers, "wait 1", Pause, "screen" })));
            Assert.Contains("Pause Window/Quest 2/toGoText: (1 to go)", screens[1]);
            // The one-game ride starts again from nothing.
            Match oneGame = Regex.Match(screens[1], @"Quest 1/toGoText: \((\d+) m to go\)");
            Assert.True(!oneGame.Success || int.Parse(oneGame.Groups[1].Value) > distanceLeft);
        }
    }
}
