using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The "Store" scene: the store controller on its canvas, the categories, the items panel with
    /// its slots (one in the scene, the rest from the slot prefab), the instalment window with its
    /// two number pickers and the current instalment window. The section scenes load into its
    /// content.
    /// </summary>
    static class Store
    {
        static readonly string[] _categoryNames = { "Hairs", "Mustaches", "Shirts", "Pants", "Shoes", "Bikes", "Horns" };

        [SceneBuilder("Store")]
        static void BuildStore()
        {
            GameObject root = Build.Go("Store");
            RectTransform canvas = root.AddComponent<RectTransform>();
            canvas.sizeDelta = new Vector2(1280f, 720f);

            // The items panel comes first, so its Start has made the slots when the controller's
            // Start opens a category.
            ItemsPanel items = Build.Ui<ItemsPanel>("Items", canvas);
            items.titleTexts = _categoryNames;
            items.slotPrefab = Own(items.slotPrefab, Build.Prefab(_Slot("Slot", null).gameObject));
            items.sampleSlot = _Slot("Slot", items.slotsParent);
            items.normalColor = new Color(1f, 1f, 1f);
            items.selectedColor = new Color(0.6f, 1f, 0.6f);
            items.lockedColor = new Color(0.6f, 0.6f, 0.6f);
            items.notAvailableColor = new Color(1f, 0.6f, 0.6f);

            CategoriesPanel categories = Build.Ui<CategoriesPanel>("Categories", canvas);
            categories.waitBetween = 0.5f;
            categories.buttonAnimators = new Animator[_categoryNames.Length];
            for (int i = 0; i < _categoryNames.Length; i++)
            {
                Text button = Build.Ui<Text>(_categoryNames[i], categories.contentTransform);
                button.text = _categoryNames[i];
                categories.buttonAnimators[i] = button.gameObject.AddComponent<Animator>();
            }

            MorgageWindow morgage = Loader.Window<MorgageWindow>("Morgage Window", canvas);
            morgage.firstPayment = _Number("First Payment", morgage.transform, 5);
            morgage.paymentsCount = _Number("Payments Count", morgage.transform, 2);
            morgage.statsFormatString = "{0} coins left + {1}% interest = {2} coins";
            morgage.resultFormatString = "{0} payments of {1} coins";
            morgage.fullResultFormatString = "Pay {0} coins now,\nthen {1} payments of {2} coins, one each round";
            Build.Ui<Text>("OK", morgage.transform).text = "Buy on instalments";
            Build.Ui<Text>("Cancel", morgage.transform).text = "Cancel";

            CurrentMorgageItemWindow current = Loader.Window<CurrentMorgageItemWindow>("Current Morgage Window", canvas);
            current.descFormatString = "{0} payments of {1} coins left, {2} coins in all";
            Label(current.alreadyHasMorgageItemLayout, "You are already paying instalments for an item.");
            Label(current.payOverDuePaymentLayout, "Your instalment is overdue: pay it to use the item again.");
            Build.Ui<Text>("Pay", current.transform).text = "Pay one instalment";
            Build.Ui<Text>("Pay All", current.transform).text = "Pay all";

            StoreController store = Build.Add<StoreController>(root);
            store.scene = Scenes.Store;
            store.canvasTransform = Own(store.canvasTransform, canvas);
            store.contentTransform.sizeDelta = new Vector2(800f, 600f);
            store.itemsPanel = items;
            store.morgageWindow = morgage;
            store.currentMorgageWindow = current;
            Label(store.loadingGameObject, "Loading...");
            Build.Ui<Text>("Close", canvas).text = "Back";
        }

        /// <summary>Drops the blank placeholder Build.Add put in a field that the scene fills with a real object, and gives that object.</summary>
        internal static T Own<T>(T placeholder, T real) where T : Object
        {
            Object.DestroyImmediate(placeholder is Component c ? c.gameObject : placeholder);
            return real;
        }

        /// <summary>Shows a text on a placeholder object (an overlay or layout).</summary>
        internal static void Label(GameObject go, string text)
        {
            go.AddComponent<Text>().text = text;
        }

        /// <summary>A store slot; its overlays say locked, overdue, selected and coming soon, and its instalment and extra texts show with their overlays.</summary>
        static StoreSlot _Slot(string name, Transform parent)
        {
            StoreSlot slot = Build.Ui<StoreSlot>(name, parent);
            slot.myGameObject = Own(slot.myGameObject, slot.gameObject);
            slot.myTransform = Own(slot.myTransform, (RectTransform)slot.transform);
            slot.myTransform.sizeDelta = new Vector2(400f, 120f);
            Label(slot.lockOverlay, "Locked");
            Label(slot.lockMorgageOverlay, "Locked: instalment overdue");
            Label(slot.selectedOverlay, "Selected");
            Label(slot.notAvailableYeyOverlay, "Coming soon");
            slot.morgageText.transform.SetParent(slot.morgageOverlay.transform, false);
            slot.extraDescText.transform.SetParent(slot.extraDescGameObject.transform, false);
            // The overlays show once the slot shows an item.
            foreach (GameObject overlay in new[] { slot.lockOverlay, slot.lockMorgageOverlay, slot.selectedOverlay, slot.notAvailableYeyOverlay, slot.morgageOverlay, slot.extraDescGameObject })
            {
                overlay.SetActive(false);
            }
            return slot;
        }

        /// <summary>A number picker of that many digit boxes, the ones digit first.</summary>
        static GetNumber _Number(string name, Transform parent, int digits)
        {
            GetNumber number = Build.Ui<GetNumber>(name, parent);
            number.digitBoxes = new DigitBox[digits];
            for (int i = 0; i < digits; i++)
            {
                DigitBox box = Build.Ui<DigitBox>("Digit " + i, number.transform);
                box.myGameObject = Own(box.myGameObject, box.gameObject);
                box.myTransform = Own(box.myTransform, (RectTransform)box.transform);
                number.digitBoxes[i] = box;
            }
            return number;
        }
    }
}
