// A stand-in for the store billing plug-in's inventory (not the real package): the purchases the
// store keeps for this user, and details of the SKUs asked about.
using System.Collections.Generic;

public class Inventory
{
    readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();
    readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();

    internal Inventory()
    {
    }

    /// <summary>The purchase of sku the store keeps, or null when it is not owned.</summary>
    public Purchase getPurchase(string sku)
    {
        Purchase purchase;
        return purchases.TryGetValue(sku, out purchase) ? purchase : null;
    }

    /// <summary>The details of sku, or null when it was not asked about.</summary>
    public SkuDetails getSkuDetails(string sku)
    {
        SkuDetails skuDetails;
        return details.TryGetValue(sku, out skuDetails) ? skuDetails : null;
    }

    internal void _AddPurchase(Purchase purchase)
    {
        purchases[purchase.getSku()] = purchase;
    }

    internal void _AddSkuDetails(string sku)
    {
        details[sku] = new SkuDetails();
    }
}
