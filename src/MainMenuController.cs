/*
 * Drives the main menu scene. Awake hooks subscription and reward events and asks for any pending
 * daily reward. Start shows the coin board, hides the side windows, shows the objects for the
 * current game mode and syncs the subscription buttons. Button handlers either open a window or
 * load a scene. The unsubscribe and subscribe flows chain message box callbacks. Tapping digits
 * quickly builds a cheat string that opens a hidden section or shows or resets the story position.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainMenuController : SceneBase {

	public static MainMenuController Instance;

	public static event System.Action<int> OnShowUnlockWindow;

	public SettingsWindow settingsWindow;
	public GameObject hiddenSectionGameObject;
	public GameObject conversation;
	public Animator rateButtonAnimator;
	public SytaVel.FetchGifts fetchGiftsWindow;
	public ChooseLocationWindow chooseLocationWindow;

	[System.Serializable]
	public class ModeItems
	{
		public string name;
		public GameObject[] gameobjects;
	}

	/// <summary>
	/// Indexed by the int value of GameMode: Start shows only the entry whose index equals the
	/// current mode.
	/// </summary>
	public ModeItems[] modeItems;

	public GameObject subscribeButton;
	public GameObject unsubscribeButton;

	/// <summary>
	/// One unlock window per rule, by rule index.
	/// </summary>
	public WindowBase[] unlockWindows;

	[Multiline]
	public string dailyRewardTextFormat;
	[Multiline]
	public string dailyRewardTextFormatOneDay;
	[Multiline]
	public string unsubscribeErrorFormat;

	public string rateMessage;

	/// <summary>
	/// Coins per rewarded day: 3 days give 3 × 1300 = 3900 coins.
	/// </summary>
	const int DailyRewardCoins = 1300;

	protected override void Start ()
	{
		base.Start ();

		GameController.Instance.CheckForVersionReward ();

		CoinsBoard.Instance.Show ();

		GameController.Instance.CheckFaultyVersions();

		testText.text = GameController.Instance.IsTestMode? testOnString : testOffString;

		settingsWindow.Deactivate ();
		fetchGiftsWindow.Deactivate ();
		chooseLocationWindow.Deactivate ();

		SytaVel.FetchGifts.OnCollected += FetchGifts_OnCollected;

		rateButtonAnimator.enabled = !User.CurrentUser.IsRated;

		chooseLocationWindow.OnSelect += chooseLocationWindow_OnSelect;

		hiddenSectionGameObject.SetActive (false);

		// For each entry, its objects are shown only if its index matches the current mode and
		// hidden otherwise, so entries for other modes never stay visible.
		for (int i = 0; i < modeItems.Length;i++)
		{
			bool isActive = (i == (int)(GameController.Instance.Mode));
			for (int j = 0; j < modeItems[i].gameobjects.Length;j++)
			{
				modeItems[i].gameobjects[j].SetActive(isActive);
			}
		}

		// Run once here with the current state, because the event handler only fires on later
		// changes.
		Alraren_OnUserStateChanged (VelmeRel.Alraren.IsRegistered);
	}

	void Awake ()
	{
		// Handlers are attached before GiveRewardConsideringTime, so an OnReward raised during
		// that call already reaches Alraren_OnReward.
		VelmeRel.Alraren.OnReward += Alraren_OnReward;
		Instance = this;
		VelmeRel.Alraren.OnUserStateChanged += Alraren_OnUserStateChanged;
		VelmeRel.Alraren.GiveRewardConsideringTime ();
	}

	/// <summary>
	/// The reward and user-state handlers are removed on disable, but the gift handler stays
	/// attached until the object is destroyed.
	/// </summary>
	void OnDisable ()
	{
		VelmeRel.Alraren.OnReward -= Alraren_OnReward;
		VelmeRel.Alraren.OnUserStateChanged -= Alraren_OnUserStateChanged;
	}

	void OnDestroy ()
	{
		SytaVel.FetchGifts.OnCollected -= FetchGifts_OnCollected;
	}

	void Alraren_OnUserStateChanged (bool isRegistered)
	{
		subscribeButton.SetActive (false);
		unsubscribeButton.SetActive (isRegistered);
	}

	public void Alraren_OnReward(int days)
	{
		Debug.Log ("on reward " + days + " days");

		string text = string.Empty;
		// A single day uses its own format with only the coin amount; more days also pass the day
		// count and the total, for example 2 days and 2600.
		if (days == 1)
		{
			text = string.Format(dailyRewardTextFormatOneDay, DailyRewardCoins);
		}
		else
		{
			text = string.Format(dailyRewardTextFormat, days, DailyRewardCoins * days);
		}

		// Coins are added and the sound played only when the message box calls this callback, not
		// when the text is shown.
		CommonUI.Instance.messageBox.Show(text, () => {
			User.CurrentUser.Coins += DailyRewardCoins * days;
			GameController.Instance.kachingSound.Play();
		});
	}

	void chooseLocationWindow_OnSelect (Environments environment)
	{
		// The chosen environment is stored on the current story before the gameplay scene loads.
		GameController.Instance.currentStory.FreePlayEnvironment = environment;
		Scene.LoadGameplay (environment, GameplayTypes.Normal);
	}

	public void TestIAB_Click()
	{
		Scene.Load (Scenes.TestIAB);
	}

	public void UnsubscribeButton_Click()
	{
		// Asks first; _Unsubscribe runs only on confirmation. Its success and error callbacks then
		// each show a message.
		CommonUI.Instance.messageBox.Ask (TextMessages.Unsubscribe, _Unsubscribe, null);
	}

	void _Unsubscribe()
	{
		Debug.Log ("unsubscribe");
		VelmeRel.Alraren.CancelSubscribtion (_UnsubscribedDone, _UnsubscribeError);
	}

	void _UnsubscribedDone()
	{
		// After a successful cancel, closing the message resets the phone data and shows the
		// intro.
		CommonUI.Instance.messageBox.Show (TextMessages.UnsubscribeDone, _GoToIntro);
	}

	void _UnsubscribeError(string err)
	{
		CommonUI.Instance.messageBox.Show (string.Format (unsubscribeErrorFormat, err), null);
	}

	public void SubscribeButton_Click()
	{
		CommonUI.Instance.messageBox.Ask (TextMessages.Subscribe, ConfirmNumber, null);
	}

	void ConfirmNumber()
	{
		// With a known number, the player confirms it: yes starts the purchase, no goes to the
		// intro. Without a number, the intro is shown at once.
		if (VelmeRel.Alraren.HasPhoneNumber)
		{
			string msg = string.Format(TextDictionary.Instance.GetMessage(TextMessages.ConfirmPhoneNumber), VelmeRel.Alraren.PhoneNumber);
			
			CommonUI.Instance.messageBox.Ask(msg, _Purchase, _GoToIntro);
		}
		else
		{
			_GoToIntro();
		}
	}

	void _GoToIntro()
	{
		// The stored phone number and the server flag are cleared before the intro is shown.
		VelmeRel.Alraren.PhoneNumber = string.Empty;
		VelmeRel.Alraren.IsRegisteredInServer = false;
		VelmeRel.Alraren.ShowIntro();
	}

	void _Purchase()
	{
		InAppPurchases.Instance.RequestInAppPurchase(6, _Subscribed);
	}

	void _Subscribed(int index, bool successful, string token, string phoneNumber)
	{
		// A failed purchase does nothing: no message and no registration.
		if (successful)
		{
			VelmeRel.Alraren.RegisteredViaStore(token, phoneNumber);
			CommonUI.Instance.messageBox.Show(TextMessages.CongratsOnSubscribe, null);
		}
	}

	void FetchGifts_OnCollected (int categoryIndex, int item)
	{
		// Only these three category codes do anything; any other value is ignored.
		switch (categoryIndex) 
		{
		case -1:
			User.CurrentUser.Coins += item;
			break;
		case -2:
			GameController.Instance.RemovedAds();
			break;
		case -6:
			User.CurrentUser.BoughtItem(StoreDB.Instance.bikes[16]);
			User.CurrentUser.ItemSelected(StoreDB.Instance.bikes[16]);
			break;
		}
	}

	public void Cheat_Click(int index)
	{
		// A tap more than half a second after the last one starts a new string. With quick taps 1,
		// 1, 1 the string becomes "111" and shows the story position.
		if (Time.time - lastCheatTime > 0.5f)
		{
			cheatString = string.Empty;
		}
		cheatString += index.ToString();

		lastCheatTime = Time.time;

		Debug.Log ("cheat=" + cheatString);

		// The string is checked after every tap and never cleared on a match, so further quick
		// taps keep adding to it.
		switch (cheatString) 
		{
		case "00000001" :
			hiddenSectionGameObject.SetActive(true);
			break;
		case "111":
			CommonUI.Instance.messageBox.Show(
				string.Format(positionInStory, GameController.Instance.currentStory.NodeIndex + "/" + GameController.Instance.currentStory.NodeProgress), null);
			break;
		case "22222":
			CommonUI.Instance.messageBox.Ask(
				doYouWantToFixPositionInStory, _CorrectStoryPosition, null);
			break;
		}
	}

	void _CorrectStoryPosition()
	{
		// Only runs after the player confirms the "22222" prompt.
		GameController.Instance.currentStory.SetAndSave(7, 0f);
		CommonUI.Instance.messageBox.Show(
			youAreBackToBeginingOfSection2, null);
	}

	[Multiline]
	public string testOnString;
	[Multiline]
	public string testOffString;

	[Multiline]
	public string positionInStory;
	[Multiline]
	public string youAreBackToBeginingOfSection2;
	[Multiline]
	public string doYouWantToFixPositionInStory;

	float lastCheatTime;
	string cheatString = string.Empty;
	public Text testText;

	public void TestConversation()
	{
		GameController.Instance.IsTestMode = !GameController.Instance.IsTestMode;
		testText.text = GameController.Instance.IsTestMode? testOnString : testOffString;
	}

	public void StartStory_Click()
	{
		// Normal and Moharram continue the saved story, or open the location chooser once the
		// story has ended. Japan always loads its own environment, and any other mode only logs.
		switch (GameController.Instance.Mode) 
		{
		case GameMode.Normal:
		case GameMode.Moharram:
			if (GameController.Instance.currentStory.IsEnded)
			{
				chooseLocationWindow.Activate();	
			}
			else
			{
				Scene.LoadGameplay (GameController.Instance.currentStory.GetCurrentEnvironment (), 
					                GameController.Instance.currentStory.GetCurrentGameplayType ());
			}
			break;
		case GameMode.Japan:
			Scene.LoadGameplay (Environments.Japan, GameplayTypes.Normal);
			break;
		default:
			Debug.Log("There is no code for " + GameController.Instance.Mode + " mode.");
			break;
		}
	}

	public void StartButton_Click(int level)
	{
		// Levels 1 to 6 each load one fixed environment. Any other value does nothing.
		switch (level) 
		{
		case 1:
			Scene.LoadGameplay (Environments.JadeShomaal, GameplayTypes.Normal);
			break;
		case 2:
			Scene.LoadGameplay(Environments.Tehran, GameplayTypes.Normal);
			break;
		case 3:
			Scene.LoadGameplay(Environments.Raamsar, GameplayTypes.Normal);
			break;
		case 4:
			Scene.LoadGameplay(Environments.Autobaan, GameplayTypes.Normal);
			break;
		case 5:
			Scene.LoadGameplay(Environments.Isfahan, GameplayTypes.Normal);
			break;
		case 6:
			Scene.LoadGameplay(Environments.Japan, GameplayTypes.Normal);
			break;
		}
	}

	public void SettingButton_Click()
	{
		settingsWindow.Activate ();
	}

	public void PhoneButton_Click()
	{
		fetchGiftsWindow.Activate ();
	}

	public void SelectModeButton_Click()
	{
		Scene.Load (Scenes.SelectMode);
	}

	public void RateButton_Click()
	{
		// In the editor this opens the hidden section in place of showing the rate message.
		if (Application.isEditor)
		{
			ShowHiddenSection();
		}
		else
		{
			CommonUI.Instance.messageBox.Show (rateMessage, null);
		}
	}

	void ShowHiddenSection()
	{
		hiddenSectionGameObject.SetActive (true);
	}

	public void HiddenSectionCloseButton_Click()
	{
		hiddenSectionGameObject.SetActive (false);
	}

	public void StoreButton_Click()
	{
		Scene.Load (Scenes.Store);
	}

	public void ExitButton_Click()
	{
		Application.Quit();
	}

	public void CreditsButton_Click()
	{
		Scene.Load (Scenes.Credits);
	}

	public void InfoButton_Click()
	{
		Scene.Load (Scenes.Info);
	}

	public void ShowUnlockWindow(int rulIndex)
	{
		// rulIndex has to be a valid index into unlockWindows.
		unlockWindows[rulIndex].Activate ();
	}

	/// <summary>
	/// The car count is kept by GameController.
	/// </summary>
	public void SetCarCount(int count)
	{
		GameController.Instance.SetCarCount (count);
	}

	void Update ()
	{
		// GetKey is true on every frame the key is held, so holding Space keeps the hidden section
		// shown.
		if (Input.GetKey (KeyCode.Space))
		{
			ShowHiddenSection();
		}
	}
}
