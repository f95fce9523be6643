using UnityEngine;
using System;

/// <summary>
/// The player model. Everything of a player is kept through PlayerData, whose keys carry the
/// current player's name, so each player's coins, items and settings stay apart. The list of
/// players and the last player are kept in plain PlayerPrefs keys.
/// </summary>
public class User
{
    /// <summary>
    /// One instalment is due every round.
    /// </summary>
    const int ROUNDS_BETWEEN_PAYMENTS = 1;

    static User currentUser;
    public static User CurrentUser
    {
        get
        {
            return currentUser;
        }
    }

    public static event Action<string> OnLoad;
    public static event Action OnPricesChanged;

    // Coin packs are sold at their listed prices and amounts; nothing in the game changes these.
    static float coinsK = 1f;
    public static float CoinsK
    {
        get
        {
            return coinsK;
        }
    }

    static float pricesK = 1f;
    public static float PricesK
    {
        get
        {
            return pricesK;
        }
    }

    public event Action OnCoinsChanged;
    public event Action<StoreCategories, int> OnBuySomething;
    public event Action<StoreCategories, int> OnSelectedItemChanged;
    public event Action<int, int> OnBuyBikeColor;
    public event Action<int, int> OnSelectedBikeColorChanged;

    // Fields of the name keyboard and operator billing part (GameController.cs), which keeps
    // them in ObscuredPrefs itself. A new user has yet to make the first subscription.
    public bool FirstTime = true;
    public int ActivePrice;
    public int testCount;
    public int FinishChance;
    public int _reductFinish;
    public int _reductChance;
    public int testCountPlayer;
    public int[] colors = new int[6];
    public Language Language;
    public string activePlayers;
    public bool activeKeyBoard;

    #region Players
    public static string[] GetUsersList()
    {
        string[] users = new string[PlayerPrefs.GetInt("UsersCount", 0)];
        for (int i = 0; i < users.Length; i++)
        {
            users[i] = PlayerPrefs.GetString("User" + i);
        }
        return users;
    }

    public static bool HasUser(string username)
    {
        return Array.IndexOf(GetUsersList(), username) >= 0;
    }

    /// <summary>
    /// A new player starts with the default coins and owns and wears the default item of every
    /// category.
    /// </summary>
    public static void Register(string username, bool isMale)
    {
        int count = PlayerPrefs.GetInt("UsersCount", 0);
        PlayerPrefs.SetString("User" + count, username);
        PlayerPrefs.SetInt("UsersCount", count + 1);

        _SetCurrentUser(username);
        PlayerData.SetInt("male", isMale ? 1 : 0);
        currentUser.Coins = CoinsSettings.Instance.DefaultCoins;
        for (int i = 0; i < StoreDB.Instance.defaultItems.Length; i++)
        {
            StoreItemStruct item = StoreDB.Instance.GetItemOfCategory((StoreCategories)i, StoreDB.Instance.defaultItems[i]);
            currentUser.BoughtItem(item);
            currentUser.ItemSelected(item);
        }

        if (OnLoad != null)
        {
            OnLoad(username);
        }
    }

    public static void Load(string username)
    {
        _SetCurrentUser(username);

        if (OnLoad != null)
        {
            OnLoad(username);
        }
    }

    static void _SetCurrentUser(string username)
    {
        PlayerData.SetUsername(username);
        currentUser = new User();
        currentUser.name = username;
        PlayerPrefs.SetString("LastUser", username);

        // The instalment countdown follows the rounds of whoever is the current player.
        GameController.Instance.OnGameEnded -= _GameController_OnGameEnded;
        GameController.Instance.OnGameEnded += _GameController_OnGameEnded;
    }

    static void _GameController_OnGameEnded()
    {
        if (currentUser.HasMorgageItem)
        {
            currentUser.RoundsUntilNextPayment--;
        }
    }
    #endregion

    #region Names
    string name;
    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    /// <summary>
    /// The name as typed (the input field's unityText), which the players list and the keys use.
    /// </summary>
    public string UnityName
    {
        get
        {
            return name;
        }
    }

    public string FriendlyName
    {
        get
        {
            return string.Format(IsMale ? TextDictionary.Instance.maleFriendlyPrefix : TextDictionary.Instance.femaleFriendlyPrefix, name);
        }
    }

    public string BroSisText
    {
        get
        {
            return IsMale ? TextDictionary.Instance.brother : TextDictionary.Instance.sister;
        }
    }

    public bool IsMale
    {
        get
        {
            return PlayerData.GetInt("male", 1) == 1;
        }
    }

    /// <summary>
    /// True when the name holds no letters outside ASCII, so it is shown as it is, without RTL.
    /// </summary>
    public bool HasEnglishName
    {
        get
        {
            for (int i = 0; i < name.Length; i++)
            {
                if (name[i] > 127)
                {
                    return false;
                }
            }
            return true;
        }
    }
    #endregion

    #region Progress
    public int Coins
    {
        get
        {
            return PlayerData.GetInt("coins", 0);
        }
        set
        {
            PlayerData.SetInt("coins", value);
            if (OnCoinsChanged != null)
            {
                OnCoinsChanged();
            }
        }
    }

    public int Level
    {
        get
        {
            return PlayerData.GetInt("level", 0);
        }
        set
        {
            PlayerData.SetInt("level", value);
        }
    }

    public int Xp
    {
        get
        {
            return PlayerData.GetInt("xp", 0);
        }
        set
        {
            PlayerData.SetInt("xp", value);
        }
    }

    /// <summary>
    /// The volumes and mute are kept as 0..1 and put on the mixers as they change.
    /// </summary>
    public float MusicVolume
    {
        get
        {
            return PlayerData.GetFloat("musicvolume", 1);
        }
        set
        {
            PlayerData.SetFloat("musicvolume", value);
            GameController.Instance.SetMusicVolume(value);
        }
    }

    public float DialogueVolume
    {
        get
        {
            return PlayerData.GetFloat("dialoguevolume", 1);
        }
        set
        {
            PlayerData.SetFloat("dialoguevolume", value);
            GameController.Instance.SetDialogueVolume(value);
        }
    }

    public float OtherSFXVolume
    {
        get
        {
            return PlayerData.GetFloat("othersfxvolume", 1);
        }
        set
        {
            PlayerData.SetFloat("othersfxvolume", value);
            GameController.Instance.SetEnvironmentSoundsVolume(value);
        }
    }

    public bool IsMute
    {
        get
        {
            return PlayerData.GetInt("mute", 0) == 1;
        }
        set
        {
            PlayerData.SetInt("mute", value ? 1 : 0);
            GameController.Instance.SetMute(value);
        }
    }

    public bool IsRated
    {
        get
        {
            return PlayerData.GetInt("rated", 0) == 1;
        }
    }

    public bool IsStoryEnded
    {
        get
        {
            return PlayerData.GetInt("storyended", 0) == 1;
        }
        set
        {
            PlayerData.SetInt("storyended", value ? 1 : 0);
        }
    }

    public bool HasDoneTheTutorial
    {
        get
        {
            return PlayerData.GetInt("tutorial", 0) == 1;
        }
        set
        {
            PlayerData.SetInt("tutorial", value ? 1 : 0);
        }
    }

    public bool DoesKnowMoveBalance
    {
        get
        {
            return PlayerData.GetInt("movebalance", 0) == 1;
        }
        set
        {
            PlayerData.SetInt("movebalance", value ? 1 : 0);
        }
    }

    public bool AlreadyHeardDialogue(string dialogueName)
    {
        return PlayerData.GetInt("heard_" + dialogueName, 0) == 1;
    }

    public void HeardDialogue(string dialogueName)
    {
        PlayerData.SetInt("heard_" + dialogueName, 1);
    }

    /// <summary>
    /// Each free coin item pays once.
    /// </summary>
    public bool IsFreeCoinAvailable(FreeCoinItemType item)
    {
        return PlayerData.GetInt("freecoin_" + item, 0) == 0;
    }

    public void FreeCoinCollected(FreeCoinItemType item)
    {
        PlayerData.SetInt("freecoin_" + item, 1);
    }
    #endregion

    #region Store
    public bool HasItem(StoreCategories category, int itemIndex)
    {
        return PlayerData.GetInt("item_" + category + "_" + itemIndex, 0) == 1;
    }

    public bool HasItem(StoreItemRefrence item)
    {
        return HasItem(item.category, item.itemIndex);
    }

    public void ItemSelected(StoreCategories category, int itemIndex)
    {
        PlayerData.SetInt("selected_" + category, itemIndex);
        if (OnSelectedItemChanged != null)
        {
            OnSelectedItemChanged(category, itemIndex);
        }
    }

    public void ItemSelected(StoreItemStruct item)
    {
        ItemSelected(item.Category, item.StoreIndex);
    }

    public int GetSelectedItem(StoreCategories category)
    {
        return PlayerData.GetInt("selected_" + category, StoreDB.Instance.defaultItems[(int)category]);
    }

    public void BoughtItem(StoreItemStruct item)
    {
        PlayerData.SetInt("item_" + item.Category + "_" + item.StoreIndex, 1);
    }

    /// <summary>
    /// Charges the store's price (with the offer discount when the item is on offer).
    /// </summary>
    public void Buy(StoreItemStruct item, Action done, Action failed)
    {
        int price = StoreDB.Instance.GetPrice((int)item.Category, item.StoreIndex);
        if (Coins >= price)
        {
            Coins -= price;
            BoughtItem(item);
            if (OnBuySomething != null)
            {
                OnBuySomething(item.Category, item.StoreIndex);
            }
            GameController.Instance.BoughtSomething();
            if (done != null)
            {
                done();
            }
        }
        else
        {
            _NotEnoughCoins(price, failed);
        }
    }

    public void Buy(int price, Action done, Action failed)
    {
        if (Coins >= price)
        {
            Coins -= price;
            if (done != null)
            {
                done();
            }
        }
        else
        {
            _NotEnoughCoins(price, failed);
        }
    }

    /// <summary>
    /// A purchase short of coins is refused, and the coins window opens on buying coins.
    /// </summary>
    void _NotEnoughCoins(int price, Action failed)
    {
        Debug.Log("not enough coins: " + Coins + " of " + price);
        CommonUI.Instance.BuyCoins();
        if (failed != null)
        {
            failed();
        }
    }

    public bool HasBikeColor(int bikeIndex, int colorIndex)
    {
        return PlayerData.GetInt("bikecolor_" + bikeIndex + "_" + colorIndex, 0) == 1;
    }

    public void BikeColorBought(int bikeIndex, int colorIndex)
    {
        PlayerData.SetInt("bikecolor_" + bikeIndex + "_" + colorIndex, 1);
        if (OnBuyBikeColor != null)
        {
            OnBuyBikeColor(bikeIndex, colorIndex);
        }
        GameController.Instance.BoughtSomething();
    }

    public void BikeColorSelected(int bikeIndex, int colorIndex)
    {
        PlayerData.SetInt("bikecolor_" + bikeIndex, colorIndex);
        if (OnSelectedBikeColorChanged != null)
        {
            OnSelectedBikeColorChanged(bikeIndex, colorIndex);
        }
    }

    /// <summary>
    /// Colour 0 is the bike's own material.
    /// </summary>
    public int GetSelectedBikeColor(int bikeIndex)
    {
        return PlayerData.GetInt("bikecolor_" + bikeIndex, 0);
    }

    public void DressUp(HeroDresser dresser)
    {
        // The five clothes categories come first in StoreCategories, Hairs to Shoes.
        for (int i = (int)StoreCategories.Hairs; i <= (int)StoreCategories.Shoes; i++)
        {
            DressUp(dresser, (StoreCategories)i);
        }
    }

    /// <summary>
    /// A selected item without a prefab (no hair, no mustache) takes that piece off.
    /// </summary>
    public void DressUp(HeroDresser dresser, StoreCategories category)
    {
        GameObject go = StoreDB.Instance.GetItemOfCategory(category, GetSelectedItem(category)).prefab;
        if (go != null)
        {
            Clothes clothes = UnityEngine.Object.Instantiate(go).GetComponent<Clothes>();
            dresser.Wear(clothes);
        }
        else
        {
            dresser.TakeOut(StoreDB.ConvertStoreCategoryToClothesType(category));
        }
    }

    public Bike InstantiateSelectedBike()
    {
        int bikeIndex = GetSelectedItem(StoreCategories.Bikes);
        Bike bike = UnityEngine.Object.Instantiate(StoreDB.Instance.bikes[bikeIndex].prefab).GetComponent<Bike>();

        // As in the store, colour 0 keeps the prefab's material.
        int colorIndex = GetSelectedBikeColor(bikeIndex);
        if (colorIndex != 0)
        {
            bike.SetMaterial(StoreDB.Instance.bikes[bikeIndex].colors[colorIndex].material);
        }
        return bike;
    }

    /// <summary>
    /// The horn item's prefab carries the horn sound on its AudioSource.
    /// </summary>
    public AudioClip GetSelectedHornClip()
    {
        return StoreDB.Instance.horns[GetSelectedItem(StoreCategories.Horns)].prefab.GetComponent<AudioSource>().clip;
    }
    #endregion

    #region Morgage
    /// <summary>
    /// The item bought on instalments is not owned (HasItem is false) until the last payment; it
    /// may be used while RoundsUntilNextPayment is above zero.
    /// </summary>
    public void BuyByMorgage(StoreItemStruct item, int firstPayment, int eachPaymentAmount, int paymentsCount, Action done, Action failed)
    {
        if (Coins >= firstPayment)
        {
            Coins -= firstPayment;
            PlayerData.SetInt("morgage_category", (int)item.Category);
            PlayerData.SetInt("morgage_item", item.StoreIndex);
            PlayerData.SetInt("morgage_payments", paymentsCount);
            PlayerData.SetInt("morgage_amount", eachPaymentAmount);
            RoundsUntilNextPayment = ROUNDS_BETWEEN_PAYMENTS;
            if (OnBuySomething != null)
            {
                OnBuySomething(item.Category, item.StoreIndex);
            }
            GameController.Instance.BoughtSomething();
            if (done != null)
            {
                done();
            }
        }
        else
        {
            _NotEnoughCoins(firstPayment, failed);
        }
    }

    /// <summary>
    /// Pays one instalment and starts the count to the next; the last one makes the item owned.
    /// </summary>
    public void PayMorgage(Action done, Action failed)
    {
        Buy(EveryPaymentAmount, delegate
        {
            PlayerData.SetInt("morgage_payments", PaymentsRemained - 1);
            if (PaymentsRemained <= 0)
            {
                CancelMorgage();
            }
            else
            {
                RoundsUntilNextPayment = ROUNDS_BETWEEN_PAYMENTS;
            }
            if (done != null)
            {
                done();
            }
        }, failed);
    }

    /// <summary>
    /// Ends the instalments with the item owned; both callers have just paid what remained.
    /// </summary>
    public void CancelMorgage()
    {
        BoughtItem(StoreDB.Instance.GetItemOfCategory(MorgageItem.category, MorgageItem.itemIndex));
        PlayerData.DeleteKey("morgage_category");
        PlayerData.DeleteKey("morgage_item");
        PlayerData.DeleteKey("morgage_payments");
        PlayerData.DeleteKey("morgage_amount");
        PlayerData.DeleteKey("morgage_rounds");
    }

    public bool HasMorgageItem
    {
        get
        {
            return PlayerData.GetInt("morgage_item", -1) >= 0;
        }
    }

    public StoreItemRefrence MorgageItem
    {
        get
        {
            StoreItemRefrence item = new StoreItemRefrence();
            item.category = (StoreCategories)PlayerData.GetInt("morgage_category", 0);
            item.itemIndex = PlayerData.GetInt("morgage_item", -1);
            return item;
        }
    }

    public int PaymentsRemained
    {
        get
        {
            return PlayerData.GetInt("morgage_payments", 0);
        }
    }

    public int EveryPaymentAmount
    {
        get
        {
            return PlayerData.GetInt("morgage_amount", 0);
        }
    }

    /// <summary>
    /// Counts down by one at the end of each round: zero means a payment is due, below zero it is
    /// overdue. Paying an instalment starts it again.
    /// </summary>
    public int RoundsUntilNextPayment
    {
        get
        {
            return PlayerData.GetInt("morgage_rounds", 0);
        }
        private set
        {
            PlayerData.SetInt("morgage_rounds", value);
        }
    }

    public bool IsThisMorgageItem(StoreCategories category, int itemIndex)
    {
        return HasMorgageItem && MorgageItem.category == category && MorgageItem.itemIndex == itemIndex;
    }
    #endregion
}
