/*
 * Product definitions and a store front for purchases. A purchase by item ID becomes a request by
 * index to InAppPurchases. Store results are mapped to a PurchaseState and sent out through a
 * static event, and a focus event is passed on to listeners.
 */
using UnityEngine;

[System.Serializable]
public class StoreItems {
    public string id;
    public bool isConsumable;
}
[System.Serializable]
public class ProductData {
    public string ItemId;
    public string AppleId;
    public string BazaarId;
    public bool IsConsumable;
}
public class StoreManager : MonoBehaviour {
    private static StoreManager _reference = null;

    public delegate void PurchaseFinishedEvent(PurchaseState state, string itemId, string token, string phoneNumber);
    public static event PurchaseFinishedEvent OnPurchaseFinishedEvent;
    public delegate void StoreFocusEvent(bool focus);
    public static event StoreFocusEvent OnStoreFocus;

    public ProductData[] ProductsArr;

    private bool _restoring = false;
    private bool _isAnyBazaarPurchaseRestored = false;

    public static StoreManager Instance {
        get {
            return _reference;
        }
    }

    private void Awake() {
        _reference = this;
    }

    void Start() {
    }

    /// <summary>
    /// The item's position in ProductsArr is sent as the purchase index with no callback. An ID
    /// that matches nothing does nothing, and only the first match is used.
    /// </summary>
    public void PurchaseItem(string item) {
        for (int i = 0; i < ProductsArr.Length; i++) {
            if (ProductsArr[i].ItemId == item) {
                InAppPurchases.Instance.RequestInAppPurchase(i, null);
                break;
            }
        }
    }

    #region IAP Callbacks
    /// <summary>
    /// Reports success and marks that at least one purchase came back during a restore.
    /// </summary>
    private void onPurchaseSuccessful(string item, string token, string phoneNumber) {
        onPurchaseFinished(true, _restoring, item, token, phoneNumber);

        if (_restoring) {
            _isAnyBazaarPurchaseRestored = true;
        }
    }

    /// <summary>
    /// The state is worked out only when there are listeners. A successful restore with an empty
    /// item is RestoreSuccessful; with an item it is PurchaseSuccessfulNoAlarm. A plain success is
    /// PurchaseSuccessful. A failure is RestoreFailed or PurchaseFailed, depending on restore.
    /// </summary>
    private void onPurchaseFinished(bool success, bool restore,
        string item, string token, string phoneNumber = "") {
        if (OnPurchaseFinishedEvent != null) {
            PurchaseState state;
            if (success) {
                if (restore) {
                    if (string.IsNullOrEmpty(item)) {
                        state = PurchaseState.RestoreSuccessful;
                    } else {
                        state = PurchaseState.PurchaseSuccessfulNoAlarm;
                    }
                } else {
                    state = PurchaseState.PurchaseSuccessful;
                }
            } else {
                state = restore ? PurchaseState.RestoreFailed : PurchaseState.PurchaseFailed;
            }

            OnPurchaseFinishedEvent(state, item, token, phoneNumber);
        }
    }

    /// <summary>
    /// Passes the store's focus change on to OnStoreFocus listeners.
    /// </summary>
    private void setActivityView(bool focus) {
        if (OnStoreFocus != null) {
            OnStoreFocus(focus);
        }
    }
    #endregion


    #region Apple Callbacks
    public void AppleRestoreTransactions() {
    }
    #endregion
}
