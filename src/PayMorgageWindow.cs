/*
 * Window for paying on the user's current mortgage item. On activation it shows the item, the
 * installments left and the total owed. It picks one of three layouts from RoundsUntilNextPayment:
 * positive means an early payment, zero means a payment is due, and negative means overdue. Its
 * buttons pay one installment, pay off everything and cancel the mortgage, or postpone after a
 * warning.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayMorgageWindow : WindowBase {

	public Image itemImage;
	public Text descText;
	public GameObject payMorgageLayout;
	public GameObject earlyPayLayout;
	public GameObject payOverDuePaymentLayout;
	public Text myText;
	public string payString;
	public string earlyPayString;
	public string payOverdueString;

	[Multiline]
	public string descFormatString;

	private int totalAmount;
	private bool isPaymentOverdue;

	protected override void Activating ()
	{
		var itemStruct = StoreDB.Instance.GetItemOfCategory (User.CurrentUser.MorgageItem.category, User.CurrentUser.MorgageItem.itemIndex);
		this.itemImage.sprite = itemStruct.sprite;
		// The amount left is installments remaining times the installment amount; for example, 4 ×
		// 150 = 600. PayAll charges this total.
		this.totalAmount = User.CurrentUser.PaymentsRemained * User.CurrentUser.EveryPaymentAmount;
		this.descText.text=string.Format(descFormatString, User.CurrentUser.PaymentsRemained,MathHelper.GetStringWithComma(User.CurrentUser.EveryPaymentAmount),MathHelper.GetStringWithComma(totalAmount));
		if (User.CurrentUser.RoundsUntilNextPayment > 0) {
			this.isPaymentOverdue = false;
			this.myText.text = TextDictionary.Instance.FormatText (this.earlyPayString);
			this.earlyPayLayout.SetActive (true);
			this.payMorgageLayout.SetActive (false);	
			this.payOverDuePaymentLayout.SetActive (false);
		} else if (User.CurrentUser.RoundsUntilNextPayment==0) {
			this.isPaymentOverdue = false;
			this.myText.text = TextDictionary.Instance.FormatText (this.payString);
			this.payMorgageLayout.SetActive (true);
			this.earlyPayLayout.SetActive (false);	
			this.payOverDuePaymentLayout.SetActive (false);
		} else {
			// Remembered so that after an overdue payment the user can be offered to use the item
			// again.
			this.isPaymentOverdue = true;
			this.myText.text = TextDictionary.Instance.FormatText (payOverdueString);
			this.payMorgageLayout.SetActive (false);
			this.earlyPayLayout.SetActive (false);	
			this.payOverDuePaymentLayout.SetActive (true);
		}


	}

	public void PayButton_Click()
	{
		User.CurrentUser.PayMorgage (this._PayDone,null);
	}

	void _PayDone()
	{
		this.Deactivate ();
		if (this.isPaymentOverdue) {
			// Only after an overdue payment is the player asked whether to select the mortgage
			// item.
			CommonUI.Instance.messageBox.Ask (TextMessages.WantToSelectMorgageItem, this._SelectMorgageItem, null);
		}

	}

	void _SelectMorgageItem()
	{
		User.CurrentUser.ItemSelected (User.CurrentUser.MorgageItem.category, User.CurrentUser.MorgageItem.itemIndex);
	}

	public void PayAllButton_Click()
	{
		// The full remainder is charged as one purchase, and the mortgage is cancelled only in the
		// success callback.
		User.CurrentUser.Buy (totalAmount, this._PayAllDone,null);
	}
	void _PayAllDone()
	{
		User.CurrentUser.CancelMorgage ();
		this.Deactivate ();
	}

	public void LaterButton_Click()
	{
		// If the player confirms the warning, StoreDB swaps another item in for the mortgage item
		// and the window closes. Declining also closes it.
		CommonUI.Instance.messageBox.Ask (TextMessages.NotPayingMorgageConsequenses,_SetAnotherItemInsteadOfMorgageItem,this.CloseButton_Click);
	}

	void _SetAnotherItemInsteadOfMorgageItem()
	{
		StoreDB.Instance.SetSomeItemInsteadOfMorgageItem ();
		this.CloseButton_Click ();
	}
}
