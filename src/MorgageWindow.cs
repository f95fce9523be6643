/*
 * Dialog for buying a store item on a mortgage. One GetNumber picks the down payment and another
 * picks the number of installments, and the texts show the remaining price, the interest and the
 * installment amount as they change. A down payment change recomputes the remaining price and then
 * the installment figures. OK passes the chosen values to User.BuyByMorgage and closes the window
 * only on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class MorgageWindow : WindowBase {

	public GetNumber firstPayment;
	public GetNumber paymentsCount;
	public Text remainingText;
	public Text statsText;
	public Text shortResultText;
	public Text fullResultText;
	public Text originalPriceText;
	public string statsFormatString;
	public string resultFormatString;
	[Multiline]
	public string fullResultFormatString;

	public Image itemImage;
	public RectTransform contentTransform;

	private StoreItemStruct item;
	private int originalPrice;
	private int remainingPrice;
	private int eachPaymentAmount;


	void Start () {
		this.firstPayment.OnNumberChanged+=firstPayment_OnNumberChanged;
		this.paymentsCount.OnNumberChanged+=paymentsCount_OnNumberChanged;
	}

	public void Activate(StoreItemStruct item)
	{
		this.item = item;
		this.originalPrice = item.price;
		this.itemImage.sprite = item.sprite;
		// The down payment ranges from 25% to 90% of the price, rounded, and starts at the
		// minimum. A price of 1000 gives 250..900, starting at 250.
		this.firstPayment.SetMinAndMax (Mathf.RoundToInt (this.originalPrice * 0.25f),Mathf.RoundToInt (this.originalPrice * 0.9f));
		this.firstPayment.Number = Mathf.RoundToInt (this.originalPrice * 0.25f);
		// Installments range from 2 to 15 and start at 6.
		this.paymentsCount.SetMinAndMax (2,15);
		this.paymentsCount.Number = 6;
		// Called directly so the texts are filled before the player changes any digit.
		this.firstPayment_OnNumberChanged ();
		this.paymentsCount_OnNumberChanged ();
		this.originalPriceText.text = MathHelper.GetStringWithComma (this.originalPrice);
		this.contentTransform.anchoredPosition = new Vector2 (this.contentTransform.anchoredPosition.x, 0f);
		this.Activate ();
	}
	void paymentsCount_OnNumberChanged ()
	{
		// Avoids dividing by zero while the count is not yet set.
		if (this.paymentsCount.Number == 0)
			return;
		// Interest is 3% per installment on the remaining price. For 750 over 6 payments it adds
		// round(750*0.18) = 135, giving a total of 885, and each payment is 885/6 = 147 by integer
		// division.
		var total3=this.remainingPrice + Mathf.RoundToInt(this.remainingPrice*(this.paymentsCount.Number *3/100f));
		this.eachPaymentAmount = total3 / this.paymentsCount.Number;
		this.statsText.text = string.Format(this.statsFormatString,MathHelper.GetStringWithComma (this.remainingPrice),this.paymentsCount.Number *3,MathHelper.GetStringWithComma(total3));
		this.shortResultText.text = string.Format(this.resultFormatString,this.paymentsCount.Number,MathHelper.GetStringWithComma(this.eachPaymentAmount));
		this.fullResultText.text=string.Format(fullResultFormatString,this.firstPayment.Number,this.paymentsCount.Number,MathHelper.GetStringWithComma(this.eachPaymentAmount));
	}

	void firstPayment_OnNumberChanged ()
	{
		this.remainingPrice = this.originalPrice - this.firstPayment.Number;
		this.remainingText.text=string.Format(Formats.Instance.coinsFormat,MathHelper.GetStringWithComma(this.remainingPrice));
		this.paymentsCount_OnNumberChanged ();
	}

	public void OKButton_Click()
	{
		User.CurrentUser.BuyByMorgage (this.item,firstPayment.Number, eachPaymentAmount, paymentsCount.Number,this._Success,null);
	}

	void _Success()
	{
		this.Deactivate();
	}

	public void CancelButton_Click()
	{
		this.Deactivate ();
	}
}
