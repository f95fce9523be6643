/*
 * Connects the game to a store in-app billing helper as a scene singleton. Awake subscribes to the
 * helper's setup, inventory and purchase events and starts setup. Buy, Purchase and Subscribe
 * store a caller's callback in shared fields that OnPurchaseFinished invokes together with the
 * OnPurchaseDone event. Successful purchases are kept by token until consumed, and consumables
 * listed in items are consumed at once. Inventory results set the registration flag and choose
 * whether to resume the saved user or start a new one. Debug builds fake Subscribe and
 * IsUserRegistered with a one-second coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CharkhooneIAP : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if several instances wake, the last one is the one reachable here.
    /// </summary>
    public static CharkhooneIAP instance;

    public delegate void onPurchaseDone(bool isSuccessful, string itemID, string token, string phoneNumber);
    public string dailySubscriptionItem;
    public ItemData[] items;

    private bool inited;
    private string lastItemID;
    private bool isCheckIvnentoryInLine;
    private Action<bool> userStateAction;
    /// <summary>
    /// One slot shared by Buy, Purchase and Subscribe: each call replaces the previous callback,
    /// and it is not cleared after use, so it also hears every later successful purchase.
    /// </summary>
    private onPurchaseDone action;
    private Action<string, string> failedAction;
    /// <summary>
    /// Keyed by purchase token; a repeated token overwrites the earlier entry. Entries leave only
    /// through an immediate consume of a listed consumable or through Consume.
    /// </summary>
    private Dictionary<string, Purchase> boughtPurchases = new Dictionary<string, Purchase>();

    public event onPurchaseDone OnPurchaseDone;

    void Awake()
    {
        instance = this;
        InAppEvents.OnSetupFinished += OnInit;
        InAppEvents.OnQueryInventoryFinished += OnQueryInventory;
        InAppEvents.OnPurchaseFinished += OnPurchaseFinished;
        Init();
    }

    public void Init()
    {
        InAppHelper.initHelper("YOUR_STORE_PUBLIC_KEY", "YOUR_STORE_KEY_PART_1", "YOUR_STORE_KEY_PART_2", true);
    }

    private void OnInit(IabResult result)
    {
        Debug.Log("init done " + result.isSuccess());
        if (result.isSuccess())
        {
            inited = true;
            if (isCheckIvnentoryInLine)
            {
                isCheckIvnentoryInLine = false;
            }
        }
        else
        {
            // A failed setup calls Init again straight away, with no delay or retry limit.
            Init();
        }
    }

	public void SetPhoneNumber(string phoneNumber)
	{
		InAppHelper.setMsisdn(phoneNumber, true);
	}

    private void OnPurchaseFinished(IabResult result,Purchase purchase)
    {
        // A purchase's failure callback is used once, by the purchase that set it.
        Action<string, string> failed = failedAction;
        // Cleared before either branch runs, so a purchase started later with Buy or Subscribe
        // cannot trigger a failure handler left by an earlier Purchase.
        failedAction = null;
        if (result.isSuccess())
        {
            string itemID = purchase.getSku();
            string token = purchase.getToken();
            string phoneNumber = purchase.getMsisdn();
            // Stored before the consumable check below, which removes the entry again for
            // consumable items.
            boughtPurchases[token] = purchase;

            if (OnPurchaseDone != null)
                OnPurchaseDone(true, itemID, token, phoneNumber);

            if (action != null)
                action(true, itemID, token, phoneNumber);

            if (itemID == dailySubscriptionItem)
            {
                Debug.Log("Subscription token received");
                VelmeRel.Alraren.RegisteredViaStore(purchase.getToken(), purchase.getMsisdn());
            }
            // The first item with a matching id decides. A purchased id not found in items is
            // neither consumed nor removed, so it stays available to Consume.
            for (int i = 0; i < items.Length; i++)
                if(items[i].ItemId == itemID)
                {
                    if(items[i].IsConsumable)
                    {
                        InAppHelper.consumePurchase(purchase);
                        boughtPurchases.Remove(token);
                    }
                    break;
                }
        }
        else
        {

            // On failure, token and phone are reported empty and only OnPurchaseDone and the saved
            // failure callback run; the shared action is not called.
            if (OnPurchaseDone != null)
                OnPurchaseDone(false, purchase.getSku(), string.Empty, string.Empty);

            if (failed != null)
                failed(string.Empty, "purchase failed, response " + result.getResponse());
        }
    }

    public void Subscribe(onPurchaseDone action)
    {
        // Re-adds the handler when no listener remains, for example after OnDisable removed it,
        // since Awake does not run again on re-enable.
        if (InAppEvents.OnPurchaseFinished == null)
            InAppEvents.OnPurchaseFinished += OnPurchaseFinished;

        this.action = action;

        // Debug builds skip the store and report a successful purchase of the subscription item
        // one second later.
        if (Debug.isDebugBuild)
        {
            lastItemID = dailySubscriptionItem;
            StartCoroutine(_FakeSubscribe());
        }
        else
        {
            InAppHelper.launchSubscriptionPurchase(dailySubscriptionItem, null);
        }

    }

    /// <summary>
    /// Fakes the success path with empty token and phone, notifying in the same order as
    /// OnPurchaseFinished, but adds nothing to boughtPurchases and consumes nothing.
    /// </summary>
    private IEnumerator _FakeSubscribe()
    {
        yield return new WaitForSeconds(1f);
        string token = string.Empty;
        string phone = string.Empty;
        string itemID = lastItemID;


        if (OnPurchaseDone != null)
            OnPurchaseDone(true, itemID, token, phone);

        if (action != null)
        	action(true, itemID, token, phone);

        if (itemID == dailySubscriptionItem)
            VelmeRel.Alraren.RegisteredViaStore(token, phone);
    }

    /// <summary>
    /// Sets IsRegisteredInServer only on a successful query, from whether the inventory holds a
    /// subscription purchase. The user branch runs even on failure and then uses the earlier flag.
    /// A saved matching user who is registered finishes the intro; otherwise the intro is shown
    /// after loading the saved user or registering a new one.
    /// </summary>
    void OnQueryInventory(IabResult result, Inventory inventory)
    {
        Debug.Log(result.getResponse() + "Response");
        if (result.isSuccess() && inventory != null)
        {
            SkuDetails details = inventory.getSkuDetails(dailySubscriptionItem);

            Purchase purch = inventory.getPurchase(dailySubscriptionItem);
            if (purch != null)
            {
                Debug.Log("Purchase =" + purch.getSku());

                VelmeRel.Alraren.IsRegisteredInServer = true;
            }
            else
            {
                Debug.Log("Purchase =");
                VelmeRel.Alraren.IsRegisteredInServer = false;
            }
            Debug.Log("isRegistredFromPurchase" + VelmeRel.Alraren.IsRegistered);

        }
        Debug.Log("IsRegistredFromInventory" + VelmeRel.Alraren.IsRegistered);

        if (PlayerPrefs.HasKey("LastUser") && User.CurrentUser != null)
        {
            if (PlayerPrefs.GetString("LastUser") == User.CurrentUser.Name)
            {
                VelmeRel.Alraren.HasUser = true;
                if (VelmeRel.Alraren.IsRegistered)
                {
                    Debug.Log("Last" + PlayerPrefs.GetString("LastUser"));
                    Debug.Log("current" + User.CurrentUser.Name);
                    VelmeRel.Alraren.IntroDone();
                }
                    
                else
                {
                    VelmeRel.Alraren.HasUser = false;
                    GameController.Instance.LoadUser(PlayerPrefs.GetString("LastUser"));
                    // The last player is loaded at start-up already, so LoadUser does nothing here.
                    VelmeRel.Alraren.ShowIntro();
                }
                    
            }
            else
            {
                VelmeRel.Alraren.HasUser = false;
                GameController.Instance.RegisterNewUser();
				VelmeRel.Alraren.ShowIntro();
            }
        }
        else
        {
            VelmeRel.Alraren.HasUser = false;
			GameController.Instance.RegisterNewUser();
			VelmeRel.Alraren.ShowIntro();
        }
        Debug.Log("Has User" + VelmeRel.Alraren.HasUser);
    }

    /// <summary>
    /// Debug builds answer true after one second. In release builds, if setup has not finished,
    /// only the pending flag is set, and OnInit clears it after a successful setup.
    /// </summary>
    public void IsUserRegistered(Action<bool> action)
    {
        userStateAction = action;
        if (Debug.isDebugBuild)
            StartCoroutine(_FakeCheckInventory());
        else if (!inited)
        {
            Debug.Log("delay");
            isCheckIvnentoryInLine = true;
        }
    }

    private IEnumerator _FakeCheckInventory()
    {
        yield return new WaitForSeconds(1f);
        if (userStateAction != null)
            userStateAction(true);
    }

    void OnDisable()
    {
        InAppEvents.OnSetupFinished -= OnInit;
        InAppEvents.OnQueryInventoryFinished -= OnQueryInventory;
        InAppEvents.OnPurchaseFinished -= OnPurchaseFinished;
    }

    public void CheckInventory()
    {
        Debug.Log("checking inventory");
        if (InAppEvents.OnQueryInventoryFinished == null)
            InAppEvents.OnQueryInventoryFinished += OnQueryInventory;
        // IDs keep the order of items.
        string[] IDs = new string[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            IDs[i] = items[i].ItemId;
        }
        InAppHelper.queryInventory(IDs);
        Debug.Log("OnInventory");
    }

    public void Buy(int itemIndex, onPurchaseDone action)
    {
        // itemIndex must be a valid index into items. Unlike Purchase, this does not set
        // failedAction.
        lastItemID = items[itemIndex].ItemId;

        this.action = action;
        InAppHelper.launchPurchase(items[itemIndex].ItemId, null);
    }

    /// <summary>
    /// Buys the store item itemId; done hears a finished purchase, failed an unsuccessful one.
    /// </summary>
    public void Purchase(string itemId, onPurchaseDone done, Action<string, string> failed)
    {
        lastItemID = itemId;

        this.action = done;
        // Whatever the outcome, the next OnPurchaseFinished clears this.
        this.failedAction = failed;
        InAppHelper.launchPurchase(itemId, null);
    }

    /// <summary>
    /// Consumes the purchase bought with accessToken; a token of no kept purchase fails.
    /// </summary>
    public void Consume(string accessToken, Action<bool, string, string> done, Action<string, string> failed)
    {
        Purchase purchase;
        // The null check comes first because Dictionary.TryGetValue throws on a null key. A listed
        // consumable was already removed when bought, so its token fails here.
        if (accessToken != null && boughtPurchases.TryGetValue(accessToken, out purchase))
        {
            InAppHelper.consumePurchase(purchase);
            boughtPurchases.Remove(accessToken);
            if (done != null)
                done(true, accessToken, purchase.getMsisdn());
        }
        else
        {
            if (failed != null)
                failed(accessToken, "no purchase with this token");
        }
    }
}


/// <summary>
/// Inspector-editable store item; IsConsumable makes OnPurchaseFinished consume the purchase as
/// soon as it succeeds.
/// </summary>
[Serializable]
public class ItemData
{
    public string ItemId;
    public bool IsConsumable;
}
