/*
 * Shows one store category as a vertical list of StoreSlot rows and keeps each row's lock,
 * mortgage and selection state in step with the current user. Start builds one slot for the
 * largest possible item count. Activate sets the category and calls RefreshItems, which orders the
 * items, fills or hides slots and scrolls to the chosen one. Slot clicks and mortgage requests are
 * re-raised as OnSlotClick and OnMorgageRequest with the item's store index. While the panel is
 * enabled, the user's purchase and selection events update the rows. Filled slots come first, so
 * the loops stop at the first inactive slot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemsPanel : MonoBehaviour {
	public string[] titleTexts;
	public Text titleText;
	private StoreSlot[] slots;
	public GameObject slotPrefab;
	public StoreSlot sampleSlot;
	public RectTransform slotsParent;
	public Animator myAnimator;
	public Color normalColor;
	public Color selectedColor;
	public Color lockedColor;
	public Color notAvailableColor;
	public event GameController.intDelegate 	OnSlotClick;
	private StoreCategories currentCategory;
	private int categoryIndex;
	private int selectedItemIndex;
	public int SelectedItemIndex { get{ return this.selectedItemIndex;} 
		// Recomputes every visible row's flags. An item counts as unlocked if it is free (price
		// 0), owned, or the mortgage item whose next payment is not yet due
		// (RoundsUntilNextPayment > 0). IsMorgage is set before IsUnlocked because the lock
		// overlay chosen depends on it.
		private set{
				this.selectedItemIndex=value;
				for(int i=0;i<this.slots.Length;i++)
				{
					if(!this.slots[i].IsActive)
						break;
				
					this.slots[i].IsMorgage=User.CurrentUser.IsThisMorgageItem(this.currentCategory,this.slots[i].Index);
					this.slots[i].IsUnlocked=StoreDB.Instance.GetItemOfCategory(this.currentCategory,this.slots[i].Index).price==0 || User.CurrentUser.HasItem(this.currentCategory,this.slots[i].Index) ||
										(User.CurrentUser.IsThisMorgageItem(this.currentCategory,this.slots[i].Index) && User.CurrentUser.RoundsUntilNextPayment>0);
					this.slots[i].IsSelected=this.slots[i].Index==this.selectedItemIndex;
			}
		}
	}

	const float SLOTS_DISTANCE = 70f;
	const float SLOTS_BEGIN_OFFSET=50f;

	// Use this for initialization
	void Start () {
		// Creating enough slots for the largest category means no slots need to be created when
		// the category changes.
		this.slots = new StoreSlot[StoreDB.Instance.GetMaximumItems ()];
		for (int i = 0; i < this.slots.Length; i++) {
			if (i == 0) {
				// The scene's sample slot is reused as slot 0, and its width sizes every other
				// slot.
				this.slots [i] = this.sampleSlot;
			} else {
				this.slots [i] = GameObject.Instantiate (slotPrefab).GetComponent<StoreSlot> ();
			}
			this.slots [i].name = "Slot " + i;
			this.slots [i].myTransform.SetParent (this.slotsParent);
			// Rows stack downward: slot i sits at y = -(i*(height+70) + 50), so with a height of
			// 100, slot 2 is at -390.
			this.slots [i].myTransform.anchoredPosition = new Vector2 (0f, -i*(this.slots [i].myTransform.rect.height + SLOTS_DISTANCE) - SLOTS_BEGIN_OFFSET);
			this.slots [i].myTransform.localScale=Vector3.one;
			this.slots [i].myTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, sampleSlot.myTransform.rect.width);
			this.slots[i].OnClick+=Slot_OnClick;
			this.slots[i].OnMorgageRequest+=ItemsPanel_OnMorgageRequest;

		}
	}

	void OnEnable()
	{
		// These subscriptions are paired with OnDisable, so a hidden panel ignores user events.
		User.CurrentUser.OnBuySomething+=this.CurrentUser_OnBuySomething;
		User.CurrentUser.OnSelectedItemChanged += this.CurrentUser_OnSelectedItemChanged;

	}

	void OnDisable()
	{
		User.CurrentUser.OnBuySomething-=this.CurrentUser_OnBuySomething;
		User.CurrentUser.OnSelectedItemChanged -= this.CurrentUser_OnSelectedItemChanged;
	}

	void CurrentUser_OnSelectedItemChanged (StoreCategories category, int index)
	{
		if (category == this.currentCategory) {
			this.SelectedItemIndex=index;
		}
	}

	void CurrentUser_OnBuySomething (StoreCategories category, int index)
	{
		// Only the matching visible row is unlocked; the other rows and flags are left unchanged.
		if (category == this.currentCategory) {
			for(int i=0;i<this.slots.Length;i++)
			{
				if(!this.slots[i].IsActive)
					break;
				if(this.slots[i].Index==index)
				{
					this.slots[i].IsUnlocked=true;
					break;
				}
			}
		}
	}

	void Slot_OnPlay (int index)
	{
		
	}

	void Slot_OnClick (int index)
	{
		if (this.OnSlotClick != null) {
			this.OnSlotClick (index);
		}
	}

	void ItemsPanel_OnMorgageRequest (int index)
	{
		if (this.OnMorgageRequest != null) {
			this.OnMorgageRequest (index);
		}
	}

	/// <summary>
	/// Clears the highlight on the previously selected row, stores the new index, then highlights
	/// the row with that store index.
	/// </summary>
	public void SelectItem(int index)
	{
		for(int i=0;i<this.slots.Length;i++)
		{
			if(!this.slots[i].IsActive)
				return;
			if(this.slots[i].Index==this.selectedItemIndex)
			{
				this.slots[i].IsSelected=false;
				break;
			}
		}
		this.selectedItemIndex = index;
		for(int i=0;i<this.slots.Length;i++)
		{
			if(!this.slots[i].IsActive)
				return;
			if(this.slots[i].Index==this.selectedItemIndex)
			{
				this.slots[i].IsSelected=true;
				break;
			}
		}
	}

	public void Activate(int categoryIndex,float wait)
	{
		this.categoryIndex = categoryIndex;
		this.currentCategory = (StoreCategories)categoryIndex;
		this.RefreshItems ();

		// The "in" animator flag slides the panel in, and Deactivate clears it.
		myAnimator.SetBool ("in", true);
	}

	public void RefreshItems()
	{		var items = StoreDB.Instance.GetArrayOfCategory (this.currentCategory);
		var order = new StoreItemStruct[items.Length];
		for(int i=0;i<items.Length;i++)
		{
			if(items[i].orderIndex  >=0)
			{
				if(order[items[i].orderIndex]!=null)
				{
					Debug.Log("--- category "+this.currentCategory+" two item want to be in position "+items[i].orderIndex+", items "+i+" and "+order[items[i].orderIndex].StoreIndex);
				}
				order[items[i].orderIndex]  = items[i];
			}
		}
		// Empty positions are then filled in array order with the items not placed yet.
		var j = 0;
		// Example: with items A (order 1), B and C (no order), A goes to position 1, then B fills
		// position 0 and C fills position 2.
		for(int i=0;i<items.Length;i++)
		{
			if(order[i]==null)
			{
				while(Array.IndexOf(order,items[j])>=0) j++;
				order[i]=items[j++];
			}
		}

		this.selectedItemIndex = -1;

		for (int i = 0; i < this.slots.Length; i++) {
			if (i < order.Length) {
				var storeIndex=order[i].StoreIndex;
				var isUnlocked=User.CurrentUser.HasItem(this.currentCategory,storeIndex) || order[i].price==0;
				var isMorgage=User.CurrentUser.IsThisMorgageItem(this.currentCategory,storeIndex);
				if(isMorgage && User.CurrentUser.RoundsUntilNextPayment>0)
					isUnlocked=true;
				// The highlight is based on the user's selected item for this category.
				var isSelected=User.CurrentUser.GetSelectedItem(this.currentCategory)==storeIndex;
				this.slots[i].Activate(order[i].StoreIndex,order[i].name,order[i].extraDescription,order[i].price,order[i].sprite,isUnlocked,isSelected,order[i].NotAvailableYet,isMorgage);
			} else {
				this.slots [i].Deactivate ();
			}
		}
		this.SelectedItemIndex = User.CurrentUser.GetSelectedItem (this.currentCategory);
		// The content height fits every item: count * (70 + slot height) + 50.
		this.slotsParent.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, items.Length * (SLOTS_DISTANCE + this.sampleSlot.myTransform.rect.height) + SLOTS_BEGIN_OFFSET);
		int chosenSlot = 0;
		// A pending StoreController.defaultItemIndex takes priority and is used directly as a slot
		// position. It is reset to -1 so it applies only once.
		if (StoreController.defaultItemIndex != -1) {
			chosenSlot = StoreController.defaultItemIndex;
			StoreController.defaultItemIndex = -1;
		} else {
			for (int i = 0; i < this.slots.Length; i++) {
				if (!this.slots [i].IsActive) {
					break;
				}

				if (this.slots [i].Index == this.selectedItemIndex) {
					chosenSlot = i;
					break;
				}
			}
		}

		var s = -this.slots [chosenSlot].myTransform.anchoredPosition.y ;
		// Scrolls so the chosen row sits near the top. Slot 2 at -390 with height 100 gives 340,
		// and the value is clamped at 0 so the list never scrolls above its start.
		this.slotsParent.anchoredPosition = new Vector2 (0f, Mathf.Max (0f, s - this.sampleSlot.myTransform.rect.height / 2f));
	}

	public void ShowItem(int itemIndex)
	{
		ShowItem (itemIndex, 0, true);
	}

	public void ShowItem(int itemIndex,int offPercent)
	{
		ShowItem (itemIndex, offPercent, true);
	}

	/// <summary>
	/// Translates the store index into a slot position and returns early if an inactive slot is
	/// reached first. When actuallyShowIt is true, it scrolls so the row sits 100 units below the
	/// top. It then sets the row's OffPercent.
	/// </summary>
	public void ShowItem(int itemIndex,int offPercent,bool actuallyShowIt)
	{
		for (int i = 0; i < this.slots.Length; i++) {
			if (!this.slots [i].IsActive) {
				return;
			}

			if (this.slots [i].Index == itemIndex) {
				itemIndex=i;
				break;
			}
		}
		if (actuallyShowIt) {
			var s = -this.slots [itemIndex].myTransform.anchoredPosition.y ;
			this.slotsParent.anchoredPosition = new Vector2 (this.slotsParent.anchoredPosition.x, s-100f);
		}
		this.slots [itemIndex].OffPercent = offPercent;
	}

	public void Deactivate()
	{
		myAnimator.SetBool ("in", false);
	}

	public event GameController.intDelegate OnMorgageRequest;
}
