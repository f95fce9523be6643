/// <summary>
/// Restore and purchase outcomes; one success kind raises no alarm.
/// </summary>
public enum PurchaseState
{
    RestoreSuccessful,
    PurchaseSuccessfulNoAlarm,
    PurchaseSuccessful,
    RestoreFailed,
    PurchaseFailed,
}
