// A stand-in for the store billing plug-in's events (not the real package): InAppHelper raises
// them as its calls finish.
using System;

public static class InAppEvents
{
    public static Action<IabResult> OnSetupFinished;

    public static Action<IabResult, Inventory> OnQueryInventoryFinished;

    public static Action<IabResult, Purchase> OnPurchaseFinished;
}
