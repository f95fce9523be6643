/*
 * Runs the store scene. It keeps a static instance that slots reach, loads each category's section
 * as an additive scene, and routes item-panel events to buying, selecting or the mortgage windows.
 * Without a GameController it only asks Scene.LoadGame for Scenes.Store. Otherwise Start wires the
 * panel, opens defaultCategory, and hides both mortgage windows. A loaded section reports back
 * through SectionLoaded, which hides the loading indicator and fits the section's camera viewport
 * to the content area. The static defaults let other code choose what opens first, and each is
 * reset once used.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreController : SceneBase {

	private static StoreController _instance;

	public static StoreController Instance { get {
			return _instance;
		}
	}

	void Awake ()
	{
		// StoreSlot reads its colors through this instance, so it must be set before any slot
		// changes state.
		_instance = this;
	}
	
	void OnDestroy ()
	{
		_instance = null;
	}

	public GameObject loadingGameObject;
	public RectTransform canvasTransform;
	public RectTransform contentTransform;
	public ItemsPanel itemsPanel;
	public Camera cam;
	public MorgageWindow morgageWindow;
	public CurrentMorgageItemWindow currentMorgageWindow;
	public static StoreCategories defaultCategory = StoreCategories.Bikes;
	public static int defaultItemIndex=-1;
	private bool initialLoad;
	private StoreSectionBase currentSubStoreSection;

	private StoreCategories currentCategory;

	public StoreCategories CurrentCategory { get {
			return this.currentCategory;
		}
	}
	protected override void Start () {
		if (GameController.Instance == null) {
			Scene.LoadGame (Scenes.Store);
		} else {
			var parent=(RectTransform)this.contentTransform.parent;
			var currentAnchored=new Vector2 ();
			currentAnchored.x = this.canvasTransform.rect.width / 2f + this.contentTransform.anchoredPosition.x+parent.anchoredPosition.x;
			currentAnchored.y = this.canvasTransform.rect.height / 2f + this.contentTransform.anchoredPosition.y+parent.anchoredPosition.y;
			this.contentTransform.SetParent (parent);
			this.itemsPanel.OnSlotClick += this.itemsPanel_OnSlotClick;
			this.itemsPanel.OnMorgageRequest += this.itemsPanel_OnMorgageRequest;
			this.initialLoad=true;
			// A non-bike default goes through CategoryButton_Click, which also opens the items
			// panel. The bikes default only loads its section.
			if(defaultCategory!=StoreCategories.Bikes)
			{
				this.CategoryButton_Click ((int)defaultCategory);
			}
			else
			{
				this.currentCategory=defaultCategory;
				this._LoadSection(StoreController.GetStoreSectionFromCategory(defaultCategory));
			}
			// Reset so the next visit opens bikes unless the default is set again.
			defaultCategory=StoreCategories.Bikes;
			this.currentMorgageWindow.OnClose+=morgageWindow_OnClose;
			this.currentMorgageWindow.Deactivate();

			this.morgageWindow.OnClose+=morgageWindow_OnClose;
			this.morgageWindow.Deactivate();
		}
	}


	void morgageWindow_OnClose ()
	{
	}
	public void BackToCategoriesButton_Click()
	{
		this.itemsPanel.Deactivate ();
		if (this.currentSubStoreSection != null) {
			this.currentSubStoreSection.BackToStoreMainPage ();
		}
	}

	/// <summary>
	/// An owned item is selected. A mortgage item opens the overdue payment window if its payment
	/// is overdue (RoundsUntilNextPayment &lt; 0), and otherwise it is selected without being
	/// owned. An item that is not yet available only logs. Any other item is bought.
	/// </summary>
	void itemsPanel_OnSlotClick (int n)
	{
		var si = StoreDB.Instance.GetItemOfCategory (this.currentCategory, n);
		if (User.CurrentUser.HasItem (si.Category,si.StoreIndex)) {
			User.CurrentUser.ItemSelected (si);
		} else {
			if(User.CurrentUser.IsThisMorgageItem(si.Category,si.StoreIndex))
			{
				if(User.CurrentUser.RoundsUntilNextPayment<0)
				{
					this.currentMorgageWindow.ActivatePayOverduePayment();
				}
				else
				{
					User.CurrentUser.ItemSelected (si);
				}
			}
			else if(si.NotAvailableYet)
			{
				Debug.Log("TODO add message Not available");
			}
			else
			{
				User.CurrentUser.Buy (si,null,null);
			} 
		}
	}

	void itemsPanel_OnMorgageRequest (int n)
	{
		// Only one mortgage is allowed at a time, so a second request shows the existing one
		// instead.
		if (User.CurrentUser.HasMorgageItem) {
			this.currentMorgageWindow.ActivateAlreadyHasMorgageItem ();
		} else {
			var si = StoreDB.Instance.GetItemOfCategory (this.currentCategory, n);
			this.morgageWindow.Activate (si);
		}
	}

	public void CategoryButton_Click(int categoryIndex)
	{
			this.currentCategory=(StoreCategories)categoryIndex;
			var section=StoreController.GetStoreSectionFromCategory(this.currentCategory);
			this.itemsPanel.Activate (categoryIndex, 0f);
			this._LoadSection (section);
	}

	void _LoadSection(StoreSections section)
	{
		// If the same section is already loaded, it is only told about the new category and
		// nothing is reloaded. Otherwise the old section's objects are destroyed before the new
		// scene loads.
		if (this.currentSubStoreSection != null) {
			if (section == this.currentSubStoreSection.section) {
				this.currentSubStoreSection.CategoryChanged(this.currentCategory);
				return;
			}
			if (this.currentSubStoreSection.rectTransform != null) {
				Destroy (this.currentSubStoreSection.rectTransform.gameObject);
			}
			Destroy (this.currentSubStoreSection.rootGameObject);
		}
		// The indicator stays on until the loaded section calls SectionLoaded.
		this.loadingGameObject.SetActive (true);
		switch (section) {
		case StoreSections.Bikes:
			Application.LoadLevelAdditiveAsync ("1-Bikes");
			break;
		case StoreSections.Clothes:
			Application.LoadLevelAdditiveAsync ("2-Clothes");
			break;
		case StoreSections.Barbershop:
			Application.LoadLevelAdditiveAsync ("3-BarberShop");
			break;
		case StoreSections.Extra:
			Application.LoadLevelAdditiveAsync ("4-Extra");
			break;
		}
	}

	public void CloseButton_Click()
	{
		Scene.Load (Scenes.MainMenu);
	}

	public void SectionLoaded (StoreSectionBase section)
	{
		this.loadingGameObject.SetActive (false);
		this.currentSubStoreSection = section;
		// initialLoad makes SceneLoaded run only for the first section loaded in this scene.
		if (initialLoad) {
			initialLoad=false;
			SceneLoaded();
		}
		if (section.cam != null) {
			var parent=(RectTransform)this.contentTransform.parent;
			var currentAnchored=new Vector2 ();
			currentAnchored.x = this.canvasTransform.rect.width / 2f + this.contentTransform.anchoredPosition.x+parent.anchoredPosition.x;
			currentAnchored.y = this.canvasTransform.rect.height / 2f + this.contentTransform.anchoredPosition.y+parent.anchoredPosition.y;
			// Converts the content rectangle into a normalized camera viewport. x and y are the
			// left and bottom edges divided by the canvas size, and width and height are the
			// content size over the canvas size. With a 1920-wide canvas and a centred 960-wide
			// content area, x is 0.25 and width is 0.5.
			var x = (currentAnchored.x - this.contentTransform.rect.width / 2f )/ this.canvasTransform.rect.width;
			var y = (currentAnchored.y - this.contentTransform.rect.height / 2f )/ this.canvasTransform.rect.height;
			var width = (this.contentTransform.rect.width / this.canvasTransform.rect.width); 
			var height =(this.contentTransform.rect.height / this.canvasTransform.rect.height);
			section.cam.rect = new Rect (x,y,width,height);
		}	
	}

	public void DisplayInCamera (Transform t, Vector2 positionOffset)
	{
	}

	/// <summary>
	/// Horns and any category not listed map to the Extra section.
	/// </summary>
	public static StoreSections GetStoreSectionFromCategory(StoreCategories category)
	{
		switch (category)
		{
			case StoreCategories.Hairs: case StoreCategories.Mustaches:
				return StoreSections.Barbershop;
			case StoreCategories.Shirts: case StoreCategories.Pants: case StoreCategories.Shoes:
				return StoreSections.Clothes;
			case StoreCategories.Bikes:
				return StoreSections.Bikes;
			case StoreCategories.Horns: default:
				return StoreSections.Extra;
		}
	}

	/// <summary>
	/// Returns the first category of each section, so mapping a category to its section and back
	/// can give a different category, such as Pants giving Shirts.
	/// </summary>
	public static StoreCategories GetStoreCategoryFromSection(StoreSections section)
	{
		switch (section) {
		case StoreSections.Bikes:
			return StoreCategories.Bikes;
		case StoreSections.Clothes:
			return StoreCategories.Shirts;
		case StoreSections.Barbershop:
			return StoreCategories.Hairs;
		case StoreSections.Extra:default:
			return StoreCategories.Horns;
		}
	}

}
