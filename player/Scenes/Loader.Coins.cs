/*
 * Fills the Loader's coin settings and builds the coins window in code. Six pack sizes and prices
 * are set, and the store and social page addresses go on the first store-specific entry of the
 * first GeneralSettings found. A three-tab MoreCoinsWindow gets tab buttons, labels and pages, all
 * built in one index order. The buy page gets one slot and sprite per pack, the free page four
 * reward items with a fresh content object, sample slot and slot prefab, and the chance page three
 * eggs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The Loader scene's coins part: the coin packs and their prices, the store's and the
    /// game's addresses, and the pages of the coins window (buy coins, free coins, chance eggs).
    /// </summary>
    static partial class Loader
    {
        static partial void FillCoins(CoinsSettings coins, InAppPurchases iap, CharkhooneIAP store)
        {
            // One pack an item of the store's billing, in its order (the subscription comes after them).
            coins.inAppCoins = new[] { 1000, 2500, 6000, 13000, 30000, 70000 };
            // Prices pair with coins by index, so 1000 coins cost 1000 and 70000 cost 30000. The
            // largest pack gives about 2.33 coins per unit of price, against 1 for the smallest.
            coins.inAppPrices = new[] { 1000, 2000, 4000, 8000, 15000, 30000 };
            iap.waitText = "Please wait...";

            // Both lookups start from coins' parent and include inactive children (the true
            // argument). The [0] takes the first match and throws if there is none.
            Transform root = coins.transform.parent;
            GeneralSettings general = root.GetComponentsInChildren<GeneralSettings>(true)[0];
            general.storeSpecificSettings[0].storeUrl = "https://store.example/app/motor";
            general.storeSpecificSettings[0].visitOurGamesUrl = "https://store.example/developer/motor";
            general.storeSpecificSettings[0].ratePageUrl = "https://store.example/app/motor/rate";
            general.instagramUrl = "https://instagram.example/motor";
            general.facebookUrl = "https://facebook.example/motor";
            general.telegramUrl = "https://telegram.example/motor";

            MoreCoinsWindow window = root.GetComponentsInChildren<MoreCoinsWindow>(true)[0];
            // Chained assignment makes tab and text share one colour: gold when selected, white
            // otherwise.
            window.selectedTabColor = window.selectedTextColor = new Color(1f, 0.8f, 0f, 1f);
            window.normalTabColor = window.normalTextColor = new Color(1f, 1f, 1f, 1f);
            string[] tabs = { "Buy coins", "Free coins", "Chance" };
            // All four arrays are sized from tabs, so index i in each refers to the same tab.
            window.pages = new GameObject[tabs.Length];
            window.tabButtonTransforms = new RectTransform[tabs.Length];
            window.tabButtons = new Image[tabs.Length];
            window.tabText = new Text[tabs.Length];
            for (int i = 0; i < tabs.Length; i++)
            {
                window.tabButtons[i] = Build.Ui<Image>(tabs[i] + " Tab", window.transform);
                window.tabButtonTransforms[i] = (RectTransform)window.tabButtons[i].transform;
                window.tabText[i] = Build.Ui<Text>("Label", window.tabButtonTransforms[i]);
                window.tabText[i].text = tabs[i];
            }
            // The slot count comes from inAppCoins.Length, so adding a pack above adds a slot.
            window.buyCoinsMenu = _BuyCoinMenu(window.transform, coins.inAppCoins.Length);
            window.freeCoinsMenu = _FreeCoinsMenu(window.transform);
            // Page order must match the tabs array: 0 is buy, 1 is free, 2 is chance.
            window.pages[0] = window.buyCoinsMenu.gameObject;
            window.pages[1] = window.freeCoinsMenu.gameObject;
            window.pages[2] = _ChancePanel(window.transform).gameObject;
            // Each page comes alive when its tab first shows it.
            foreach (GameObject page in window.pages)
            {
                page.SetActive(false);
            }
            Label("Close", Build.Go("Close Button", window.transform).transform);
        }

        static BuyCoinMenu _BuyCoinMenu(Transform parent, int packs)
        {
            BuyCoinMenu menu = City.UiItem<BuyCoinMenu>("Buy Coin Menu", parent);
            // Both formats put the number at {0}, so 2500 shows as "2500 coins".
            menu.coinsFormat = "{0} coins";
            menu.priceFormat = "{0} tomans";
            // adsTextGameObject is read here, not created, so it must already be set on the menu
            // City.UiItem returns.
            Label("Any pack you buy also removes the ads.", menu.adsTextGameObject.transform);
            menu.slots = new CoinSlot[packs];
            menu.coinsImages = new Sprite[packs];
            for (int i = 0; i < packs; i++)
            {
                menu.slots[i] = Build.Ui<CoinSlot>("Coin Slot " + i, menu.transform);
                // Sprites are named by index, from "coins 0" up to one less than the pack count.
                menu.coinsImages[i] = new Sprite { name = "coins " + i };
            }
            return menu;
        }

        static FreeCoinsMenu _FreeCoinsMenu(Transform parent)
        {
            FreeCoinsMenu menu = City.UiItem<FreeCoinsMenu>("Free Coins Menu", parent);
            menu.space = 10f;
            menu.alreadyGetPaidMessage = "You already got these coins.";
            // Rewards are 300 for each follow item, 100 for a video and 500 for updating, and all
            // start available.
            menu.items = new[]
            {
                _FreeCoins(FreeCoinItemType.FollowInstagram, 300, "Follow us on Instagram", "Thanks for following us!"),
                _FreeCoins(FreeCoinItemType.JoinTelegram, 300, "Join our Telegram channel", "Thanks for joining us!"),
                _FreeCoins(FreeCoinItemType.VideoAd, 100, "Watch a video", "Thanks for watching!"),
                _FreeCoins(FreeCoinItemType.UpdateTheGame, 500, "Update the game", "Thanks for updating the game!"),
            };
            // The existing content object is removed at once with DestroyImmediate, before the new
            // Content is made, so the sample slot goes under the new object.
            UnityEngine.Object.DestroyImmediate(menu.contentTransform.gameObject);
            menu.contentTransform = Build.Go("Content", menu.transform).AddComponent<RectTransform>();
            menu.sample = _FreeCoinSlot(menu.contentTransform);
            // The old slot prefab is replaced in the same way, by a prefab of a parentless slot
            // kept apart from the sample under Content.
            UnityEngine.Object.DestroyImmediate(menu.freeCoinSlotPrefab);
            menu.freeCoinSlotPrefab = Build.Prefab(_FreeCoinSlot(null).gameObject);
            return menu;
        }

        static FreeCoinItem _FreeCoins(FreeCoinItemType type, int coins, string line, string thanks)
        {
            // The icons are new sprites named from the type, the done one with " done" appended:
            // VideoAd and "VideoAd done".
            return new FreeCoinItem { type = type, rewardCoins = coins, line = line, thankyouLine = thanks, isAvailable = true, icon = new Sprite { name = type.ToString() }, deactiveIcon = new Sprite { name = type + " done" } };
        }

        static FreeCoinSlot _FreeCoinSlot(Transform parent)
        {
            FreeCoinSlot slot = City.UiItem<FreeCoinSlot>("Free Coin Slot", parent);
            // Each free slot is sized 600 by 100, and line2Format turns 300 into "+300 coins".
            slot.myTransform.sizeDelta = new Vector2(600f, 100f);
            slot.line2Format = "+{0} coins";
            slot.enabledColor = new Color(1f, 1f, 1f, 1f);
            slot.disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            return slot;
        }

        // Three eggs; a tapped one comes to the front and breaks.
        static ChancePanel _ChancePanel(Transform parent)
        {
            ChancePanel panel = Build.Ui<ChancePanel>("Chance Panel", parent);
            // The egg count is fixed at three, and the loop runs over the array's length.
            panel.eggs = new ChanceEgg[3];
            for (int i = 0; i < panel.eggs.Length; i++)
            {
                ChanceEgg egg = City.UiItem<ChanceEgg>("Egg " + i, panel.transform);
                Label("Egg", egg.transform);
                // The window is shown over a paused game, so the break clip runs on unscaled time.
                egg.myAnimator = egg.gameObject.AddComponent<Animator>();
                egg.myAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
                egg.myAnimator.AddClip("break", 1f, (1f, "Deactivate"));
                panel.eggs[i] = egg;
            }
            return panel;
        }
    }
}
