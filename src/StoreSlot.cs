/*
 * One row in the store list. It shows an item's title, price, picture and optional extra
 * description, and switches overlays and background color for the lock, mortgage, selection and
 * not-yet-available states. Activate fills the row and then sets the state properties, whose
 * setters update the visuals at once. Its buttons raise OnClick or OnMorgageRequest with the
 * item's store index, not the row position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoreSlot : MonoBehaviour {

	public GameObject myGameObject;
	public GameObject lockOverlay;
	public GameObject lockMorgageOverlay;
	public GameObject selectOverlay;
	public GameObject selectedOverlay;
	public GameObject notAvailableYeyOverlay;
	public GameObject morgageOverlay;
	public GameObject extraDescGameObject;
	public RectTransform myTransform;
	public RectTransform extraDescTransform;
	public Text titleText;
	public Text priceText;
	public Text morgageText;
	public Text extraDescText;
	public Image image;
	public Image backgroundImage;
	private int index;
	private bool isMorgage;
	private bool isUnlocked;
	private bool isSelected;
	private bool isNotAvailable;
	private float offPercent;
	public event slotClicked  OnClick;
	public event slotClicked  OnMorgageRequest;

	public int Index { 
		get {
			return this.index;
		}
	}

	/// <summary>
	/// Based on the GameObject's own active flag; ItemsPanel treats the first inactive row as the
	/// end of the list.
	/// </summary>
	public bool IsActive { 
		get {
			return this.myGameObject.activeSelf;
		}
	}

	public bool IsMorgage { get{ return this.isMorgage;} set{ this.isMorgage = value; 
			// While the item is not available, the mortgage overlay and text are left untouched.
			if(!this.IsNotAvailable)
			{
				if(this.isMorgage) {
					this.morgageText.text = string.Format(Formats.Instance.morgagesRemainedFormat, User.CurrentUser.PaymentsRemained);


					this.morgageOverlay.SetActive(true);
				}
				else
				{
					this.morgageOverlay.SetActive(false);
				}
			}
	} }

	public bool IsUnlocked { get{ return this.isUnlocked;} set{ this.isUnlocked = value; 
			// The lock overlay shown depends on isMorgage, so IsMorgage must be set first, as
			// Activate does.
			if(!this.IsNotAvailable)
			{
				if(this.isMorgage)
				{
					this.lockOverlay.SetActive(false);
					this.lockMorgageOverlay.SetActive(!this.isUnlocked);
				}
				else
				{
					this.lockMorgageOverlay.SetActive(false);
					this.lockOverlay.SetActive(!this.isUnlocked);
				}
				this._SetColor();
			}
	} }

	public bool IsSelected { get{ return this.isSelected;} set{
			// While the item is not available, the selected flag and overlays are not changed.
			if(!this.IsNotAvailable)
			{
				this.isSelected = value;
				this.selectOverlay.SetActive(!this.isSelected);
				this.selectedOverlay.SetActive(this.isSelected);
				this._SetColor ();
			}
	} }
	public bool IsNotAvailable { get{ return this.isNotAvailable;} set{ this.isNotAvailable = value; 
			// Only the regular lock overlay is hidden here; the mortgage lock overlay keeps its
			// state.
			if(this.isNotAvailable)
			{
				this.lockOverlay.SetActive(false);
			}
			this.notAvailableYeyOverlay.SetActive(this.isNotAvailable);
			this._SetColor();
	} }

	public float OffPercent { get{ return this.offPercent;} set{ this.offPercent = value;}}

	/// <summary>
	/// Priority runs not available, then locked, then selected, then normal. The colors come from
	/// ItemsPanel through StoreController.Instance.
	/// </summary>
	void _SetColor()
	{
		if (this.isNotAvailable) {
			this.backgroundImage.color = StoreController.Instance.itemsPanel.notAvailableColor;
		} else if (!this.isUnlocked) {
			this.backgroundImage.color = StoreController.Instance.itemsPanel.lockedColor;
		} else if (this.isSelected) {
			this.backgroundImage.color = StoreController.Instance.itemsPanel.selectedColor;
		} else {
			this.backgroundImage.color = StoreController.Instance.itemsPanel.normalColor;
		}
	}
	public void Activate(int index,string title,string extraDesc,int price, Sprite sprite,bool isUnlocked,bool isSelected,bool isNotAvailable,bool isMorgage)
	{
		this.index=index;

		// extraDesc must not be null because Trim is called on it.
		if (string.IsNullOrEmpty (extraDesc.Trim ())) {
			this.extraDescGameObject.SetActive(false);
		} else {
			this.extraDescGameObject.SetActive(true);
			int numberOfLines;
			this.extraDescText.text=MathHelper.BreakIntoLines (extraDesc, 22, out numberOfLines);
			// The height grows with the line count: 22 + 28 per line, so 3 lines give 106.
			this.extraDescTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, 22 + numberOfLines*28);
		}
		// A positive price is shown in coins. Zero or negative indexes CoinsSettings.inAppPrices
		// by absolute value, so -2 shows inAppPrices[2] in the tomans format.
		if (price > 0) {
			this.priceText.text = string.Format (Formats.Instance.coinsFormat, MathHelper.GetStringWithComma (price));
		} else {
			this.priceText.text = string.Format (Formats.Instance.tomansFormat, MathHelper.GetStringWithComma(CoinsSettings.Instance.inAppPrices[Mathf.Abs(price)]));
		}
		this.titleText.text = title;

		this.image.sprite = sprite;
		// IsMorgage is set before IsUnlocked because the unlocked setter chooses its overlay from
		// isMorgage.
		this.IsMorgage = isMorgage;
		this.IsUnlocked = isUnlocked;
		this.IsSelected = isSelected;
		this.IsNotAvailable = isNotAvailable;
		this.myGameObject.SetActive (true);
	}

	public void Deactivate()
	{
		this.myGameObject.SetActive (false);
	}

	public void Button_Clicked()
	{
		if (OnClick != null) {
			OnClick (this.index);
		}
	}

	public void MorgageButton_Clicked()
	{
		if (OnMorgageRequest != null) {
			OnMorgageRequest (this.index);
		}
	}

	public delegate void slotClicked(int index);
}
