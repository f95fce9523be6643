/*
 * Scene controller for the gameplay UI, reachable through a static instance that is set in Awake
 * and cleared in OnDestroy. Start wires the window events, hides every panel and then begins the
 * run: in the tutorial it is ready after 1.5 seconds; for a HaveItem story part it shows the
 * items-needed window and then start offers; otherwise it shows start offers directly. Closing
 * start offers leads to ReadyToStart, which tells NormalGamePlay. At the end of a run,
 * ShowGameOverMenu shows completed quests first, then calls GameEnded, then shows the mortgage
 * payment window if a payment is due, and finally the game-over menu.
 */
using UnityEngine;
using System;

public class GameplayUI : SceneBase
{
    static GameplayUI _instance;

    public static GameplayUI Instance
    {
        get
        {
            return _instance;
        }
    }

    public RectTransform canvasTransform;
    public HUD hud;

    public PhoneIndicator phoneIndicator;

    public PauseWindow pauseWindow;

    public QuestsDonePanel questDonePanel;

    public GameObject menuBlackScreen;

    public MapIndicatorPanel mapIndicatorPanel;

    public GameOverMenu gameOverMenu;

    public PayMorgageWindow payMorgageWindow;


    public CinematicLines cinematicLines;

    public DangerIndicator dangerIndicator;

    public StoryPanel storyPanel;
  
    public StartOffersWindow startOffersWindow;

    public StoryItemsNeededWindow itemsNeededWindow;

    bool readyToStart;

    /// <summary>
    /// Ratio of UI width to world width, filled only by CalculateScreenK.
    /// </summary>
    float screenK;

    public string movieScene;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public bool IsReadyToStart
    {
        get
        {
            return readyToStart;
        }
    }

    public float ScreenK
    {
        get
        {
            return screenK;
        }
    }

    protected override void Start()
    {
        // Without a GameController, for example when this scene is opened on its own, the game is
        // loaded through the normal entry path instead.
        if (GameController.Instance == null)
        {
            Scene.LoadGame(Scenes.Gameplay);
            return;
        }

        if (!manualLoad)
        {
            SceneLoaded();
        }

        // Shows the distance already stored in the session when the scene starts.
        hud.DistanceCovered = GameController.Instance.gameSession.Distance;

        phoneIndicator.Deactivate();
        phoneIndicator.OnDone += new GameController.generalDelegate(phoneIndicator_OnDone);

        Gameplay.Instance.HUDLoaded();

        pauseWindow.OnAction += new PauseWindow.onPauseAction(pauseWindow_OnAction);
        // The game-over menu reuses the pause handler, since both raise PauseWindow actions.
        gameOverMenu.OnAction += new GameOverMenu.onPauseAction(pauseWindow_OnAction);
        menuBlackScreen.SetActive(false);
        cinematicLines.Deactivate();
        payMorgageWindow.Deactivate();
        questDonePanel.Deactivate();
        pauseWindow.Deactivate();
        gameOverMenu.Deactivate();
        mapIndicatorPanel.Deactivate();
        dangerIndicator.Deactivate();
        storyPanel.Deactivate();
        itemsNeededWindow.Deactivate();

        startOffersWindow.OnClose += new GameController.generalDelegate(startOffersWindow_OnClose);
        itemsNeededWindow.OnClose += new GameController.generalDelegate(itemsNeededWindow_OnClose);

        if (Tutorial.IsActive)
        {
            // Invoke works by method name, so renaming ReadyToStart would break this call without
            // any error at compile time.
            Invoke("ReadyToStart", 1.5f);
        }
        else if(GameController.Instance.currentStory.CurrentStoryPart.type==StoryPartType.HaveItem)
        {
            itemsNeededWindow.Activate();
        }
        else
        {
            startOffersWindow.Activate();
        }
    }

    void itemsNeededWindow_OnClose()
    {
        startOffersWindow.Activate();
    }

    void startOffersWindow_OnClose()
    {
        // SelectedIndex -1 means no offer was picked; otherwise the hero rushes the offer's meters
        // over the offer's time before the run starts.
        if (startOffersWindow.SelectedIndex != -1)
        {
            NormalGamePlay.Instance.heroController.Rush(startOffersWindow.SelectedOffer.meters, startOffersWindow.SelectedOffer.time);
        }

        ReadyToStart();
    }

    void ReadyToStart()
    {
        readyToStart = true;

        // NormalGamePlay may not exist; readyToStart is still set for anyone polling
        // IsReadyToStart.
        if (NormalGamePlay.Instance != null) NormalGamePlay.Instance.ReadyToStart();
    }

    public void ShowStoryPanel()
    {
        storyPanel.Activate();
    }

    void pauseWindow_OnAction(PauseWindow.PauseAction action)
    {
        // Restores normal speed first, since PauseButton_Click sets it to 0 and Time.timeScale
        // carries over into loaded scenes.
        Time.timeScale = 1f;
        switch (action)
        {
            case PauseWindow.PauseAction.Resume:
                pauseWindow.Deactivate();
                break;
            case PauseWindow.PauseAction.Restart:
                // When a movie scene is set, Restart plays that movie instead of reloading
                // gameplay.
                if (!string.IsNullOrEmpty(movieScene))
                {
                    Scene.LoadMovie(movieScene);
                }
                else
                {
                    Gameplay.Instance.StopMusic();

                    // Normal and Moharram reload the current story environment and gameplay type,
                    // while Japan always loads Japan in normal play; other modes load nothing
                    // here.
                    switch (GameController.Instance.Mode)
                    {
                        case GameMode.Normal:
                        case GameMode.Moharram:
                            {
                                Scene.LoadGameplay(GameController.Instance.currentStory.GetCurrentEnvironment(), GameController.Instance.currentStory.GetCurrentGameplayType());
                                break;
                            }
                        case GameMode.Japan:
                            {
                                Scene.LoadGameplay(Environments.Japan, GameplayTypes.Normal);
                                break;
                            }
                    }
                }
                break;
            case PauseWindow.PauseAction.MainMenu:
                Scene.Load(Scenes.MainMenu);
                break;
            case PauseWindow.PauseAction.Store:
                Scene.Load(Scenes.Store);
                break;
        }
    }

    public void CalculateScreenK()
    {
        // For example, an 800-unit-wide touch pad over a camera 20 world units wide gives 40 UI
        // units per world unit.
        screenK = hud.touchPad.myTransform.rect.width / Environment.Instance.cameraManager.cameraInfo.CameraBounds.width;
    }

    public void Phone(string callerName)
    {
        phoneIndicator.Activate(callerName);
    }

    void phoneIndicator_OnDone()
    {
        NormalGamePlay.Instance.heroController.PickupPhone();
    }

    public void ShowGameOverMenu()
    {
        menuBlackScreen.SetActive(true);

        // Calls the map panel's close handler directly, so the map panel is not shown on this
        // path.
        mapIndicatorPanel_OnClose();
    }

    void mapIndicatorPanel_OnClose()
    {
        if (QuestManager.Instance.HasCompletedQuest())
        {
            // Subscribes just before activation and unsubscribes in the handler, so each end of a
            // run runs the handler once.
            questDonePanel.OnClose += new GameController.generalDelegate(questDonePanel_OnClose);
            // Passes the finished state of quests 0, 1 and 2.
            questDonePanel.Activate(QuestManager.Instance[0].Finished, QuestManager.Instance[1].Finished, QuestManager.Instance[2].Finished);
        }
        else
        {
            _ReallyShowGameOverMenu();
        }
    }

    void questDonePanel_OnClose()
    {
        // Removing with a new delegate instance works because delegates compare equal by target
        // and method.
        questDonePanel.OnClose -= new GameController.generalDelegate(questDonePanel_OnClose);
        _ReallyShowGameOverMenu();
    }

    void _ReallyShowGameOverMenu()
    {
        GameController.Instance.GameEnded();

        // The payment window appears only when a mortgage exists and zero rounds remain; the
        // game-over menu follows once that window closes.
        if (User.CurrentUser.HasMorgageItem && User.CurrentUser.RoundsUntilNextPayment == 0)
        {
            payMorgageWindow.OnClose += new GameController.generalDelegate(payMorgageWindow_OnClose);
            payMorgageWindow.Activate();
        }
        else
        {
            gameOverMenu.Activate();
        }
    }

    void payMorgageWindow_OnClose()
    {
        gameOverMenu.Activate();
    }

    public void ShowCinematicLines()
    {
        cinematicLines.ComeIn();
        // Hides the coin board while the bars are shown, and HideCinematicLines shows it again.
        CoinsBoard.Instance.Hide();
    }

    public void HideCinematicLines()
    {
        cinematicLines.GoOut();
        CoinsBoard.Instance.Show();
    }
}
