/*
 * Connects the purchase buttons to the store plugin. A request stores its index and callback. The
 * plugin's completion event is then turned back into an index by matching item IDs. Only one
 * pending callback is kept, so a new request replaces the previous one.
 */
using UnityEngine;

public class InAppPurchases : MonoBehaviour {
    private static InAppPurchases _instance;
    public delegate void inappDone(int index, bool successful, string token, string phoneNumber);
    public delegate void logged(string log);

    public string waitText;

    private string correctWaitText;
    private inappDone doneMethod;
    private int index;
    private float time;

    public static string lastToken;
    public string message;

    public event logged OnLog;

    public static InAppPurchases Instance {
        get {
            return _instance;
        }
    }

    private CharkhooneIAP iap {
        get { return VelmeRel.Alraren.Instance.iap; }
    }

    private void Awake() {
        _instance = this;
    }

    private void OnDestroy() {
        _instance = null;
    }

    private void Start() {
        iap.OnPurchaseDone += iap_OnPurchaseDone;
    }

    /// <summary>
    /// The index passed back is the item's position in iap.items. An unknown item ID reports a
    /// failure at index 0. The analytics call happens on both paths.
    /// </summary>
    private void iap_OnPurchaseDone(
        bool isSuccessful, string itemID, string token,
        string phoneNumber) {

        for (int i = 0; i < iap.items.Length; i++) {
            if (itemID == iap.items[i].ItemId) {
                if (doneMethod != null) {
                    doneMethod(i, isSuccessful, token, phoneNumber);
                }

                AmaroidHelper.Instance.IAP(itemID);
                return;
            }
        }

        if (doneMethod != null) {
            doneMethod(0, false, token, phoneNumber);
        }

        AmaroidHelper.Instance.IAP(itemID);
    }

    /// <summary>
    /// In debug builds the store is skipped, and success is reported with empty token and phone
    /// number after one second. Release builds call iap.Buy with the index.
    /// </summary>
    public void RequestInAppPurchase(int index, inappDone doneMethod) {
        this.index = index;
        this.doneMethod = doneMethod;

        if (Debug.isDebugBuild) {
            StartCoroutine(DoIAPIn(1, index));
        } else {
            iap.Buy(index, null);
        }
    }

    private System.Collections.IEnumerator DoIAPIn(float wait, int index) {
        yield return new WaitForSeconds(wait);

        if (doneMethod != null) {
            doneMethod(index, true, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Removes ads if they are still shown, credits coins scaled by CoinsK (100 coins at 1.5 gives
    /// 150), plays the sound, and only then runs the stored callback.
    /// </summary>
    public void InAppPurchaseDone(int index) {
        TestIABScene.Log("buy item " + index + " done successfully");
        if (!GameController.Instance.IsAdsRemoved) {
            // رفع تبیلغات
            GameController.Instance.RemovedAds();
        }

        User.CurrentUser.Coins += Mathf.RoundToInt(CoinsSettings.Instance.inAppCoins[index] *
            User.CoinsK);
        GameController.Instance.kachingSound.Play();

        if (doneMethod != null) {
            doneMethod(index, true, string.Empty, string.Empty);
        }
    }

    public void CheapInAppPurchaseDone() {
        if (doneMethod != null) {
            doneMethod(index, true, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// The failure message is passed in the callback's token argument.
    /// </summary>
    public void InAppPurchaseFailed(string message) {
        if (doneMethod != null) {
            doneMethod(index, false, message, string.Empty);
        }
    }

    public void Log(string s) {
        if (OnLog != null) {
            OnLog(s);
        }
    }
}
