/*
 * Build, which the SceneBuilder attribute marks, makes a 1280 by 720 root holding GameplayUI and
 * then calls one private helper for each window or panel. Each helper creates its object under a
 * parent it is given, sets its sizes, formats, texts and child slots, and returns it so Build can
 * store it on GameplayUI. Fixed counts, such as three item slots, three quest slots and three
 * quest-done lines, size their arrays before a loop fills them. _QuestsDone and _Tutorial end by
 * calling the partial fill methods, so those calls must come after the objects they touch are in
 * place.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The "Gameplay UI" scene, loaded over the gameplay: GameplayUI with the HUD (touch pad,
    /// distance, pause and wheelie, the brake and horn charging buttons, the passenger's distance,
    /// the move balance tutorial), the start offers, story panel and items-needed window, the
    /// pause window with the quests, the quests-done panel, the instalment window, the game over
    /// menu, the phone and danger indicators, the cinematic lines, the map panel and the tutorial.
    /// The tutorial's texts and the quests-done panel's clips are their owners' (the partial
    /// methods below, each in a file of its own).
    /// </summary>
    static partial class GameplayUIScene
    {
        /// <summary>
        /// The body sets the thirteen step texts and moves the tick text, hand, hand animator and
        /// overlay button under the objects that show them.
        /// </summary>
        static partial void FillTutorial(Tutorial tutorial);

        /// <summary>
        /// The body adds the lines animator's Q3, "lines" and "Out" clips. It reads
        /// panel.exitAnimator, so it has to run after _QuestsDone has replaced that animator.
        /// </summary>
        static partial void FillQuestsDone(QuestsDonePanel panel);

        [SceneBuilder("Gameplay UI")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Gameplay UI");
            RectTransform canvas = root.AddComponent<RectTransform>();
            // The touch pad in _Hud gets this same 1280 by 720 size, so it covers the whole root.
            canvas.sizeDelta = new Vector2(1280f, 720f);
            GameplayUI ui = City.Own<GameplayUI>(root);
            ui.scene = Scenes.HUD;
            ui.canvasTransform = canvas;
            ui.menuBlackScreen.name = "Black Screen";

            // Every helper gets root.transform, so these objects become siblings in this order,
            // and the tutorial, built last, is the last child of the root.
            ui.hud = _Hud(root.transform);
            ui.startOffersWindow = _StartOffers(root.transform);
            ui.storyPanel = City.UiItem<StoryPanel>("Story Panel", root.transform);
            ui.storyPanel.stayDuration = 4f;
            ui.itemsNeededWindow = _ItemsNeeded(root.transform);
            ui.pauseWindow = _Pause(root.transform);
            ui.questDonePanel = _QuestsDone(root.transform);
            ui.payMorgageWindow = _PayMorgage(root.transform);
            ui.gameOverMenu = _GameOver(root.transform);
            ui.phoneIndicator = City.UiItem<PhoneIndicator>("Phone", root.transform);
            // Its offset is (1, 0.5). The stored fields hold what GameplayUI needs, but the
            // tutorial built below is stored on no field.
            ui.dangerIndicator = City.Item<DangerIndicator>("Danger", root.transform);
            ui.dangerIndicator.offset = new Vector2(1f, 0.5f);
            ui.cinematicLines = City.UiItem<CinematicLines>("Cinematic Lines", root.transform);
            ui.mapIndicatorPanel = _Map(root.transform);
            // The Tutorial object is reached only through the hierarchy, since its return value is
            // not kept.
            _Tutorial(root.transform);
        }

        static HUD _Hud(Transform parent)
        {
            HUD hud = Player.Build.Ui<HUD>("HUD", parent);
            hud.touchPad = City.UiItem<TouchPad>("Touch Pad", hud.transform);
            hud.touchPad.myTransform.sizeDelta = new Vector2(1280f, 720f);
            // The drag length is 60.
            hud.dragLength = 60f;
            hud.distanceText.name = "Distance";
            // With string.Format this gives, for example, 120 as "120 m".
            hud.distanceFormat = "{0} m";
            GameObject buttons = Player.Build.Go("Buttons", hud.transform);
            hud.brakeButton = _ChargingButton("Brake", ChargingButtonType.Brake, buttons.transform);
            // The horn button uses the SirenAlarm charging type, while its object and label are
            // named "Horn".
            hud.hornButton = _ChargingButton("Horn", ChargingButtonType.SirenAlarm, buttons.transform);
            Loader.Label("Wheelie", Player.Build.Go("Wheelie", buttons.transform).transform);
            Loader.Label("Pause", Player.Build.Go("Pause", buttons.transform).transform);
            // Only the distance text and the Buttons group (brake, horn, wheelie, pause) are
            // listed here. The touch pad, the passenger distance and the balance tutorial are not.
            hud.hudGameObjects = new[] { hud.distanceText.gameObject, buttons };

            hud.distanceIndicator = City.UiItem<HichhikerRemainingDistanceIndicator>("Passenger Distance", hud.transform);
            hud.distanceIndicator.remainingMeterFormat = "{0} m";
            // The kilometre format keeps one decimal, so 2.46 shows as "2.5 km".
            hud.distanceIndicator.remainingKMFormat = "{0:0.0} km";
            hud.moveBalanceTutorial = City.UiItem<MoveBalanceTutorial>("Move Balance Tutorial", hud.transform);
            Loader.Label("Keep your balance: brake and accelerate.", hud.moveBalanceTutorial.transform);
            return hud;
        }

        static ChargingButton _ChargingButton(string name, ChargingButtonType type, Transform parent)
        {
            ChargingButton button = Player.Build.Ui<ChargingButton>(name, parent);
            button.type = type;
            Loader.Label(name, button.transform);
            return button;
        }

        // Two rushes to buy before the ride: their metres, seconds and price.
        static StartOffersWindow _StartOffers(Transform parent)
        {
            StartOffersWindow window = City.UiItem<StartOffersWindow>("Start Offers", parent);
            Loader.Label("Rush to a head start?", window.transform);
            window.offers = new[]
            {
                new StartOffer { meters = 300, time = 6f, price = 100, sprite = new Sprite { name = "Rush 300" } },
                new StartOffer { meters = 600, time = 10f, price = 250, sprite = new Sprite { name = "Rush 600" } },
            };
            // The slot array is sized from the offers, so there is one slot per offer, two here,
            // named "Offer 1" and "Offer 2".
            window.slots = new StartOfferSlot[window.offers.Length];
            for (int i = 0; i < window.slots.Length; i++)
            {
                window.slots[i] = Player.Build.Ui<StartOfferSlot>("Offer " + (i + 1), window.transform);
            }
            Loader.Label("Go", window.letsGoButton.transform);
            Loader.Label("No thanks", Player.Build.Go("Close", window.transform).transform);
            // Hidden until GameplayUI opens it.
            window.gameObject.SetActive(false);
            return window;
        }

        static StoryItemsNeededWindow _ItemsNeeded(Transform parent)
        {
            StoryItemsNeededWindow window = City.UiItem<StoryItemsNeededWindow>("Items Needed", parent);
            window.haveToBuyItemsText = "Buy these first:";
            window.haveToUseItemsText = "Put these on first:";
            // The window always has three item slots, whatever number of items a story needs.
            window.slots = new BriefItemSlot[3];
            for (int i = 0; i < window.slots.Length; i++)
            {
                window.slots[i] = City.UiItem<BriefItemSlot>("Item " + (i + 1), window.transform);
            }
            return window;
        }

        static PauseWindow _Pause(Transform parent)
        {
            PauseWindow window = City.UiItem<PauseWindow>("Pause Window", parent);
            Loader.Label("Paused", window.transform);
            window.storyQuestGameObject.name = "Story";
            // Passing false keeps each text's local position, so both texts sit inside the "Story"
            // object and are shown or hidden along with it.
            window.storyQuestText.transform.SetParent(window.storyQuestGameObject.transform, false);
            window.storyQuestToGoText.transform.SetParent(window.storyQuestGameObject.transform, false);
            window.questSlots = new QuestSlot[3];
            for (int i = 0; i < window.questSlots.Length; i++)
            {
                QuestSlot slot = Player.Build.Ui<QuestSlot>("Quest " + (i + 1), window.transform);
                // Each slot's descTextAloneY is -10 and its descTextNormalY is 0, both applied to
                // the description's rect transform.
                slot.descTextTransform = slot.descText.rectTransform;
                slot.descTextAloneY = -10f;
                slot.descTextNormalY = 0f;
                window.questSlots[i] = slot;
            }
            // Each button's object and label share the same name.
            foreach (string button in new[] { "Resume", "Restart", "Main Menu", "Store", "Next Music" })
            {
                Loader.Label(button, Player.Build.Go(button, window.transform).transform);
            }
            return window;
        }

        // The quests-done panel: the animator of the lines with its event listener, the exit
        // animator on the panel itself, three quest lines, their replacements, the XP sliders.
        static QuestsDonePanel _QuestsDone(Transform parent)
        {
            QuestsDonePanel panel = City.UiItem<QuestsDonePanel>("Quests Done", parent);
            panel.myAnimator.gameObject.name = "Lines";
            // Animation events go to components on the animator's own object, so the listener
            // added here, and QuestLinesStates added in FillQuestsDone, receive the lines clips'
            // StartLines, AnimDone and HandIsDone events.
            panel.myAnimator.gameObject.AddComponent<QuestsDonePanelEventListener>().panel = panel;
            // The separate exit object is destroyed before it is replaced, so no second Animator
            // is left behind. The new exit Animator sits on the panel, so the Deactivate event of
            // "Out" reaches the panel's own components.
            UnityEngine.Object.DestroyImmediate(panel.exitAnimator.gameObject);
            panel.exitAnimator = panel.gameObject.AddComponent<Animator>();
            panel.slots = new QuestDoneSlot[3];
            panel.replacementQuests = new QuestDoneSlot[3];
            panel.replacementQuestsGameObject.name = "Replacements";
            for (int i = 0; i < 3; i++)
            {
                // The done lines go under the lines animator's object, and the new quests go under
                // "Replacements".
                panel.slots[i] = Player.Build.Ui<QuestDoneSlot>("Quest " + (i + 1), panel.myAnimator.transform);
                panel.replacementQuests[i] = Player.Build.Ui<QuestDoneSlot>("New Quest " + (i + 1), panel.replacementQuestsGameObject.transform);
                // The chained assignment gives a line length of 40 to both the slot and its
                // replacement.
                panel.slots[i].lineLength = panel.replacementQuests[i].lineLength = 40;
            }
            panel.xpSliders = new[] { Player.Build.Ui<Slider>("XP", panel.transform), Player.Build.Ui<Slider>("XP 2", panel.transform) };
            panel.nicknameTexts = new[] { Player.Build.Ui<Text>("Nickname", panel.transform), Player.Build.Ui<Text>("Nickname 2", panel.transform) };
            panel.newNicknamewindow = City.UiItem<NewNicknameWindow>("New Nickname", panel.transform);
            // The clicks are paired with speeds: 1 click gives speed 2, and 3 clicks give speed 4.
            panel.animationSpeeds = new[] { new SpeedPerClickStructure { clicks = 1, speed = 2f }, new SpeedPerClickStructure { clicks = 3, speed = 4f } };
            panel.newQuestsString = "New quests";
            Loader.Label("Next", panel.nextButtonGameObject.transform);
            // This call must stay after the exit animator is replaced and the listener is added.
            FillQuestsDone(panel);
            return panel;
        }

        static PayMorgageWindow _PayMorgage(Transform parent)
        {
            PayMorgageWindow window = City.UiItem<PayMorgageWindow>("Pay Instalment", parent);
            window.payString = "Time to pay an instalment, *brosis*.";
            window.earlyPayString = "Pay an instalment early?";
            window.payOverdueString = "Your instalment is overdue, *brosis*.";
            // Its three placeholders are filled in order, for example 3, 500 and 1500 give "3
            // payments of 500 coins left, 1500 coins in all".
            window.descFormatString = "{0} payments of {1} coins left, {2} coins in all";
            return window;
        }

        static GameOverMenu _GameOver(Transform parent)
        {
            GameOverMenu menu = City.UiItem<GameOverMenu>("Game Over", parent);
            Loader.Label("Game over", menu.transform);
            menu.distanceText.name = "Distance";
            menu.coinsText.name = "Coins";
            menu.timeText.name = "Time";
            menu.wheelieText.name = "Wheelie";
            menu.brakeText.name = "Brake";
            menu.questsText.name = "Quests";
            menu.morgageNotifier = City.UiItem<MorgageNotifier>("Instalment", menu.transform);
            menu.morgageNotifier.morgageFormatString = "{0} rounds to the next instalment";
            menu.morgageNotifier.overdueMorgageFormatString = "Instalment overdue";
            foreach (string button in new[] { "Restart", "Main Menu", "Store" })
            {
                Loader.Label(button, Player.Build.Go(button, menu.transform).transform);
            }
            return menu;
        }

        // The route map between two cities, its marker on a one-curve spline.
        static MapIndicatorPanel _Map(Transform parent)
        {
            MapIndicatorPanel map = City.UiItem<MapIndicatorPanel>("Map", parent);
            map.spline = Player.Build.Go("Route", map.transform).AddComponent<BezierSpline>();
            // The four points are the start, two control points and the end of one cubic curve. It
            // runs from (-300, 0) to (300, 0), pulled up near the left and down near the right,
            // which makes an S shape.
            map.spline.points = new[] { new Vector3(-300f, 0f), new Vector3(-100f, 100f), new Vector3(100f, -100f), new Vector3(300f, 0f) };
            map.environmentSprites = new Sprite[6];
            for (int i = 0; i < map.environmentSprites.Length; i++)
            {
                // Sprite i is named after the Environments member whose value is i. An index with
                // no named member would be named with its number.
                map.environmentSprites[i] = new Sprite { name = ((Environments)i).ToString() };
            }
            map.playerMoveDuration = 2f;
            return map;
        }

        // The tutorial's overlay, window, hand, tick, arrow and the locks over accelerate, brake and horn.
        static void _Tutorial(Transform parent)
        {
            Tutorial tutorial = Player.Build.Ui<Tutorial>("Tutorial", parent);
            tutorial.window = City.UiItem<TutorialWindow>("Tutorial Window", tutorial.transform);
            tutorial.arrow = City.UiItem<TutorialArrow>("Arrow", tutorial.transform);
            // Both arrays are indexed alike: 0 is Accelerate, 1 is Brake and 2 is Horn.
            tutorial.arrow.buttons = new RectTransform[3];
            tutorial.buttonsLock = new GameObject[3];
            string[] buttons = { "Accelerate", "Brake", "Horn" };
            for (int i = 0; i < buttons.Length; i++)
            {
                tutorial.arrow.buttons[i] = Player.Build.Go(buttons[i], tutorial.arrow.transform).AddComponent<RectTransform>();
                tutorial.buttonsLock[i] = Player.Build.Go(buttons[i] + " Lock", tutorial.transform);
            }
            // FillTutorial then replaces this empty array with the step texts.
            tutorial.lines = new string[0];
            FillTutorial(tutorial);
        }
    }
}
