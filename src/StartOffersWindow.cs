/*
 * A pre-run offer picker where at most one offer is held at a time. Each StartOfferSlot toggles
 * its own selection and raises OnSelected or OnDeselected with its index. The window charges
 * through User.Buy on selection and refunds the price when the held slot is deselected. The Let's
 * Go button is usable only while an offer is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartOfferSlot : MonoBehaviour {
	public Text titleText;
	public Text priceText;
	public GameObject buyLayoutGameObject;
	public GameObject selectedLayoutGameObject;
	public Image itemImage;

	bool isSelected;
	int index;

	public event GameController.intDelegate OnSelected;
	public event GameController.intDelegate OnDeselected;

	public bool IsSelected {
		get {
			return isSelected;
		}
		set {
			// The events fire only on a real change, but both layouts are set on every assignment,
			// so assigning the same value still redraws.
			if (isSelected != value) {
				isSelected = value;
				if (isSelected) {
					if (OnSelected != null) {
						OnSelected(index);
					}
				}
				if (!isSelected) {
					if (OnDeselected != null) {
						OnDeselected(index);
					}
				}
			}
			selectedLayoutGameObject.SetActive(isSelected);
			buyLayoutGameObject.SetActive(!isSelected);
		}
	}

	public int Index {
		get {
			return index;
		}
		set {
			index = value;
		}
	}

	public void SetUp(int index, string title, string price, Sprite image) {
		titleText.text = title;
		priceText.text = price;
		itemImage.sprite = image;
		itemImage.SetNativeSize();
		this.index = index;
		// If this slot was selected, this raises OnDeselected, which refunds only when the index
		// matches the window's selectedIndex.
		IsSelected = false;
	}

	public void Button_Click() {
		IsSelected = !isSelected;
	}

}

public class StartOffersWindow : WindowBase {
	public StartOfferSlot[] slots;
	public StartOffer[] offers;
	public Button letsGoButton;

	int selectedIndex;
	public int SelectedIndex {
		get {
			return selectedIndex;
		}
		set {
			selectedIndex = value;
			letsGoButton.interactable = selectedIndex != -1;
		}
	}

	void Start() {
		for (int i = 0; i < slots.Length; i++) {
			slots[i].OnSelected += StartOffersWindow_OnSelected;
			slots[i].OnDeselected += StartOffersWindow_OnDeselected;
		}
	}

	void StartOffersWindow_OnDeselected (int index)
	{
		if (selectedIndex == index) {
			User.CurrentUser.Coins += offers[index].price;
			SelectedIndex = -1;
		}
	}

	void StartOffersWindow_OnSelected (int index)
	{
		if (selectedIndex != index) {
			User.CurrentUser.Buy(offers[index].price, delegate
			{
				// The old slot is deselected before SelectedIndex changes, so its OnDeselected
				// still matches and refunds the old price. Example: holding 0 and buying 2 refunds
				// offer 0, then holds 2.
				if (selectedIndex != -1)	slots[selectedIndex].IsSelected = false;
				SelectedIndex = index;
			},
			delegate {
				// On failure the slot reverts. Its OnDeselected does not match selectedIndex, so
				// nothing is refunded.
				slots[index].IsSelected = false;
			});
		}
	}

	protected override void Activating ()
	{
		base.Activating ();
		// Cleared before the slots are reset, so an offer bought earlier is not refunded.
		SelectedIndex = -1;
		for (int i = 0; i < slots.Length; i++) {
			//	meters
			string title = Formats.Instance.GetDistanceString(offers[i].meters);
			// offers and slots are paired by index, so offers needs at least as many entries as
			// slots.
			slots[i].SetUp(i, title, string.Format(Formats.Instance.coinsFormat, offers[i].price), offers[i].sprite);
		}
	}

	public void LetsGoButton_Click() {
		CloseButton_Click();
	}

	public StartOffer SelectedOffer {
		get {
			if (selectedIndex >= 0 && selectedIndex < offers.Length) {
				return offers[selectedIndex];
			}
			return null;
		}
	}

}

[System.Serializable]
public class StartOffer {
	public int meters;
	public float time;
	public int price;
	public Sprite sprite;
}
