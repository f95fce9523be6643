/*
 * Window that describes the current user's mortgage item. It shows the item's sprite and a text
 * with the remaining payments, the per-payment amount and their total, and offers to pay either
 * one installment or the whole remainder. One of its two layouts is switched on before the window
 * is activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentMorgageItemWindow : WindowBase
{
    public Image itemImage;
    public Text descText;

    public GameObject alreadyHasMorgageItemLayout;
    public GameObject payOverDuePaymentLayout;

    [Multiline]
    public string descFormatString;

    private int totalAmount;

    protected override void Activating()
    {
        StoreItemStruct item = StoreDB.Instance.GetItemOfCategory(User.CurrentUser.MorgageItem.category, User.CurrentUser.MorgageItem.itemIndex);
        itemImage.sprite = item.sprite;
        // Computed when the window activates and reused by PayAllButton_Click; for example, 3
        // payments of 1000 give 3000.
        totalAmount = User.CurrentUser.PaymentsRemained * User.CurrentUser.EveryPaymentAmount;
        descText.text = string.Format(descFormatString, User.CurrentUser.PaymentsRemained, MathHelper.GetStringWithComma(User.CurrentUser.EveryPaymentAmount), MathHelper.GetStringWithComma(totalAmount));
    }

    public void ActivateAlreadyHasMorgageItem()
    {
        alreadyHasMorgageItemLayout.SetActive(true);
        payOverDuePaymentLayout.SetActive(false);
        Activate();
    }

    public void ActivatePayOverduePayment()
    {
        alreadyHasMorgageItemLayout.SetActive(false);
        payOverDuePaymentLayout.SetActive(true);
        Activate();
    }

    public void PayButton_Click()
    {
        User.CurrentUser.PayMorgage(_PayDone, null);
    }

    void _PayDone()
    {
        Deactivate();
    }
    
    public void PayAllButton_Click()
    {
        // On a completed purchase, _PayAllDone cancels the mortgage and closes the window; paying
        // a single installment only closes it.
        User.CurrentUser.Buy(totalAmount, _PayAllDone, null);
    }

    void _PayAllDone()
    {
        User.CurrentUser.CancelMorgage();
        Deactivate();
    }

}
