/*
 * Shows the coin packages for sale and starts a purchase when a slot is clicked. Slot i is filled
 * from entry i of the coin, price and image arrays, and is refilled whenever the menu is enabled
 * or the user's prices change. A successful purchase removes ads, closes the more-coins window and
 * credits coins scaled by the user's coin multiplier.
 */
using UnityEngine;

public class BuyCoinMenu : MonoBehaviour {
    public GameObject myGameObject;

    public CoinSlot[] slots;

    public Sprite[] coinsImages;

    public GameObject adsTextGameObject;

    public string coinsFormat;
    public string priceFormat;

    /// <summary>
    /// Click handlers are attached once here, while the price listener is attached and detached
    /// with enabling, so it runs only while the menu is visible.
    /// </summary>
    private void Start() {
        for (int i = 0; i < slots.Length; i++) {
            slots[i].OnClick += BuyCoinMenu_OnClick;
        }
    }

    private void OnEnable() {
        User.OnPricesChanged += User_OnPricesChanged;
        _RefreshSlots();
    }

    private void OnDisable() {
        User.OnPricesChanged -= User_OnPricesChanged;
    }

    /// <summary>
    /// Each slot reads index i from inAppCoins, inAppPrices and coinsImages, so all three arrays
    /// must be at least as long as slots.
    /// </summary>
    private void _RefreshSlots() {
        for (int i = 0; i < slots.Length; i++) {
            slots[i].SetInfo(CoinsSettings.Instance.inAppCoins[i], coinsFormat,
                CoinsSettings.Instance.inAppPrices[i], priceFormat,
                coinsImages[i], i);
        }
    }

    private void User_OnPricesChanged() {
        _RefreshSlots();
    }

    private void BuyCoinMenu_OnClick(int index) {
        InAppPurchases.Instance.RequestInAppPurchase(index, InAppRequestDone);
    }

    /// <summary>
    /// A failed purchase is only logged.
    /// </summary>
    private void InAppRequestDone(int index, bool successful,
        string token, string phoneNumber) {

        Debug.Log(successful);

        if (successful) {
            // رفع تبیلغات
            GameController.Instance.RemovedAds();
            CommonUI.Instance.moreCoinsWindow.Deactivate();

            // Example: a package of 100 coins with CoinsK 1.5 adds 150 coins; with CoinsK 1.25 it
            // adds round(125) = 125.
            User.CurrentUser.Coins += Mathf.RoundToInt(CoinsSettings.Instance.inAppCoins[index] *
                User.CoinsK);
            GameController.Instance.kachingSound.Play();
        }
    }
}
