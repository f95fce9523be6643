/*
 * Lists the store items the current story part still needs, and each slot sends the player to its
 * item in the store. On opening, a part of any other type closes the window at once. Otherwise the
 * window shows the required items not yet owned. If all are owned, it shows those flagged in
 * haveToUseItems that are not the selected item of their category. If that list is also empty the
 * window closes; otherwise up to slots.Length items fill the slots, laid out symmetrically around
 * x=0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BriefItemSlot : MonoBehaviour {

	public delegate void slotClicked(StoreCategories category, int itemIndex);
    public event slotClicked OnClick;
    public GameObject myGameObject;
    public RectTransform myTransform;
	public Text titleText;
	public Image image;

	int index;
	public int Index {
		get {
			return index;
		}
	}

    StoreCategories category;
    int itemIndex;
    public bool IsActive {
        get {
            return myGameObject.activeSelf;
        }
    }

    public void Activate(StoreItemRefrence itemRefrence) {
        Activate(itemRefrence.category, itemRefrence.itemIndex);
    }

    /// <summary>
    /// The category and index are kept so a click can report them. The title and sprite come from
    /// the StoreDB entry.
    /// </summary>
    public void Activate(StoreCategories category, int itemIndex) {
        this.category = category;
        this.itemIndex = itemIndex;
		StoreItemStruct item = StoreDB.Instance.GetItemOfCategory(category, itemIndex);
		titleText.text = item.name;
		image.sprite = item.sprite;
		myGameObject.SetActive(true);
	}
	public void Deactivate() {
		myGameObject.SetActive(false);
	}

	public void Button_Clicked() {
		if (OnClick != null) {
		    OnClick(category, itemIndex);
		}
	}

}

public class StoryItemsNeededWindow : WindowBase {

	public BriefItemSlot[] slots;
	public Text descText;

    [Multiline]
	public string haveToBuyItemsText;

    [Multiline]
	public string haveToUseItemsText;

    bool haveToBuyItems;

    List<StoreItemRefrence> items;

	void Start() {
		for (int i = 0; i < slots.Length; i++) {
			slots[i].OnClick += StoryItemsNeededWindow_OnClick;
		}
	}

	void StoryItemsNeededWindow_OnClick (StoreCategories category, int itemIndex)
	{
		// These static defaults are handed to StoreController before the Store scene is loaded.
		StoreController.defaultCategory = category;
		StoreController.defaultItemIndex = itemIndex;
		Scene.Load(Scenes.Store);
	}

	protected override void Activated ()
	{
		base.Activated ();
		// This runs after the window is active and after base.Activated raised OnActivate, so
		// subscribers see the window open before it closes.
		if (GameController.Instance.currentStory.CurrentStoryPart.type != StoryPartType.HaveItem) {
			Deactivate();
			return;
		}

		items = new List<StoreItemRefrence>();
		for (int i = 0; i < GameController.Instance.currentStory.CurrentStoryPart.requiredItems.Length; i++) {
			if (!User.CurrentUser.HasItem(GameController.Instance.currentStory.CurrentStoryPart.requiredItems[i])) {
				items.Add(GameController.Instance.currentStory.CurrentStoryPart.requiredItems[i]);
			}
		}

        if (items.Count == 0) {
            descText.text = haveToUseItemsText;
            haveToBuyItems = false;
            // haveToUseItems is read in step with requiredItems by position.
            for (int i = 0; i < GameController.Instance.currentStory.CurrentStoryPart.haveToUseItems.Length; i++) {
                if (GameController.Instance.currentStory.CurrentStoryPart.haveToUseItems[i]) {
                    if (User.CurrentUser.GetSelectedItem(GameController.Instance.currentStory.CurrentStoryPart.requiredItems[i].category) != GameController.Instance.currentStory.CurrentStoryPart.requiredItems[i].itemIndex) {
                        items.Add(GameController.Instance.currentStory.CurrentStoryPart.requiredItems[i]);
                    }
                }
            }

            if (items.Count == 0) {
                Deactivate();
                return;
            }
        }
        else {
            haveToBuyItems = true;
        }

        descText.text = haveToBuyItems ? haveToBuyItemsText : haveToUseItemsText;

		// Slots are centred: an odd count puts slot 0 at x=0 and the rest at ±170, ±340; an even
		// count uses ±85, ±255. Example: with 2 items, slot 0 goes to +85 and slot 1 to -85.
		bool hasOddSlotsCount = Mathf.Min(slots.Length, items.Count) % 2 == 1;
		// Every slot is positioned, including deactivated ones, using the parity of the number of
		// slots shown.
		for (int i = 0; i < slots.Length; i++) {

            if (i < items.Count) {
                slots[i].Activate(items[i]);
            }
            else {
                slots[i].Deactivate();
            }
            float direction = i % 2 == 0 ? 1 : -1;
            float x = 0;
            if (hasOddSlotsCount) {
                // Integer division pairs the slots outward. Example, odd count with i=3: direction
                // is -1 and ((3-1)/2+1)*170 = 340, giving -340. Even count with i=2: 2/2*170+85 =
                // 255, with direction +1.
                x = i == 0 ? 0 : (((i - 1) / 2 + 1) * 170) * (direction);
            }
            else {
                x = (i / 2 * 170 + 85) * (direction);
            }
            slots[i].myTransform.anchoredPosition = new Vector2(x, slots[i].myTransform.anchoredPosition.y);
		}
	}
}
