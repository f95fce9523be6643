/*
 * The central game controller, which persists across scenes. It loads the last user at startup and
 * keeps the statistics of the current session. Gameplay events are passed on to QuestManager and
 * the current story. It also checks the app version against a stored list of faulty versions and
 * against the last version played, loads dialog scenes on top of the current scene, controls time
 * scale and music, and sets mixer volumes from the user's settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public partial class GameController : SceneBase {
    private static GameController _instance;

    public delegate void generalDelegate();
    public delegate void intDelegate(int n);
    public delegate void stringDelegate(string s);
    public delegate void floatDelegate(float f);

    public Stores store;
    public Loading loading;
    public Loading loadingStore;
    public StoryLine currentStory;
    public AudioSource menuMusic;
    public AudioSource kachingSound;

    [HideInInspector]
    public GameMode Mode;

    public bool IsTestMode {
        get; set;
    }

    #region Version
    private string currentOnlineVersion;
    /// <summary>
    /// Parsing uses the invariant culture, so "1.5" reads as 1.5 on any device locale. A string
    /// that does not parse sets the float form to 0.
    /// </summary>
    public string CurrentOnlineVersion {
        get { return currentOnlineVersion;}
        set {
            currentOnlineVersion = value;
            if (!float.TryParse(currentOnlineVersion, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out currentOnlineVersionF)) {
                currentOnlineVersionF = 0;
            }
        }
    }

    private float currentOnlineVersionF;
    public float CurrentOnlineVersionF {
        get { return currentOnlineVersionF;}
    }

    /// <summary>
    /// Filled in by CheckForVersionReward; 0 when Application.version is not a plain integer.
    /// </summary>
    private int currentVersion;
    public int CurrentVersion {
        get { return currentVersion;}
    }

    #endregion

    /// <summary>
    /// When true, the next GameStarted keeps the current session statistics instead of starting a
    /// new session, and clears this flag.
    /// </summary>
    public bool isRoundStillGoingOn = false;

    /// <summary>
    /// The Loading screen that most recently turned on, recorded through its OnTurnOn event.
    /// </summary>
    private Loading currentLoading;
    public Loading CurrentLoading {
        get { return currentLoading; }
    }

    public GameSession gameSession = new GameSession();

    private Conversation currentConversation;
    public Conversation CurrentConversation {
        get { return currentConversation; }
    }


    private string username;

    public AudioMixer masterMixer;
    public AudioMixer sfxMixer;
    public float minVolume;
    public float maxVolume;

    /// <summary>
    /// The time scale saved by StopEverything and restored by ResumeEverything.
    /// </summary>
    private float lastTimeScale = 1f;

    #region Event
    public event generalDelegate OnGameStarted;
    public event generalDelegate OnGameEnded;
    #endregion Event

    public static GameController Instance {
        get { return _instance; }
    }

    private void Alraren_OnIntroDone() {
        Scene._LoadSelectModeScene();
    }

    private void User_OnLoad(string username) {
        SetVolumes();

        PlayMusicMenu();
    }

    protected override void SceneLoaded() {
        base.SceneLoaded();

        CoinsBoard.Instance.Show();
    }

    /// <summary>
    /// Startup coroutine. It subscribes to both loading screens and the quest event, keeps this
    /// object across scene loads and hides the coin board. After a 0.1 second wait it checks for a
    /// faulty version, reloads the last user if one was saved, and checks the store inventory.
    /// </summary>
    System.Collections.IEnumerator _StartOperations() {
        Debug.Log("Game Started...");

        loading.OnTurnOn += loading_OnTurnOn;
        loadingStore.OnTurnOn += loading_OnTurnOn;

        DontDestroyOnLoad(this.gameObject);

        QuestManager.Instance.OnQuestDone += OnQuestDone;

        CoinsBoard.Instance.Hide();

        yield return new WaitForSeconds(0.1f);

        CheckFaultyVersions();

        if (PlayerPrefs.HasKey("LastUser")) {
            User.Load(PlayerPrefs.GetString("LastUser"));
        }

        VelmeRel.Alraren.Instance.iap.CheckInventory();
    }

    #region Notification
    static void HandleNotification(string message,
        Dictionary<string, object> additionalData, bool isActive) {
    }
    #endregion

    /// <summary>
    /// A comma-separated list kept in PlayerPrefs. Setting it re-runs the check at once.
    /// </summary>
    public string FaultyVersions {
        get { return PlayerPrefs.GetString("fvs", string.Empty); }
        set {
            PlayerPrefs.SetString("fvs", value);
            CheckFaultyVersions();
        }
    }
    public void CheckFaultyVersions() {
        // Empty entries are dropped and each entry is trimmed, so "1.2, 1.3,," matches version
        // "1.2" or "1.3". A match moves to the Update scene unless that scene is already showing.
        string[] versions = FaultyVersions.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < versions.Length; i++) {
            if (Application.version == versions[i].Trim() && Scene.CurrentScene != Scenes.Update) {
                Scene.Load(Scenes.Update);
            }
        }
    }
    /// <summary>
    /// Needs Application.version to parse as a whole integer. Example: a stored lvp of 126 and a
    /// current version of 130 grants the update reward. Because 126 is below 127, a story at node 7
    /// or later is also set back to node 7 with zero progress. On the first run there is no lvp, so
    /// the version is only stored.
    /// </summary>
    public void CheckForVersionReward() {

        if (int.TryParse(Application.version, out currentVersion)) {
            if (PlayerPrefs.HasKey("lvp")) {
                float lastVersionPlayed = PlayerPrefs.GetInt("lvp");

                if (currentVersion > lastVersionPlayed) {
                    CommonUI.Instance.moreCoinsWindow.freeCoinsMenu.GameUpdated();
                }

                // Bug Fix
                if (lastVersionPlayed < 127 && Instance.currentStory.NodeIndex >= 7) {
                    Instance.currentStory.SetAndSave(7, 0f);
                }
            }
            PlayerPrefs.SetInt("lvp", currentVersion);
        } else {
            currentVersion = 0;
        }
    }

    private void loading_OnTurnOn(Loading sender) {
        currentLoading = sender;
    }

    /// <summary>
    /// Passes whether a user is already loaded, and _UserRegistered as the callback.
    /// </summary>
    public void RegisterNewUser() {
        CommonUI.Instance.registerNameWindow.Activate(true, User.CurrentUser != null,
            _UserRegistered);
    }

    /// <summary>
    /// A name that is already taken shows a message whose callback reopens registration, so the
    /// window returns until a new name is given.
    /// </summary>
    private void _UserRegistered(string username, bool isMale) {
        if (User.HasUser(username)) {
            CommonUI.Instance.messageBox.Show(TextMessages.DuplicateUsername, RegisterNewUser);
        } else {
            User.Register(username, isMale);
        }
    }

    /// <summary>
    /// Does nothing if the requested name matches the UnityName of the user already loaded.
    /// </summary>
    public void LoadUser(string username) {
        if (User.CurrentUser == null || username != User.CurrentUser.UnityName) {
            this.username = username;
            _LoadUser();
        }
    }

    /// <summary>
    /// Registered players go straight on to SceneLoaded, which shows the coin board. Others see the
    /// intro, whose completion handler loads the select-mode scene.
    /// </summary>
    private void _LoadUser() {
        User.Load(username);

        if (VelmeRel.Alraren.IsRegistered) {
            SceneLoaded();
        } else {
            VelmeRel.Alraren.ShowIntro();
        }
    }

    #region Quest Related
    private void OnQuestDone(Quest q) {
        currentStory.QuestDone(1);
        CommonUI.Instance.questDoneNotifier.Activate(q.GetDescriptionText());
        Instance.gameSession.Quests++;
    }

    #endregion

    #region Conversation
    /// <summary>
    /// Loads the conversation.
    /// conversationDoneMethod is handed to DialogSceneController.
    /// </summary>
    /// <param name="prefab">Dialog Prefab.</param>
    public void LoadConversation(GameObject prefab, System.Action conversationDoneMethod = null) {
        // Blurs the camera behind the dialog when a gameplay environment exists.
        if (Environment.Instance != null) {
            Environment.Instance.cameraManager.SetBlurEffect(true);
        }

        // The conversation is parented to this persistent controller. The done callback is stored
        // in a static field for DialogSceneController, and the Dialog scene is loaded additively,
        // so the current scene stays loaded.
        currentConversation = Instantiate(prefab).GetComponent<Conversation>();
        currentConversation.transform.SetParent(this.transform);

        DialogSceneController.OnDoneMethod = conversationDoneMethod;

        _ConversationLoaded();
    }

    private static void _ConversationLoaded() {
        Application.LoadLevelAdditive("Dialog");
    }

    #endregion

    #region Events
    /// <summary>
    /// Every distance counts toward the session total, the quests and the story. Braking and
    /// wheelie meters grow only while those flags are set, and the wheelie quest is told whether
    /// the rider is on the sidewalk or in the reverse lane.
    /// </summary>
    public void CoveredDistance(float distance, bool isBraking, bool isDoingWheelie, bool isInSideWalk, bool isInReverseLane, int moveNumber = -1) {
        QuestManager.Instance.DistanceCovered(distance);
        Instance.gameSession.Distance += distance;
        currentStory.DisanceCovered(distance);

        if (isBraking) {
            Instance.gameSession.BrakeMeters += distance;
            QuestManager.Instance.Brake(distance);
        }

        if (isDoingWheelie) {
            Instance.gameSession.WheelieMeters += distance;
            QuestManager.Instance.Wheelie(distance, isInSideWalk || isInReverseLane);
        }
    }
    public void PlayedForTime(float time) {
        currentStory.TimePassed(time);
        Instance.gameSession.Time += time;
    }

    /// <summary>
    /// The story is told about every start. Session stats reset unless a round is being continued.
    /// </summary>
    public void GameStarted() {
        currentStory.NewGameStarted();

        if (!isRoundStillGoingOn) {
            gameSession = new GameSession();
            gameSession.Restart();
        } else {
            isRoundStillGoingOn = false;
        }

        QuestManager.Instance.GameStarted();

        if (OnGameStarted != null) {
            OnGameStarted();
        }
    }

    public void GameEnded() {
        currentStory.RoundEnded();
        QuestManager.Instance.GameFinished();

        if (OnGameEnded != null) {
            OnGameEnded();
        }
    }
    public void EarnedMoney(int coins, bool collectedFromStreet) {
        Instance.gameSession.Coins += coins;
    }
    public void NearMiss(Obstacle o) {
        Instance.gameSession.Nearmisses++;
    }

    #region Crash

    /// <summary>
    /// Sends the index of every environment obstacle whose Text equals the crashed obstacle's; if
    /// obstacles 2 and 5 share that text, both indexes go. With no obstacle, an empty list is sent.
    /// The HUD distance is rounded to a whole number.
    /// </summary>
    public void Crash(Obstacle obstacle = null) {
        if (Gameplay.Instance.StartDialogue != null) {
            Gameplay.Instance.StartDialogue.Stop();
        }

        List<int> crashedCarsList = new List<int>();

        if (obstacle != null) {
            string carName = obstacle.Text;

            for (int i = 0; i < NormalGameplayEnvironment.Instance.obstacles.Length; i++) {
                if (NormalGameplayEnvironment.Instance.obstacles[i].Text.Equals(carName)) {
                    crashedCarsList.Add(i);
                }
            }
        }

        QuestManager.Instance.Crash(Mathf.RoundToInt(GameplayUI.Instance.hud.DistanceCovered),
            crashedCarsList.ToArray());
    }

    #endregion

    public void BoughtSomething() {
        QuestManager.Instance.BuySomethingFromStore();
    }

    public void Horn(bool isNearJustMarriedCar) {
        QuestManager.Instance.Horn(isNearJustMarriedCar);
    }

    public void TookPassengersToDestination() {
        QuestManager.Instance.TakePassengersToDestination();
    }

    public void AvoidedAmbulance() {
        QuestManager.Instance.AvoidAmbulance();
    }
    #endregion

    #region Advertise
    /// <summary>
    /// Stored as an integer in PlayerPrefs: 1 means removed, anything else means not removed.
    /// </summary>
    public bool IsAdsRemoved {
        get { return PlayerPrefs.GetInt("ads", 0) == 1; }
        set { PlayerPrefs.SetInt("ads", value ? 1 : 0); }
    }
    #endregion Advertise
    internal void StopEverything() {
        lastTimeScale = Time.timeScale;
        Time.timeScale = 0;
    }

    public void ResumeEverything() {
        Time.timeScale = lastTimeScale;
    }

    public void PlayMusicMenu() {
        if (!menuMusic.isPlaying) {
            menuMusic.Play();
        }
    }

    public void StopMusicMenu() {
        menuMusic.Stop();
    }

    public void SetVolumes() {
        SetMusicVolume(User.CurrentUser.MusicVolume);
        SetDialogueVolume(User.CurrentUser.DialogueVolume);
        SetEnvironmentSoundsVolume(User.CurrentUser.OtherSFXVolume);
        SetMute(User.CurrentUser.IsMute);
    }

    /// <summary>
    /// Maps a 0-1 slider value onto the mixer range. Example: minVolume -80 and maxVolume 0 give
    /// -40 for 0.5. Mathf.Lerp clamps values outside 0-1.
    /// </summary>
    public void SetMusicVolume(float value) {
        masterMixer.SetFloat("MusicVol", Mathf.Lerp(minVolume, maxVolume, value));
    }
    public void SetDialogueVolume(float value) {
        sfxMixer.SetFloat("DialogueVol", Mathf.Lerp(minVolume, maxVolume, value));
    }
    public void SetEnvironmentSoundsVolume(float value) {
        sfxMixer.SetFloat("EnvironmentVol", Mathf.Lerp(minVolume, maxVolume, value));
    }
    /// <summary>
    /// Mute sets the master parameter to -50, unmute sets it to 1.
    /// </summary>
    public void SetMute(bool value) {
        masterMixer.SetFloat("MasterVol", value ? - 50 : 1);
    }

    public void RemovedAds() {
        Instance.IsAdsRemoved = true;
    }

    /// <summary>
    /// Keeps only the digit characters, so "1.2.7" becomes 127. A version with no digits leaves an
    /// empty string, which int.Parse rejects with an exception.
    /// </summary>
    public int GetVersionInt() {
        string appVersion = string.Empty;
        string v = Application.version;

        for (int i = 0; i < v.Length; i++) {
            if (char.IsDigit(v[i])) {
                appVersion += v[i];
            }
        }

        return int.Parse(appVersion);
    }
}
