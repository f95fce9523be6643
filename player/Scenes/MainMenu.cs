/*
 * Builds the MainMenu scene: a MainMenuController whose windows, buttons and texts are all created
 * as children of its object and assigned to its fields. The settings and location windows use
 * Loader.Window, so each acts on its own object. The free-play city list, its slots and its
 * sprites share one index. Each game mode is a labelled button listed under its GameMode name.
 */
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "MainMenu" scene: the menu with its settings window (three volume sliders and mute),
    /// the location window of free play, the gift window, the subscribe and unsubscribe buttons,
    /// an item group a game mode, its texts, and the player's name box.
    /// </summary>
    static class MainMenu
    {
        [SceneBuilder("MainMenu")]
        static void BuildMainMenu()
        {
            MainMenuController menu = Build.Add<MainMenuController>(Build.Go("MainMenu"));
            menu.scene = Scenes.MainMenu;
            Transform t = menu.transform;

            // All three sliders are children of the settings window. versionStringFormat puts the
            // version at {0}.
            SettingsWindow settings = Loader.Window<SettingsWindow>("Settings Window", t);
            settings.musicVolume = Build.Ui<VolumeSlider>("Music Volume", settings.transform);
            settings.dialogsVolume = Build.Ui<VolumeSlider>("Dialogue Volume", settings.transform);
            settings.otherSFXVolume = Build.Ui<VolumeSlider>("Sound Volume", settings.transform);
            settings.versionStringFormat = "Version {0}";
            menu.settingsWindow = settings;

            ChooseLocationWindow locations = Loader.Window<ChooseLocationWindow>("Choose Location Window", t);
            // slots, environments and titles share one index: slot i, sprite i and title i all
            // belong to city i. titles is the cities array itself, not a copy.
            string[] cities = { "Jade Shomaal", "Tehran", "Raamsar", "Autobaan", "Isfahan", "Japan" };
            locations.slots = new EnvironmentSlot[cities.Length];
            locations.environments = new Sprite[cities.Length];
            for (int i = 0; i < cities.Length; i++)
            {
                locations.slots[i] = Build.Ui<EnvironmentSlot>(cities[i], locations.transform);
                locations.environments[i] = new Sprite { name = cities[i] };
            }
            locations.titles = cities;
            menu.chooseLocationWindow = locations;

            // The gift window gets a "Gifts" caption inside it.
            menu.fetchGiftsWindow = Build.Ui<SytaVel.FetchGifts>("Gifts Window", t);
            Loader.Label("Gifts", menu.fetchGiftsWindow.transform);

            menu.modeItems = new MainMenuController.ModeItems[3];
            string[] modes = { "Story", "Moharram", "Japan story" };
            for (int i = 0; i < modes.Length; i++)
            {
                GameObject item = Build.Go(modes[i] + " Button", t);
                Loader.Label(modes[i], item.transform);
                // The entry name is GameMode value i as text, so the entries line up only if
                // GameMode's first three values come in this order. A value GameMode lacks would
                // print as its number, such as "2".
                menu.modeItems[i] = new MainMenuController.ModeItems { name = ((GameMode)i).ToString(), gameobjects = new[] { item } };
            }
            // Setting an empty array means the menu has no unlock windows at all, rather than a
            // null field.
            menu.unlockWindows = new WindowBase[0];

            // The labels go under the buttons and the hidden-section object the controller already
            // holds, so those must exist before this point.
            Loader.Label("Subscribe", menu.subscribeButton.transform);
            Loader.Label("Unsubscribe", menu.unsubscribeButton.transform);
            Loader.Label("Hidden section", menu.hiddenSectionGameObject.transform);
            // The several-days format takes the day count at {0} and the coins at {1}. For
            // example, 3 and 90 give "Rewards of 3 days: 90 coins".
            menu.dailyRewardTextFormat = "Rewards of {0} days: {1} coins";
            menu.dailyRewardTextFormatOneDay = "Daily reward: {0} coins";
            menu.unsubscribeErrorFormat = "Could not unsubscribe: {0}";
            menu.rateMessage = "Please rate the game.";
            menu.testOnString = "Test mode on";
            menu.testOffString = "Test mode off";
            menu.positionInStory = "Story position: {0}";
            // These two texts are the reply and the question of the main menu's cheat that moves
            // the player back to the start of section 2.
            menu.youAreBackToBeginingOfSection2 = "You are back at the start of section 2.";
            menu.doYouWantToFixPositionInStory = "Go back to the start of section 2?";

            // The name box is created as a child of the menu, but no field holds it.
            Build.Ui<UserInfoBox>("User Info Box", t);
        }
    }
}
