/*
 * Checks the name keyboard and operator billing handlers of GameController by invoking them
 * directly through click and type commands on a subscribed start. Run keeps only the log from the
 * first prompt on and splits it on the screen marker. s[0] runs from the first command to the
 * first screen, and s[n] is screen n with what the commands after it printed. Paid records the
 * daily subscription before returning the run, which each test then disposes through using. One
 * test starts the game twice on the same DataPath to see what a restart keeps.
 */
using System;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 17: the name keyboard and operator billing of GameController.cs, behind the gate.</summary>
    public class KeyboardTests
    {
        // The game's log after the gate, and the text of each "screen" in it.
        static string[] Run(GameRun run, params string[] commands)
        {
            string log = run.Start(commands);
            // Dropping everything before the first "> " leaves out what the start prints before
            // the commands; with no prompt at all IndexOf gives -1 and Substring throws.
            return log.Substring(log.IndexOf("> ", StringComparison.Ordinal)).Split("== screen ==");
        }

        static GameRun Paid()
        {
            GameRun run = new GameRun();
            run.RecordPurchase();
            return run;
        }

        [Fact]
        public void LanguageAndCaseHandlersShowTheirKeys()
        {
            using GameRun run = Paid();
            string[] s = Run(run, "click GameController.UserCreation", "click GameController.Language_Chenge_Hezzi", "screen",
                "click GameController.Language_Chenge_English", "click GameController.Start_Uper_Keyboard_Down", "screen",
                "click GameController.Start_Uper_Keyboard_Down_UperC", "click GameController.SaveUser", "click GameController.Save", "screen");
            // The Hezzi handler brings up the Farsi keys alone.
            Assert.Contains("Farsi Alphabet/ا/Label: ا", s[1]);
            Assert.DoesNotContain("English Alphabet", s[1]);
            // English shows only the lower-case English keys, even after the upper-case keyboard
            // handler ran.
            Assert.Contains("English Alphabet/_lowerC/q/Label: q", s[2]);
            Assert.DoesNotContain("Farsi Alphabet", s[2]);
            Assert.DoesNotContain("_upperC", s[2]);
            // Saved in English, Save takes the English keys back to lower case.
            Assert.Contains("English Alphabet/_lowerC/q/Label: q", s[3]);
            Assert.DoesNotContain("_upperC", s[3]);
        }

        [Fact]
        public void UsernameCheckShowsEachMessageForAWhile()
        {
            using GameRun run = Paid();
            // A type command with no text clears the name field, so the first check asks for a
            // name.
            string[] s = Run(run, "click GameController.CreateCountry 0", "click GameController.LoadObscuredUser کودک",
                "type GameController.nameText", "click GameController.UsernameCheck", "screen", "wait 3.5", "screen",
                "type GameController.nameText Ali", "click GameController.UsernameCheck", "screen",
                "type GameController.nameText کودک", "click GameController.UsernameCheck", "screen");
            Assert.Contains("Please type a name.", s[1]);
            // After 3.5 s that message has gone.
            Assert.DoesNotContain("Please type a name.", s[2]);
            Assert.Contains("Name saved.", s[3]);
            Assert.DoesNotContain("This is already your name.", s[3]);
            // Typing the loaded obscured name back draws the already-your-name message.
            Assert.Contains("This is already your name.", s[4]);
        }

        [Fact]
        public void ObscuredUserAndCopiedNameSurviveARestart()
        {
            using GameRun run = Paid();
            // The first start loads the obscured user and copies its name; the second start, on
            // the same data, loads it again and saves.
            run.Start("click GameController.CreateCountry 0", "click GameController.LoadObscuredUser کودک",
                "click SelectModeSceneController.NormalVersionButton_Click", "wait 2", "click GameController.CopyName");
            string[] s = Run(run, "click GameController.LoadObscuredUser کودک", "click GameController.SaveUser");
            // Carriage returns are removed so the four printed lines match whatever line ending
            // the output uses.
            Assert.Contains("SaveUser\n10\n100\n1555\n", s[0].Replace("\r", ""));
        }

        [Fact]
        public void OperatorSubscriptionIsNeverGranted()
        {
            using GameRun run = Paid();
            string[] s = Run(run, "click GameController.UserCreation", "click GameController.Subscribe 0", "wait 1", "screen",
                "type GameController.ConfirmText 1234", "click HamrahAval.ConfirmCode", "wait 1", "screen",
                "click GameController.Subscribe 0", "wait 1", "type GameController.PuConfirmText 1234", "click GameController.ConfirmPUCode", "wait 1", "screen",
                "click GameController.Language_Chenge_English", "click GameController.Subscribe 2", "screen");
            // The first subscription asks for a code and takes none.
            Assert.Contains("action=subscribe", s[0]);
            // Confirming the code brings its panel and the wait panel, and the server answers with
            // status 500.
            Assert.Contains("ConfirmCodePanel/ConfirmLable", s[1]);
            Assert.Contains("WaitPanel", s[1]);
            Assert.Contains("\"Status\": 500", s[1]);
            Assert.Contains("ConfirmCodePanel/ConfirmLable", s[2]);
            Assert.DoesNotContain("WaitPanel", s[2]);
            // The code set FirstTime off, so the next one buys a pack, whose code is refused too.
            Assert.Contains("action=purchase", s[2]);
            // "Try Again" shows that the pack's code was refused.
            Assert.Contains("Try Again", s[2]);
            Assert.Contains("PuConfirmCodePanel/PuConfirmLable", s[3]);
            // In English it goes through the store, which answers unpaid.
            Assert.Contains("not paid", s[3]);
            // The English store path leaves no wait panel up.
            Assert.DoesNotContain("WaitPanel", s[4]);
            // Across all parts the active players text never appears, so no subscription was
            // granted.
            Assert.DoesNotContain("Your Active Players", string.Concat(s));
        }

        [Fact]
        public void ServerErrorsOnConfirmationCloseTheWaitAndGrantNothing()
        {
            using GameRun run = Paid();
            // A code of 1&action=none changes the action sent with the confirmation; the server
            // answers Unconfirmed, and later 404 Not Found.
            string[] s = Run(run, "click GameController.UserCreation", "click GameController.Subscribe 0", "wait 1",
                "type GameController.ConfirmText 1&action=none", "click HamrahAval.ConfirmCode", "wait 1", "screen",
                "click GameController.PuSend", "wait 1", "type GameController.PuConfirmText 1&action=none",
                "click GameController.ConfirmPUCode", "wait 1", "screen");
            Assert.Contains("Unconfirmed", s[0]);
            // After the failed confirmation both the confirm panel and the wait panel are closed.
            Assert.DoesNotContain("ConfirmCodePanel/", s[1]);
            Assert.DoesNotContain("WaitPanel", s[1]);
            Assert.Contains("404 Not Found", s[1]);
            Assert.DoesNotContain("WaitPanel", s[2]);
            Assert.DoesNotContain("PuConfirmCodePanel/", s[2]);
            // Neither confirmation grants the subscription.
            Assert.DoesNotContain("Your Active Players", string.Concat(s));
        }
    }
}
