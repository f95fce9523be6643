/*
 * Holds the store catalog as one array per category, with a first-instance singleton. Awake tags
 * each item in the seven categories with its category and array index. Later code reads items by
 * category and index, works out prices with an optional discount on the currently offered item,
 * picks the next offer by cycling categories and choosing a random unowned item, and swaps out a
 * selected mortgage item.
 */
using UnityEngine;

public enum StoreCategories
{
	Hairs,
	Mustaches,
	Shirts,
	Pants,
	Shoes,
	Bikes,
	Horns,
}

public class StoreDB : MonoBehaviour {

	static StoreDB _instance;

	public static StoreDB Instance
	{
		get 
		{
			return _instance;
		}
	}

	public StoreItemStruct[] hairs;
	public StoreItemStruct[] mustaches;
	public StoreItemStruct[] shirts;
	public StoreItemStruct[] pants;
	public StoreItemStruct[] shoes;
	public BikeItemSrtuct[] bikes;
	public StoreItemStruct[] horns;
	/// <summary>
	/// extras is not returned by GetArrayOfCategory, so Awake does not tag its items.
	/// </summary>
	public StoreItemStruct[] extras;

	public AudioClip SelectedHorn;

	public static bool isOfferStillGood;

	bool isAnythingLeftToBuy;

	public bool IsAnythingLeftToBuy
	{
		get 
		{
			return isAnythingLeftToBuy = _CheckIfIsAnthingLeftToBuy();
		}
	}

	void Awake()
	{
		// Only the first instance registers and tags items. Later instances stay alive but are
		// never returned by Instance.
		if (_instance == null)
		{
			_instance = this;

			// Seven is the number of StoreCategories members, so every category array is tagged.
			for (int i = 0; i < 7; i++)
			{
				StoreCategories categoryType = (StoreCategories)i;
				StoreItemStruct[] array = GetArrayOfCategory(categoryType);
				for (int index = 0; index < array.Length; index++)
				{
					array[index].SetCategoryAndIndex(categoryType, index);
				}
			}
		}
	}

	/// <summary>
	/// Cycle order for offers. lastCategoryOffered indexes this array, not the enum.
	/// </summary>
	StoreCategories[] offeringCategories = 
		new StoreCategories[] { StoreCategories.Bikes, StoreCategories.Shirts, StoreCategories.Shoes, StoreCategories.Pants, StoreCategories.Horns, StoreCategories.Hairs, StoreCategories.Mustaches};
	int lastCategoryOffered = 0;
	int lastItemOffered = 0;

	public int CategoryOffered
	{
		get 
		{
			return (int)offeringCategories [lastCategoryOffered];
		}
	}

	public int ItemOffered
	{
		get 
		{
			return lastItemOffered;
		}
	}

	public int[] defaultItems;

	int offPercent;

	public int OffPercent
	{
		get 
		{
			return offPercent;
		}
		set 
		{
			offPercent = value;
		}
	}

	public StoreItemStruct GetItemOfCategory(StoreCategories cat, int itemIndex)
	{
		StoreItemStruct[] array = GetArrayOfCategory (cat);
		return array [itemIndex];
	}

	public StoreItemStruct[] GetArrayOfCategory(StoreCategories cat)
	{
		switch (cat) 
		{
		case StoreCategories.Hairs:
		// An unknown category falls back to hairs.
		default:
			return hairs;
		case StoreCategories.Mustaches:
			return mustaches;
		case StoreCategories.Shirts:
			return shirts;
		case StoreCategories.Pants:
			return pants;
		case StoreCategories.Shoes:
			return shoes;
		case StoreCategories.Bikes:
			return bikes;
		case StoreCategories.Horns:
			return horns;
		}
	}

	/// <summary>
	/// Covers the seven category arrays but not extras.
	/// </summary>
	public int GetMaximumItems()
	{
		int maxItems = 0;

		maxItems = Mathf.Max(maxItems, hairs.Length);
		maxItems = Mathf.Max(maxItems, mustaches.Length);
		maxItems = Mathf.Max(maxItems, shirts.Length);
		maxItems = Mathf.Max(maxItems, pants.Length);
		maxItems = Mathf.Max(maxItems, shoes.Length);
		maxItems = Mathf.Max(maxItems, bikes.Length);
		maxItems = Mathf.Max(maxItems, horns.Length);

		return maxItems;
	}

	public int GetPrice(int partIndex, int itemIndex)
	{
		StoreCategories category = (StoreCategories)partIndex;
		int price = GetItemOfCategory (category, itemIndex).price;
		// The discount applies only while the offer holds, for the offered category and item, with
		// a positive percent. With price 999 and 25%, 999 × 0.75 = 749.25, which becomes 749.
		if (isOfferStillGood && CategoryOffered == partIndex && ItemOffered == itemIndex && OffPercent > 0)
		{
			float coeff = 1 - (offPercent / 100f);
			return (int)(price * coeff);
		}

		return price;
	}

	public StoreItemStruct GetItemForOffer()
	{
		// The cycle moves on before picking, and lastCategoryOffered starts at 0. The first call
		// therefore offers from Shirts, the next from Shoes, and after Mustaches it wraps to
		// Bikes.
		lastCategoryOffered++;
		lastCategoryOffered %= offeringCategories.Length;

		int totalUnboughtItems = 0;

		StoreItemStruct[] array = GetArrayOfCategory(offeringCategories [lastCategoryOffered]);

		for (int i = 0; i < array.Length; i++)
		{
			if (!User.CurrentUser.HasItem(offeringCategories [lastCategoryOffered], i))
			{
				totalUnboughtItems++;
			}
		}

		// Range with ints excludes the upper bound, so this picks the n-th unowned item, from 0 to
		// total − 1.
		int theItemIndex = UnityEngine.Random.Range(0, totalUnboughtItems);

		int counter = 0;

		// Walks the array again, counting only unowned items, to map the random rank back to an
		// array index. For owned flags [yes, no, no] and rank 1, it returns index 2.
		for (int i = 0; i < array.Length; i++)
		{
			if (!User.CurrentUser.HasItem(offeringCategories [lastCategoryOffered], i))
			{
				if (counter == theItemIndex)
				{
					lastItemOffered = i;
					return array[i];
				}
				counter++;
			}
		}

		// Reached when every item in the category is owned. lastItemOffered keeps its previous
		// value.
		Debug.Log ("no offering item in " + offeringCategories [lastCategoryOffered]);

		return null;
	}

	/// <summary>
	/// Checks only the categories in offeringCategories and stops at the first unowned item.
	/// </summary>
	bool _CheckIfIsAnthingLeftToBuy()
	{
		for (int i = 0 ; i < offeringCategories.Length ; i++)
		{
			StoreItemStruct[] array = GetArrayOfCategory(offeringCategories [i]);
			int total = array.Length;
			for (int ii = 0; ii < total; ii++)
			{
				if (!User.CurrentUser.HasItem(offeringCategories [i], ii))
				{
					return true;
				}
			}
		}
		return false;
	}

	public static ClothesType ConvertStoreCategoryToClothesType(StoreCategories category)
	{
		switch (category) {
		case StoreCategories.Hairs:
			return ClothesType.Hair;
		case StoreCategories.Mustaches:
			return ClothesType.Mustache;
		case StoreCategories.Shirts:
			return ClothesType.Shirt;
		case StoreCategories.Pants:
			return ClothesType.Pants;
		case StoreCategories.Shoes:
			return ClothesType.Shoes;
		default:
			// Bikes and Horns have no clothes type and throw.
			throw new UnityException (category.ToString () + " is not a clothes type");
		}
	}

	public void SetSomeItemInsteadOfMorgageItem()
	{
		if (User.CurrentUser.HasMorgageItem)
		{
			// Acts only when the mortgage item is the one selected in its category.
			if (User.CurrentUser.GetSelectedItem(User.CurrentUser.MorgageItem.category) == User.CurrentUser.MorgageItem.itemIndex)
			{
				StoreItemStruct[] array = 
					GetArrayOfCategory(User.CurrentUser.MorgageItem.category);

				bool selected = false;

				// Scans from the highest index down, so the last owned item in the category is
				// selected.
				for (int i = array.Length - 1; i >= 0; i--)
				{
					if (User.CurrentUser.HasItem(User.CurrentUser.MorgageItem.category, i))
					{
						User.CurrentUser.ItemSelected(array[i]);
						selected = true;
						break;
					}
				}

				if (!selected)
				{
					// When nothing in the category is owned, it falls back to the default index
					// for that category, so defaultItems is indexed by category value.
					User.CurrentUser.ItemSelected(User.CurrentUser.MorgageItem.category, defaultItems[(int)User.CurrentUser.MorgageItem.category]);
				}
			}
		}
	}
}

[System.Serializable]
public class StoreItemStruct
{
	public string name;

	public int price;
	public Sprite sprite;
	public GameObject prefab;
	public bool NotAvailableYet;
	[Header("Offer")]
	public string[] offerTitle;
	public string[] offerDesc;
	public Sprite offerSprite;

	[Header("Depend On Story")]
	public bool dependOnStory;
	public int storyLine;
	public int storyNodeIndex;

	[Header("Extra Description")]
	[Multiline]
	public string extraDescription;

	/// <summary>
	/// Not serialized. Set only through SetCategoryAndIndex, which StoreDB.Awake calls.
	/// </summary>
	StoreCategories category;
	int storeIndex;
	public int orderIndex = -1;

	public StoreCategories Category {
		get {
			return category;
		}
	}

	public int StoreIndex {
		get {
			return storeIndex;
		}
	}
	public void SetCategoryAndIndex(StoreCategories category, int index)
	{
		this.category = category;
		this.storeIndex = index;
	}
}

[System.Serializable]
public class BikeItemSrtuct : StoreItemStruct
{
	public bool hasSirenAlarm;

	[Header("Technical Info")]
	public BikeInfo bikeInfo;

	[Header("Coloring")]
	public ColorStruct[] colors;
}

[System.Serializable]
public class ColorStruct
{
	public string name;
	public Color color;
	public int price;
	public Material material;
}

[System.Serializable]
public class BikeInfo
{
	public float speed;
	public float acceleration;
	public float brakePower;
	public float technical;
	public float consumeRate;

	public float GetSpeed()
	{
		return speed;
	}

	public float GetAcceleration()
	{
		return acceleration;
	}

	public float GetBrake()
	{
		return brakePower;
	}

	public float GetResistance()
	{
		return technical;
	}

	public float GetConsumeRate()
	{
		return consumeRate;
	}

	public float GetBrakeDuration()
	{
		// Lerp clamps its t to 0..1: brakePower 0 gives 2, 50 gives 1.25, and 100 or more gives
		// 0.5.
		return Mathf.Lerp (2, 0.5f, brakePower / 100f);
	}

	public float GetBrakeRecoveryDuration()
	{
		// Uses acceleration in the same 2-to-0.5 mapping.
		return Mathf.Lerp (2, 0.5f, acceleration / 100f);
	}

	public float GetBrakeAvailabilityDuration()
	{
		return Mathf.Lerp (2, 0.5f, technical / 100f);
	}
}
