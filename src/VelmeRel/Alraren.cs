/*
 * A persistent singleton that keeps phone, registration and reward state in ObscuredPrefs behind
 * static properties. It routes subscription work by Market: HamrahAval goes through the HamrahAval
 * component on the same GameObject, whose MainURl is set in Start. The other market goes through
 * HTTP calls built from url, or through the iap object that GameController.Start assigns. Daily
 * rewards compare today's day of year from WorldTime with the stored LastRewardDay and pass the
 * gap to MainMenuController. Many static helpers dereference Instance and VassHAval, so Awake and
 * Start must have run first.
 */
using UnityEngine;
using System.Collections;

#region Alraren 


namespace VelmeRel
{


    /// <summary>
    /// Values passed to OnMessage listeners by ShowMessage.
    /// </summary>
    public enum Messages
    {
        CannotConnectToServerToFetchTime,
        CongratsOnRegistration,
        WellDone,
        YouCannotGetRewardCauseYouDontHaveSim,
        CongratsOnSubscribe,
        TryLater,
        TheAmountOfMoneyInYourAccountIsNotEnoughToSubscribeYourCharkhooneAccount,
        YouHaveReceivedTwoDaysOfReward,
    }


    public class Alraren : MonoBehaviour
    {
        #region Singleton

        private static Alraren _instance;
        public static Alraren Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The most recently awakened instance becomes the singleton and survives scene loads.
        /// </summary>
        private void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }

        #endregion

        /// <summary>
        /// Assigned by GameController.Start; used for store purchases, consumes and Subscribe.
        /// </summary>
        public CharkhooneIAP iap;

        public GameObject waitOverlay;

        public Markets Market;

        /// <summary>
        /// When set, DoesNeedToSeeIntro checks server registration instead of the intro flag, and a
        /// successful cancellation shows the intro again.
        /// </summary>
        public bool IsFreeFor48Hours;

        /// <summary>
        /// Forces Markets.Irancell in CheckMarket whatever the stored flag says.
        /// </summary>
        public bool OnlyIrancel;

       

        /// <summary>
        /// Stored flag that CheckMarket reads to choose Markets.HamrahAval.
        /// </summary>
        public static bool IsHamrahAval
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("AlrarenIsHAvalMarket");
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AlrarenIsHAvalMarket", value);
            }
        }

        /// <summary>
        /// Assigned in Start from a component on the same GameObject.
        /// </summary>
        private HamrahAval VassHAval;

        [Multiline]
        public string[] introText;

        public string inviteText;

        public string url;




       

        public static event System.Action<int> OnReward;

        public static event System.Action<bool> OnUserStateChanged;

        public static event System.Action<Messages> OnMessage;

        public static event System.Action OnIntroDone;

        public static event System.Action <bool> ConfirmDone;

        public static string PhoneNumber
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("AlrarenPhoneNumber");
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("AlrarenPhoneNumber", value);
            }
        }

        public static int lastDayOpened
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("LastDayOpened");
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("LastDayOpened", value);
            }
        }

        public static bool HasPhoneNumber
        {
            get
            {
                return !string.IsNullOrEmpty(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("AlrarenPhoneNumber"));
            }
        }

        /// <summary>
        /// The setter notifies listeners with IsRegistered, which reflects the server flag rather
        /// than this value.
        /// </summary>
        public static bool IsRegisteredViaStore
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("AlrarenRegisteredViaStore") == 1;
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("AlrarenRegisteredViaStore", value ? 1 : 0);
                Instance.UserStateChanged();
            }
        }

        public static bool IsRegisteredInServer
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("AlrarenRegisteredInServer") == 1;
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("AlrarenRegisteredInServer", value ? 1 : 0);
                Instance.UserStateChanged();
            }
        }

        public static bool HasSeenIntro
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("HasWatchedIntro") == 1;
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("HasWatchedIntro", value ? 1 : 0);
            }
        }

        public static bool HasUser
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("HasUser") == 1;
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("HasUser", value ? 1 : 0);
            }
        }

        /// <summary>
        /// -1 means no reward has been given yet; Subscribe resets it to -1.
        /// </summary>
        private static int LastRewardDay
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("AlrarenLastReward", -1);
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("AlrarenLastReward", value);
            }
        }

        private static string SubscribtionToken
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("AlrarenSubscriptionToken");
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("AlrarenSubscriptionToken", value);
            }
        }

        private static string SubscribtionPhoneNumber
        {
            get
            {
                return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("AlrarenSubscriptionPhoneNumber");
            }
            set
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("AlrarenSubscriptionPhoneNumber", value);
            }
        }

        public static bool IsRegistered
        {
            get
            {
                return IsRegisteredInServer;
            }
        }

        public static void RegisteredViaStore(string token, string phoneNumber = "")
        {
            Instance._RegisteredViaStore(token, phoneNumber);
        }

        /// <summary>
        /// Stores the token and phone, then lets an active intro window fire its completion
        /// callback.
        /// </summary>
        private void _RegisteredViaStore(string token, string phoneNumber = "")
        {
            SubscribtionToken = token;
            SubscribtionPhoneNumber = phoneNumber;
            if (IntroWindow.Instance != null)
            {
                IntroWindow.Instance.UserRegistered();
            }

            
        }

        private void UserStateChanged()
        {
            if (OnUserStateChanged != null)
                OnUserStateChanged(IsRegistered);
        }

        private System.Action<bool> OnUserStateFetched;

        /// <summary>
        /// With a stored phone number, keeps the callback for _DoneUser; without one, answers false
        /// at once.
        /// </summary>
        public static void GetUserState(System.Action<bool> OnUserStateFetched)
        {
            if (HasPhoneNumber)
            {
                Instance.OnUserStateFetched = OnUserStateFetched;
            }
            else
            {
                Debug.Log("no phone number");
                if (OnUserStateFetched != null)
                    OnUserStateFetched(false);
            }
        }

        /// <summary>
        /// A registered user moves on to a time fetch that may grant a reward; otherwise the wait
        /// overlay is hidden here.
        /// </summary>
        private void _DoneUser(bool isRegistered)
        {
            if (OnUserStateFetched != null)
                OnUserStateFetched(isRegistered);

            if (isRegistered)
            {
                WorldTime.GetTime(_FetchTime_Done, _FetchTime_OnError);
            }
            else
            {
                waitOverlay.SetActive(false);
            }
        }

        /// <summary>
        /// Kept so _Error can report false for the HamrahAval status request started in
        /// IsUserRegistered.
        /// </summary>
        private System.Action<bool> OnDone;

        /// <summary>
        /// Shows the overlay and caps the reward at one day. If the time fetch fails,
        /// _GiveRewardAnyway grants it without the date check.
        /// </summary>
        public static void GiveRewardConsideringTime()
        {
            Instance.waitOverlay.SetActive(true);

            Instance._CheckTimeAndGiveReward();
        }

        private void _CheckTimeAndGiveReward()
        {
            maxReward = 1;
            WorldTime.GetTime(_FetchTime_Done, _GiveRewardAnyway);
        }

        private void _GiveRewardAnyway(string err)
        {
            Debug.Log("GiveRewardAnyway");

            GiveReward(1);

            waitOverlay.SetActive(false);
        }

        public static void GiveReward()
        {
            Instance.GiveReward(1);
        }

        /// <summary>
        /// -1 or any value of 0 or less means no cap.
        /// </summary>
        private int maxReward = -1;

        public static bool DoesNeedToSeeIntro()
        {
            if (Instance.IsFreeFor48Hours)
            {
                return IsRegistered == false;
            }
            else
            {
                return HasSeenIntro == false;
            }
        }

        /// <summary>
        /// Raises OnReward with 1 whenever anyone listens.
        /// </summary>
        public void GiveReward(int days)
        {
            if (OnReward != null)
                OnReward(1);
        }

        private void _FetchTime_Done(System.DateTime today)
        {
            _FetchTime_Done(today, maxReward);
        }

        /// <summary>
        /// The maxReward parameter hides the field; the one-argument overload passes the field in.
        /// The first reward is 1 only when no user has been recorded yet, and it records one.
        /// Later, the reward is the number of days since LastRewardDay. For example, day 364
        /// followed by day 2 of the next year, after a non-leap year, gives 2 − 364 + 365 = 3,
        /// capped to 1 by GiveRewardConsideringTime.
        /// </summary>
        private void _FetchTime_Done(System.DateTime today, int maxReward = -1)
        {
            int rew = 0;

            if (LastRewardDay == -1)
            {
                Debug.Log("its register reward");

                //register reward
                if (HasUser)
                {
                    rew = 0;
                }
                else
                {
                    rew = 1;
                    HasUser = true;
                }

            }
            else
            {
                int deltaDay = today.DayOfYear - LastRewardDay;
                // The last reward was in the year before: add that year's days.
                if (deltaDay < 0)
                    deltaDay += System.DateTime.IsLeapYear(today.Year - 1) ? 366 : 365;
                if (deltaDay > 0)
                    rew = deltaDay;
            }

            Debug.Log(rew);

            Debug.Log("Last reward day="+LastRewardDay + ", today=" + today.DayOfYear + ", rewa" + "RD=" + rew);

            // LastRewardDay advances only when OnReward has a listener, although the amount goes
            // straight to MainMenuController rather than through the event.
            if (rew > 0 && OnReward != null)
            {
                LastRewardDay = today.DayOfYear;

                if (maxReward > 0)
                {
                    rew = Mathf.Min(maxReward, rew);
                }

                Debug.Log(rew);

                MainMenuController.Instance.Alraren_OnReward(rew);
            }

            waitOverlay.SetActive(false);
        }



        private void _FetchTime_OnError(string obj)
        {
            ShowMessage(Messages.CannotConnectToServerToFetchTime);

            waitOverlay.SetActive(false);
        }

        /// <summary>
        /// HamrahAval cancels through the component; every other market uses the HTTP cancel
        /// request.
        /// </summary>
        public static void CancelSubscribtion(System.Action done, System.Action<string> error)
        {
            if (Instance.Market == Markets.HamrahAval)
            {
                Instance.VassHAval.UnSubscribe(PhoneNumber, done, error);
                print("Market is Hamrah Aval");
            }
            else
            {
                Instance._CancelSubscribtion(done, error);
                print("Market is Irancell");
            }
        }

        /// <summary>
        /// The token is put into the URL's {0} placeholder with string.Format.
        /// </summary>
        private void _CancelSubscribtion(System.Action done, System.Action<string> error)
        {
            string url = GetUrl() + "Com.Alraren.Motori2/purchases/subscriptions/" +
                iap.dailySubscriptionItem + "/tokens/{0}:cancel?access_token=YOUR_ACCESS_TOKEN";

            Debug.Log(SubscribtionPhoneNumber);

            string phone = string.Empty;

            if (string.IsNullOrEmpty(SubscribtionPhoneNumber))
            {
                phone = "98" + PhoneNumber.Substring(1);
            }
            else
            {
                phone = SubscribtionPhoneNumber;
            }

            string urlFinal = string.Format(url, SubscribtionToken);

            StartCoroutine(_CancelSubscribtion(urlFinal, done, error));
        }

        /// <summary>
        /// A transport error goes to error. A body containing "404" sends the raw text to error.
        /// Otherwise the intro is shown again in 48-hour mode, and then done runs.
        /// </summary>
        private IEnumerator _CancelSubscribtion(string url, System.Action done, System.Action<string> error)
        {
            WWW www = new WWW(url);
            yield return www;

            Debug.Log(www.error);

            Debug.Log("cancel subscription request finished");

            if (!string.IsNullOrEmpty(www.error))
            {
                if (error != null)
                    error(www.error);
            }
            else
            {
                string text = www.text.ToLower();

                if (text.IndexOf("404") == -1)
                {
                    if (Alraren.Instance.IsFreeFor48Hours)
                    {
                        ShowIntro();
                    }
                    if (done != null)
                        done();

                }

                else
                {
                    if (error != null)
                        error(www.text);
                }
            }
        }

        /// <summary>
        /// Starts a time fetch on disable and writes LastUser through plain PlayerPrefs from
        /// User.CurrentUser.
        /// </summary>
        void OnDisable()
        {
            WorldTime.GetTime(_FetchTime_Done, _FetchTime_OnError);
            PlayerPrefs.SetString("LastUser", User.CurrentUser.Name);
        }

        /// <summary>
        /// A registered user on Markets.Irancell is answered true immediately. HamrahAval asks the
        /// component for status, reporting failures through _Error. Any other case queries the HTTP
        /// status endpoint.
        /// </summary>
        public void IsUserRegistered(System.Action <bool> OnDone)
        {
            Debug.Log("Getting Status");

            if (Market == Markets.Irancell && IsRegistered)
            {
                if (OnDone != null)
                    OnDone(true);
            }
            else
                if (Instance.Market == Markets.HamrahAval)
            {
                Debug.Log("Get Status from Market Hamrah Aval");
                this.OnDone = OnDone;
                VassHAval.GetStatus(PhoneNumber, OnDone, null, _Error);
            }
            else


                StartCoroutine(_IsUserRegistered(OnDone));

        }


        private void _Error(string err)
        {
            Debug.Log("get status failed, err=" + err);
            if (OnDone != null)
                OnDone(false);
        }

        private IEnumerator _IsUserRegistered(System.Action<bool> OnDone)
        {

            string phone = string.Empty;

            if (string.IsNullOrEmpty(SubscribtionPhoneNumber))
            {
                // Replaces the first character of the stored number with "98"; Substring(1) throws
                // on an empty PhoneNumber.
                phone = "98" + PhoneNumber.Substring(1);
            }
            else
            {
                phone = SubscribtionPhoneNumber;
            }

          

            string url = GetUrl() + "irancell.php?action=status&token="
                + SubscribtionToken + "&phone=" + phone;

            WWW www = new WWW(url);
            yield return www;

            string code = www.text.ToLower();

            int index = code.IndexOf("subscribed");



            if (index != -1)
            {
                //start of subscribed key
                index = code.IndexOf("\"", index);
                if (index == -1)
                {
                    if (OnDone != null)
                        OnDone(false);
                    yield break;
                }
                //start of value
                index = code.IndexOf("\"", index + 1);
                if (index == -1)
                {
                    if (OnDone != null)
                        OnDone(false);
                    yield break;
                }
                string res = code.Substring(index + 1, 4);
                bool boolRes = false;
                if (res == "true")
                {
                    boolRes = true;
                }
                Debug.Log("Result=" + res);
                if (OnDone != null)
                    OnDone(boolRes);
            }
            else
            {
                if (OnDone != null)
                    OnDone(false);
            }
        }


        /// <summary>
        /// Resetting LastRewardDay makes the next time fetch treat the reward as the first one.
        /// </summary>
        public void Subscribe()
        {
            LastRewardDay = -1;
            iap.Subscribe(subscribedSuccess);
        }

        /// <summary>
        /// Sets the server flag and stores the token before looking at isSuccessful. On success it
        /// stores the phone, raises OnIntroDone directly without a null check, and reloads the last
        /// user when a LastUser key exists.
        /// </summary>
        private void subscribedSuccess(bool isSuccessful, string itemID, string token, string phoneNumber)
        {
            IsRegisteredInServer = true;
            _RegisteredViaStore(token, phoneNumber);
            if (isSuccessful)
            {
                PhoneNumber = phoneNumber;
                OnIntroDone();



                if (PlayerPrefs.HasKey("LastUser"))
                {
                   GameController.Instance.LoadUser(PlayerPrefs.GetString("LastUser"));

                }

            }
        }

        /// <summary>
        /// Rewrites the stored number into the "98" form before handing it to HamrahAval.
        /// </summary>
        public static void Purchase(int item , System.Action <bool> done , System.Action<string> error)
        {
            string phone = "98" + PhoneNumber.Substring(1);

            Instance.VassHAval.Purchase(phone, item, done, error);
        }

        /// <summary>
        /// The subscribed result goes to a handler that does nothing; only the operator check and
        /// errors reach the caller.
        /// </summary>
        public void CheckStatOperator(System.Action<bool> IsHamrahAval, System.Action<string> StatusError)
        {
            VassHAval.GetStatus(PhoneNumber, _Issubscribed, IsHamrahAval, StatusError);
        }

        /// <summary>
        /// The stored HamrahAval flag decides the market unless OnlyIrancel forces
        /// Markets.Irancell.
        /// </summary>
        public void CheckMarket()
        {
            if (!Instance.OnlyIrancel)
            {
                if (IsHamrahAval)
                {
                    Instance.Market = Markets.HamrahAval;
                }
                else
                {
                    Instance.Market = Markets.Irancell;
                }
            }
            else
            {
                Instance.Market = Markets.Irancell;
            }
        }

        private void _Issubscribed(bool obj)
        {
           
        }

        public void Start()

        {
            VassHAval = gameObject.GetComponent<HamrahAval>();
            VassHAval.MainURl = GetUrl() + "hamrahaval.php";
        }

        private void _UserStateFetched(bool obj)
        {

        }

        /// <summary>
        /// Ensures a trailing slash, so "host" becomes "host/" while "host/" is returned unchanged.
        /// </summary>
        private string GetUrl()
        {
            if (url.EndsWith("/"))
            {
                return url;
            }

            return url + "/";
        }

        public static void PhoneNumberRegistered(string _phoneNumber)
        {
            PhoneNumber = _phoneNumber;
        }

        public static void IntroDone()
        {
            if (OnIntroDone != null)
                OnIntroDone();
        }

        /// <summary>
        /// An unregistered user is sent to the GetPhone scene; a registered one finishes the intro
        /// through OnIntroDone.
        /// </summary>
        public static void ShowIntro()
        {
            Debug.Log("show intro, has phone number=" + HasPhoneNumber);

            if (IsRegistered == false)
            {
                UnityEngine.Application.LoadLevel("GetPhone");
            }
            else
            {
                if (OnIntroDone != null)
                    OnIntroDone();
            }


        }

        public void ShowMessage(Messages messages)
        {
            if (OnMessage != null)
                OnMessage(messages);
        }

    }



}

#endregion
