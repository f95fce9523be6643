// A stand-in for the store billing plug-in (not the real package). No store is reached and no
// one pays: setup succeeds, the inventory holds only SKUs recorded as owned, and a purchase or
// subscription finishes unsuccessfully. The store keeps owned SKUs on its side, here in the file
// billing-owned.txt under Application.persistentDataPath, so they survive a restart. Only a test
// records one (RecordPurchaseForTests); that purchase is then delivered once, to the first launch
// of its SKU. Every answer is given at once, inside the call, through InAppEvents.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class InAppHelper
{
    const string OwnedFileName = "billing-owned.txt";

    static string msisdn = string.Empty;

    // SKUs a test recorded whose purchase has not been delivered to a launch yet, kept in a file
    // too, since the test records it before the game starts.
    const string UndeliveredFileName = "billing-undelivered.txt";

    public static void initHelper(string publicKey, string part1, string part2, bool debug)
    {
        Debug.Log("billing: setup done");
        if (InAppEvents.OnSetupFinished != null)
            InAppEvents.OnSetupFinished(new IabResult(IabResult.ResponseOk));
    }

    /// <summary>The buyer's phone number, given to every purchase from now on.</summary>
    public static void setMsisdn(string msisdn, bool b)
    {
        InAppHelper.msisdn = msisdn;
    }

    /// <summary>Reports every owned SKU's purchase, and details of the SKUs in skus.</summary>
    public static void queryInventory(string[] skus)
    {
        Inventory inventory = new Inventory();
        foreach (string sku in _ReadOwned())
            inventory._AddPurchase(new Purchase(sku, _Token(sku), msisdn));
        foreach (string sku in skus)
            inventory._AddSkuDetails(sku);

        if (InAppEvents.OnQueryInventoryFinished != null)
            InAppEvents.OnQueryInventoryFinished(new IabResult(IabResult.ResponseOk), inventory);
    }

    public static void launchPurchase(string sku, string payload)
    {
        _Launch(sku);
    }

    public static void launchSubscriptionPurchase(string sku, string payload)
    {
        _Launch(sku);
    }

    /// <summary>The store forgets the purchase: its SKU is owned no more.</summary>
    public static void consumePurchase(Purchase purchase)
    {
        List<string> owned = _ReadOwned();
        if (owned.Remove(purchase.getSku()))
            _WriteOwned(owned);
        Debug.Log("billing: consumed " + purchase.getSku());
    }

    /// <summary>
    /// For tests only: records sku as bought by this user, as the store would after a payment.
    /// It shows in the inventory until consumed, and the next launch of sku delivers it.
    /// </summary>
    public static void RecordPurchaseForTests(string sku)
    {
        List<string> owned = _ReadOwned();
        if (!owned.Contains(sku))
        {
            owned.Add(sku);
            _WriteOwned(owned);
        }
        List<string> undelivered = _ReadOwned(UndeliveredFileName);
        undelivered.Add(sku);
        _WriteOwned(undelivered, UndeliveredFileName);
    }

    // A recorded, still owned SKU is delivered with its token; anything else is not paid.
    static void _Launch(string sku)
    {
        IabResult result;
        Purchase purchase;
        List<string> undelivered = _ReadOwned(UndeliveredFileName);
        if (undelivered.Remove(sku) && _ReadOwned().Contains(sku))
        {
            _WriteOwned(undelivered, UndeliveredFileName);
            Debug.Log("billing: purchase of " + sku + " delivered");
            result = new IabResult(IabResult.ResponseOk);
            purchase = new Purchase(sku, _Token(sku), msisdn);
        }
        else
        {
            Debug.Log("billing: purchase of " + sku + " not paid");
            result = new IabResult(IabResult.ResponseUserCanceled);
            purchase = new Purchase(sku, string.Empty, msisdn);
        }

        if (InAppEvents.OnPurchaseFinished != null)
            InAppEvents.OnPurchaseFinished(result, purchase);
    }

    static string _Token(string sku)
    {
        return "token." + sku;
    }

    static string _OwnedPath(string file = OwnedFileName)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }

    static List<string> _ReadOwned(string file = OwnedFileName)
    {
        List<string> owned = new List<string>();
        if (File.Exists(_OwnedPath(file)))
        {
            foreach (string line in File.ReadAllLines(_OwnedPath(file)))
                if (line.Length > 0)
                    owned.Add(line);
        }
        return owned;
    }

    static void _WriteOwned(List<string> owned, string file = OwnedFileName)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(_OwnedPath(file), owned);
    }
}
