/*
 * Builds the Loader scene's objects that stay for the whole run. A GameController root is made
 * first, and every other piece (story, common UI, quests, store data, texts, formats, settings,
 * coins board, in-app purchases) is hung under it as a child. The Alraren root is separate and
 * holds HamrahAval and the billing component. All objects are created empty first. The partial
 * Fill methods run last and receive the components they fill as arguments, so each data file needs
 * nothing but those parameters.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using VelmeRel;

namespace Player
{
    /// <summary>
    /// The "Loader" scene: the objects kept for the whole run. Under the GameController root (kept
    /// by its Awake) sit the common UI and its windows, the quests, the store data, the texts,
    /// formats and settings, the coins board and in-app purchases; beside it, its own root kept by
    /// its Awake, Alraren with HamrahAval and the store's billing (CharkhooneIAP). Each part's data
    /// (store, story, quests, coins, keyboard) is filled in a file of its own, Loader.*.cs.
    /// </summary>
    static partial class Loader
    {
        /// <summary>
        /// These are partial void methods, so if no part of Loader declares a body for one, C#
        /// removes its call and BuildLoader still compiles and runs.
        /// </summary>
        static partial void FillStore(StoreDB db);

        static partial void FillStory(StoryLine story, Formats formats);

        static partial void FillQuests(QuestSettings settings, NickNameSettings nicknames);

        static partial void FillCoins(CoinsSettings coins, InAppPurchases iap, CharkhooneIAP store);

        static partial void FillKeyboard(GameController gc);

        [SceneBuilder("Loader")]
        static void BuildLoader()
        {
            GameObject root = Build.Go("GameController");
            GameController gc = Build.Add<GameController>(root);
            gc.scene = Scenes.Loader;
            gc.store = Stores.Cafebazaar;
            // Both loading overlays sit under the root and start hidden. One is for ordinary
            // loading and one is for the store.
            gc.loading = _Loading("Loading", root.transform);
            gc.loadingStore = _Loading("Loading Store", root.transform);
            gc.menuMusic.clip = new AudioClip("menu music", 60f);
            gc.masterMixer = new AudioMixer { name = "Master" };
            gc.sfxMixer = new AudioMixer { name = "SFX" };
            // The volume bounds are kept on gc next to the two mixers: the quietest end is -80 and
            // the loudest is 0.
            gc.minVolume = -80f;
            gc.maxVolume = 0f;

            // The story is created empty here and filled only by FillStory at the end.
            // gc.currentStory holds this same component, so gc sees the filled story.
            StoryLine story = Build.Add<StoryLine>(Build.Go("Story", root.transform));
            gc.currentStory = story;

            _CommonUI(root.transform);

            QuestSettings questSettings = Build.Add<QuestSettings>(Build.Go("Quest Settings", root.transform));
            QuestManager quests = Build.Add<QuestManager>(Build.Go("Quest Manager", root.transform));
            quests.settings = questSettings;

            // extras gets an empty array rather than staying null, so code reading it finds zero
            // extras. FillStore fills the rest of db.
            StoreDB db = Build.Add<StoreDB>(Build.Go("Store DB", root.transform));
            db.extras = new StoreItemStruct[0];

            _Texts(root.transform);
            // The Formats component is returned so that FillStory can write storyToGoTemplates
            // into this same object.
            Formats formats = _Formats(root.transform);

            GeneralSettings general = Build.Add<GeneralSettings>(Build.Go("General Settings", root.transform));
            // There is exactly one store-specific entry, and it is for Cafebazaar, the same store
            // gc.store names.
            general.storeSpecificSettings = new[] { new StoreSpecificSettings { store = Stores.Cafebazaar } };
            general.SupportEmail = "support@motor.example";
            general.ContactEmailSubject = "Motor";
            general.ErrorEmailSubject = "Motor error";

            CoinsSettings coins = Build.Add<CoinsSettings>(Build.Go("Coins Settings", root.transform));
            NickNameSettings nicknames = Build.Add<NickNameSettings>(Build.Go("Nickname Settings", root.transform));

            _CoinsBoard(root.transform);
            InAppPurchases inApp = Build.Add<InAppPurchases>(Build.Go("In App Purchases", root.transform));

            // This builds the separate Alraren root and also points gc.HamrahAvalGameObject at it.
            // The billing component it returns is passed to FillCoins.
            CharkhooneIAP iap = _Alraren(gc);

            // The Fill calls come after every object they take has been made and linked.
            FillStore(db);
            FillStory(story, formats);
            FillQuests(questSettings, nicknames);
            FillCoins(coins, inApp, iap);
            FillKeyboard(gc);
        }

        static Loading _Loading(string name, Transform parent)
        {
            Loading loading = Build.Ui<Loading>(name, parent);
            // The overlay is given a single state and switched off, so nothing shows until code
            // activates it.
            loading.states = 1;
            loading.myGameObject.SetActive(false);
            return loading;
        }

        /// <summary>A window whose myGameObject and myTransform are its own object, as the scene sets them.</summary>
        internal static T Window<T>(string name, Transform parent) where T : WindowBase
        {
            // Whatever objects myGameObject and myTransform held are destroyed, and both fields
            // are then pointed at the window itself. Showing, hiding or moving the window
            // therefore acts on the window's own object.
            T window = Build.Ui<T>(name, parent);
            UnityEngine.Object.DestroyImmediate(window.myGameObject);
            UnityEngine.Object.DestroyImmediate(window.myTransform.gameObject);
            window.myGameObject = window.gameObject;
            window.myTransform = (RectTransform)window.transform;
            return window;
        }

        /// <summary>A text with a fixed label under parent, as a button's caption.</summary>
        internal static void Label(string text, Transform parent)
        {
            // Each call adds a new Text child named "Label", so calling it twice on one parent
            // leaves two captions.
            Build.Ui<UnityEngine.UI.Text>("Label", parent).text = text;
        }

        static void _CommonUI(Transform parent)
        {
            CommonUI ui = Build.Ui<CommonUI>("CommonUI", parent);

            RegisterNameWindow register = Window<RegisterNameWindow>("Register Name Window", ui.transform);
            // The name field is a child of the window. The two labels go into the register and
            // edit layouts, so whichever layout is shown carries its own caption.
            register.nameField = Build.Ui<PersianInputField>("Name Field", register.transform);
            register.selectedColor = new Color(0f, 1f, 0f, 1f);
            register.deselectedColor = new Color(1f, 1f, 1f, 1f);
            Label("Your name", register.registerLayout.transform);
            Label("Change your name", register.editLayout.transform);
            ui.registerNameWindow = register;

            UsersListWindow users = Window<UsersListWindow>("Users List Window", ui.transform);
            // The sample button lives inside the list's content. The old prefab is destroyed
            // first, and then a second button built with no parent is turned into the new prefab,
            // so the two are separate objects.
            users.currentString = "* ";
            users.sample = _UserButton("User Button", users.contentTransform);
            UnityEngine.Object.DestroyImmediate(users.prefab);
            users.prefab = Build.Prefab(_UserButton("User Button", null).gameObject);
            ui.usersListWindow = users;

            MessageBox messageBox = Window<MessageBox>("Message Box", ui.transform);
            ui.messageBox = messageBox;

            QuestDoneNotifier notifier = Build.Ui<QuestDoneNotifier>("Quest Done Notifier", ui.transform);
            // This follows the Window pattern by hand. The placeholder object and the animator's
            // object are destroyed, and the notifier's own object takes both roles, with a fresh
            // Animator.
            UnityEngine.Object.DestroyImmediate(notifier.myGameObject);
            UnityEngine.Object.DestroyImmediate(notifier.myAnimator.gameObject);
            notifier.myGameObject = notifier.gameObject;
            notifier.myAnimator = notifier.gameObject.AddComponent<Animator>();
            // The "goout" clip lasts 0.5 seconds and has an event at 0.5 calling Deactivate, so
            // the notifier switches itself off exactly when the clip ends. waitTime is how long it
            // stays up, 2 seconds.
            notifier.myAnimator.AddClip("goout", 0.5f, (0.5f, "Deactivate"));
            notifier.waitTime = 2f;
            ui.questDoneNotifier = notifier;

            MoreCoinsWindow moreCoins = Window<MoreCoinsWindow>("More Coins Window", ui.transform);
            // All four arrays are empty, so the window has no pages or tabs, and any loop over
            // them does nothing.
            moreCoins.pages = new GameObject[0];
            moreCoins.tabButtonTransforms = new RectTransform[0];
            moreCoins.tabButtons = new UnityEngine.UI.Image[0];
            moreCoins.tabText = new UnityEngine.UI.Text[0];
            ui.moreCoinsWindow = moreCoins;
        }

        static UserButton _UserButton(string name, Transform parent)
        {
            GameObject go = Build.Go(name, parent);
            // The RectTransform is added before the UserButton component and sized 300 by 100. The
            // button's placeholder transform object is then destroyed and replaced by this rect.
            RectTransform rect = go.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(300f, 100f);
            UserButton button = Build.Add<UserButton>(go);
            UnityEngine.Object.DestroyImmediate(button.myTransform.gameObject);
            button.myTransform = rect;
            return button;
        }

        static void _Texts(Transform parent)
        {
            TextDictionary texts = Build.Add<TextDictionary>(Build.Go("Text Dictionary", parent));
            texts.brother = "brother";
            texts.sister = "sister";
            // The friendly prefixes put the player's name in at {0}. For example, "Mr {0}" with
            // the name Ali gives "Mr Ali".
            texts.maleFriendlyPrefix = "Mr {0}";
            texts.femaleFriendlyPrefix = "Ms {0}";
            texts.farsiMaleFriendlyName = "Mr rider";
            texts.farsiFemaleFriendlyName = "Ms rider";
            // One a TextMessages value, in its order.
            texts.messages = new[]
            {
                "This name is taken, *brosis*.",
                "Do you want to end your subscription?",
                "Your subscription has ended.",
                "Do you want to subscribe?",
                "Is {0} your phone number?",
                "Congratulations, *friendly*, you are subscribed!",
                "Do you want to buy this on instalments?",
                "If a payment is late, the item goes back to the store.",
                "The name cannot be empty.",
                "The name must be at least 3 letters.",
                "The name must be at most 15 letters.",
            };
        }

        static Formats _Formats(Transform parent)
        {
            Formats formats = Build.Add<Formats>(Build.Go("Formats", parent));
            // Each format takes its number at {0}; for example, 250 coins reads "250 coins".
            formats.coinsFormat = "{0} coins";
            formats.distanceformat = "{0} m";
            formats.tomansFormat = "{0} tomans";
            formats.morgagesRemainedFormat = "{0} payments left";
            formats.hour = "hours";
            formats.minute = "minutes";
            formats.second = "seconds";
            formats.and = "and";
            formats.aboutString = "about";
            formats.meterString = "m";
            formats.kilometerString = "km";
            return formats;
        }

        static void _CoinsBoard(Transform parent)
        {
            CoinsBoard board = Build.Ui<CoinsBoard>("Coins Board", parent);
            // The board's object is given a RectTransform, and the three texts are moved under it.
            // Passing false keeps their local position, rotation and scale instead of their world
            // ones.
            board.myGameObject.AddComponent<RectTransform>();
            foreach (Component part in new Component[] { board.coinsText, board.plusText, board.offText })
            {
                part.transform.SetParent(board.myGameObject.transform, false);
            }
            board.duration = 0.5f;
            board.plusTextStayTime = 1f;
            // A 20 in this format reads "20% off".
            board.offFormatString = "{0}% off";
        }

        /// <summary>Alraren with HamrahAval and the store's billing on one root, which Alraren keeps; the operator server is the stand-in's.</summary>
        static CharkhooneIAP _Alraren(GameController gc)
        {
            // All three components share one object, so they are kept or destroyed together.
            GameObject go = Build.Go("Alraren");
            Alraren alraren = Build.Add<Alraren>(go);
            Build.Add<HamrahAval>(go);
            CharkhooneIAP iap = Build.Add<CharkhooneIAP>(go);
            // This id matches the last entry of items, index 6, which is the only non-consumable.
            iap.dailySubscriptionItem = "daily_subscription";
            // The coin packs by index, as CoinsSettings and HamrahAval.SkuCodes count them; the
            // subscription is item 6, which the main menu's subscribe asks for.
            iap.items = new[]
            {
                new ItemData { ItemId = "coins_1", IsConsumable = true },
                new ItemData { ItemId = "coins_2", IsConsumable = true },
                new ItemData { ItemId = "coins_3", IsConsumable = true },
                new ItemData { ItemId = "coins_4", IsConsumable = true },
                new ItemData { ItemId = "coins_5", IsConsumable = true },
                new ItemData { ItemId = "coins_6", IsConsumable = true },
                new ItemData { ItemId = "daily_subscription", IsConsumable = false },
            };
            alraren.iap = iap;
            // OperatorServer.Start() runs while the scene is being built, and its result becomes
            // Alraren's url.
            alraren.url = OperatorServer.Start();
            alraren.introText = new[]
            {
                "Ride through the cities of Iran on your motorbike.",
                "Collect coins, finish quests and follow the story.",
                "Subscribe to the daily plan to play.",
            };
            alraren.inviteText = "Invite friends";
            // The wait overlay starts hidden.
            alraren.waitOverlay.SetActive(false);
            gc.HamrahAvalGameObject = go;
            return iap;
        }
    }
}
