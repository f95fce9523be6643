/*
 * Runs a normal riding round on top of the Gameplay loading sequence. PrepareHero builds the hero
 * with bike, clothes and story companion and subscribes to its events; HUDLoaded wires HUD buttons
 * and gestures to the hero; EnvironmentLoaded parks the hero off-screen to the left, and
 * ReadyToStart plays a short entry coroutine after which Update watches until the hero reaches the
 * camera. Rounds end either at the game-over menu or through the current story trigger's actions,
 * such as conversations, before the session is reported to the story.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NormalGamePlay : Gameplay
{
    /// <summary>
    /// Kept apart from the base Gameplay instance; Awake sets both, so Gameplay.Instance and
    /// NormalGamePlay.Instance refer to the same object, and OnDestroy clears both.
    /// </summary>
    private static NormalGamePlay _instance;

    public new static NormalGamePlay Instance { get { return _instance; } }

    protected override void Awake()
    {
        base.Awake();
        _instance = this;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _instance = null;
    }

    public NormalGameplayEnvironment NormalGameplayEnvironment
    {
        get { return normalGameplayEnvironment; }
    }

    public override GameplayTypes Type
    {
        get { return GameplayTypes.Normal; }
    }
    [HideInInspector]
    public NormalHeroController heroController;
    public NearMissEffectsPool nearMissPool;

    public MoveBalancePanel moveBalancePanel;

    /// <summary>
    /// When false, heroController_OnMove leaves the camera and layers alone; the entry sequence
    /// turns it off while the hero rides in.
    /// </summary>
    private bool followPlayer = true;
    private GameObject phoneConversationPrefab;
    private NormalGameplayEnvironment normalGameplayEnvironment;
    /// <summary>
    /// Entry state read by Update: 1 waits for the hero to reach the camera, 2 waits two seconds
    /// after a close-up shot, 3 is used when the hero rushes in, and -1 means the entry is over.
    /// </summary>
    private int enteringScenario = 1;
    private bool isTutorial;
    private bool isCompanionAdded;
    private string companionName;
    /// <summary>
    /// Seconds counted only during entry scenario 2.
    /// </summary>
    private float time;

    public bool IsTutorial
    {
        get { return isTutorial; }
    }

    protected override void Start()
    {
        base.Start();

        // The tutorial runs only for a user who has not done it, at the very start of the story
        // tagged main-story, with node index and progress both zero.
        if (!User.CurrentUser.HasDoneTheTutorial && GameController.Instance.currentStory.tag=="main-story" && GameController.Instance.currentStory.NodeIndex==0 && GameController.Instance.currentStory.NodeProgress==0)
        {
            isTutorial = true;
        }

        moveBalancePanel.Deactivate();
    }

    private void heroController_OnMoveEnded()
    {
        if(moveBalancePanel.IsActive)
        {
            moveBalancePanel.Deactivate();
        }
    }

    private void hero_OnMoveRequest(int moveIndex)
    {
        // The move panel, and for a user who doesn't yet know move balance its tutorial, appear
        // only when the hero accepts the move.
        if(heroController.DoMove(moveIndex))
        {
            GameplayUI.Instance.hud.ActivateMovePanel();
            if(!User.CurrentUser.DoesKnowMoveBalance)
            {
                GameplayUI.Instance.hud.ShowMoveBalanceTutorial();
            }
        }
    }

    private void hero_OnMoveFailed()
    {
        GameplayUI.Instance.hud.DeactivateMovePanel();
        heroController.EndMove();
    }

    private void heroController_OnDie()
    {
        GameplayUI.Instance.hud.Deactivate();
        // Invoke finds the method by name, so GameOver runs three seconds after the death, with
        // the HUD already hidden.
        Invoke("GameOver", 3);
    }

    private void heroController_OnMove(Vector3 moveAmount)
    {
        if(followPlayer)
        {
            // The camera syncs to the hero's head and the environment layers move to the camera's
            // resulting position.
            Vector3 pos = Environment.Instance.cameraManager.SyncPosition(heroController.HeadTransform.position);
            Environment.Instance.MoveLayers(pos);
        }
    }

    public override void PrepareHero()
    {
        PlayRandomMusic();

        // If the user has a MorgageItem, RoundsUntilNextPayment is below zero and that item is
        // selected in its category, StoreDB replaces the selection before the hero is dressed.
        if (User.CurrentUser.HasMorgageItem && User.CurrentUser.RoundsUntilNextPayment < 0 && User.CurrentUser.GetSelectedItem(User.CurrentUser.MorgageItem.category) == User.CurrentUser.MorgageItem.itemIndex)
        {
            StoreDB.Instance.SetSomeItemInsteadOfMorgageItem();
        }

        baseHero = Instantiate(Environment.Instance.heroControllerPrefab);
        heroController = (NormalHeroController)baseHero;

        // Handlers are attached right after instantiation, before the bike, clothes and companion
        // are set and before Prepare runs.
        heroController.bikeRider.OnPhonePickedUp += bikeRider_OnPhonePickedUp;
        heroController.OnMove += heroController_OnMove;
        heroController.OnDie += heroController_OnDie;
        heroController.OnMoveRequest += hero_OnMoveRequest;
        heroController.OnMoveEnded += heroController_OnMoveEnded;

        Bike bike = User.CurrentUser.InstantiateSelectedBike();
        heroController.SetBike(bike);

        User.CurrentUser.DressUp(heroController.heroDresser);

        int remainingMeters;
        int totalMeters ;
        GameObject companionObject = GameController.Instance.currentStory.GetCurrentCompanion( out totalMeters, out remainingMeters);
        if(companionObject!=null)
        {
            Companion companion = Instantiate(companionObject).GetComponent<Companion>();
            // A remaining value of -1 from the story means the companion does not count meters;
            // otherwise both meter totals are passed on.
            if(remainingMeters==-1)
            {
                companion.DonotCountMeters = true;
            } else
            {
                companion.DonotCountMeters = false;
                companion.RemainingMeters = remainingMeters;
                companion.TotalMeters = totalMeters;
            }
            
            heroController.SetCompanion(companion);
        }

        heroController.Prepare();
    }

    public override void HUDLoaded()
    {
        base.HUDLoaded();
        // base.HUDLoaded starts loading the environment; the HUD is wired here but kept
        // deactivated until Update finishes the entry.
        GameplayUI.Instance.hud.OnGesture += hud_OnGesture;
        GameplayUI.Instance.hud.OnFastButtonAction += OnWheelieButtonAction;
        GameplayUI.Instance.hud.OnBrakeButtonAction += OnBrakeButtonAction;
        GameplayUI.Instance.hud.OnCrashButtonAction += OnCrashButtonClicked;
        GameplayUI.Instance.hud.OnGetHitButtonAction += hud_OnGetHitButtonAction;
        GameplayUI.Instance.hud.OnMoveButtonAction += OnMoveButtonAction;
        GameplayUI.Instance.hud.OnHornButtonClick += hud_OnHornButtonClick;
        GameplayUI.Instance.hud.OnMoveFailed += hero_OnMoveFailed;
        GameplayUI.Instance.hud.Deactivate();
    }

    private void hud_OnHornButtonClick()
    {
        heroController.Horn();
    }

    /// <summary>
    /// Unlike hero_OnMoveRequest, the result of DoMove is not checked here and no move panel is
    /// shown; any state other than Pressed ends the move.
    /// </summary>
    private void OnMoveButtonAction(ButtonActionState state, int moveIndex)
    {
        if (state == ButtonActionState.Pressed)
        {
            Instance.heroController.DoMove(moveIndex);
        }
        else
        {
            Instance.heroController.EndMove();
        }
    }

    /// <summary>
    /// The button state is ignored, so every event calls GetHit, and the crash button below
    /// likewise crashes on every event.
    /// </summary>
    private void hud_OnGetHitButtonAction(ButtonActionState state)
    {
        heroController.GetHit();
    }

    void OnCrashButtonClicked(ButtonActionState state)
    {
        heroController.Crash(null);
    }

    public void OnBrakeButtonAction(ButtonActionState state)
    {
        if (state == ButtonActionState.Pressed)
        {
            // While a move is in progress the brake and wheelie buttons feed the move balance
            // panel instead of the hero.
            if (heroController.IsDoingMove)
            {
                GameplayUI.Instance.hud.moveBalancePanel.BrakeOn();
            } else
            {
                heroController.Brake();
            }
        }
        else
        {
            if(heroController.IsDoingMove)
            {
                GameplayUI.Instance.hud.moveBalancePanel.BrakeOff();
            } else
            {
                heroController.EndBrake();
            }
        }
    }
    public void OnWheelieButtonAction(ButtonActionState state)
    {
        if (state == ButtonActionState.Pressed)
        {
            if (heroController.IsDoingMove)
            {
                GameplayUI.Instance.hud.moveBalancePanel.AccelerateOn();
            }
            else
            {
                heroController.Wheelie();
            }
        }
        else
        {
            if (heroController.IsDoingMove)
            {
                GameplayUI.Instance.hud.moveBalancePanel.AccelerateOff();
            }
            else
            {
                heroController.EndWheelie();
            }
        }
    }

    public override void EnvironmentLoaded(Environment environment)
    {
        // The base call runs PrepareHero, so heroController exists by the time it is used below.
        base.EnvironmentLoaded(environment);

        normalGameplayEnvironment = (NormalGameplayEnvironment)environment;

        if(isTutorial)
        {
            Tutorial.Instance.Activate();
        }

        // The controller is enabled only while the default lane is set and the hero is placed 14
        // units plus the camera offset left of the camera parent, then disabled again so it stays
        // still until the entry coroutine enables it.
        heroController.enabled = true;
        heroController.SetDefaultLane(environment.DefaultLane);

        enteringScenario = 1;
        Vector3 pos = heroController.myTransform.position;
        pos.x = Environment.Instance.cameraManager.parentTransform.position.x - (14f + Environment.Instance.cameraManager.Offset.x);
        heroController.myTransform.position = pos;
        heroController.enabled = false;

        SceneLoaded();
        // When the UI isn't ready yet, this method doesn't start the entry.
        if(GameplayUI.Instance.IsReadyToStart)
        {
            ReadyToStart();
        }
    }

    public void ReadyToStart()
    {
        if(heroController==null)
        {
            Debug.Log("hero controller is null");
            return;
        }

        if (heroController.RushTillMeters > 0)
        {
            enteringScenario = 3;
        }

        StartCoroutine(_DoThings(enteringScenario));
    }

    IEnumerator _DoThings(int scenario)
    {
        heroController.SayStartDialogue(0.5f);

        GameplayUI.Instance.ShowStoryPanel();

        heroController.Wheelie();

        yield return new WaitForSeconds(0.5f);
        heroController.enabled = true;

        // Scenarios 1 and 3 re-place the hero off-screen and stop camera following, leaving Update
        // to detect its arrival; scenario 2 goes on to a close-up camera shot; any other value
        // ends the coroutine.
        switch (scenario)
        {
            case 1:
            case 3:
                Vector3 pos = heroController.myTransform.position;
                pos.x = Environment.Instance.cameraManager.parentTransform.position.x - (14f + Environment.Instance.cameraManager.Offset.x);
                heroController.myTransform.position = pos;
                followPlayer = false;
                yield break;
            case 2:
                break;
            default:
                yield break;
        }

        yield return new WaitForSeconds(0.5f);

        // The shot is the hero's offset from the camera parent, lowered by one unit and flattened
        // to z = 0, applied instantly together with a 0.3 zoom.
        Vector3 cameraShotPosition = heroController.myTransform.position - Environment.Instance.cameraManager.parentTransform.position;

        cameraShotPosition.y--;
        cameraShotPosition.z = 0;
        Environment.Instance.cameraManager.Move(cameraShotPosition, 0);

        Environment.Instance.cameraManager.Zoom(0.3f, 0);
    }

    private void _ConversationDone()
    {
        GameplayUI.Instance.HideCinematicLines();
        Environment.Instance.cameraManager.SetBlurEffect(false);
        // Game over follows one second after the conversation's cinematic lines and blur are
        // removed.
        Invoke("_ActuallyGameOver", 1);
    }

    public void hud_OnGesture(Directions4 direction)
    {
        switch (direction)
        {
            // Swiping up lowers the lane index and swiping down raises it; the Lane setter rejects
            // or clamps lanes that aren't allowed.
            case Directions4.Up:
                heroController.Lane --;
                break;
            case Directions4.Down:
                heroController.Lane ++;
                break;
        }
    }

    public override void GameOver()
    {
        // A trigger of type WaitUntilCrash turns the crash into the trigger's story actions;
        // otherwise the round ends at once.
        if(GameController.Instance.currentStory.CurrentTrigger!=null && GameController.Instance.currentStory.CurrentTrigger.type==StoryTriggerType.WaitUntilCrash)
        {
            DoTheActions();
        }
        else
        {
            _ActuallyGameOver();
        }
    }

    private void _ActuallyGameOver()
    {
        // The session is reported to the story before the menu is shown and before any companion
        // recorded by DoTheActions is added.
        GameController.Instance.currentStory.GameDone(GameController.Instance.gameSession);
        GameplayUI.Instance.ShowGameOverMenu();
        if(isCompanionAdded)
        {
            GameController.Instance.currentStory.CompanionAdded(companionName);
        }
    }

    public override void StopTheHero()
    {
        heroController.IsActing = true;
        GameplayUI.Instance.hud.Deactivate();

        heroController.EndWheelie();
        heroController.EndMove();
        heroController.Brake();
        // Control returns once braking has lasted its full duration plus 0.1 seconds, when
        // _HeroStopped halts the hero and runs the story actions.
        Invoke("_HeroStopped", heroController.BrakeDuration + 0.1f);
    }

    void _HeroStopped()
    {
        heroController.AbsolutelyStop();
        heroController.normalSpeed = 0;
        heroController.EndBrake();
        GameController.Instance.isRoundStillGoingOn = true;
        DoTheActions();
    }

    public override void StopTheCameraAndLetHeroExit()
    {
        heroController.IsActing = true;
        GameplayUI.Instance.hud.Deactivate();
        GameplayUI.Instance.ShowCinematicLines();
        Environment.Instance.cameraManager.SetCameraKoefficent(0,0.75f);
        // The delay is the camera's width divided by the hero's speed, the time to ride across the
        // view: a width of 20 at speed 10 gives 2 seconds.
        Invoke("_HeroIsOut", Environment.Instance.cameraManager.cameraInfo.CameraBounds.width / heroController.normalSpeed);
    }

    void _HeroIsOut()
    {
        heroController.normalSpeed = 0;
        heroController.EndWheelie();
        heroController.EndMove();
        GameController.Instance.isRoundStillGoingOn = true;
        GameController.Instance.currentStory.GameDone(GameController.Instance.gameSession);
        // GameDone is called before the environment and gameplay type are read from the story for
        // the next scene load.
        Scene.LoadGameplay(GameController.Instance.currentStory.GetCurrentEnvironment(), GameController.Instance.currentStory.GetCurrentGameplayType());
    }

    void DoTheActions()
    {
        if(StartDialogue!=null)
        {
            StartDialogue.Stop();
        }
        // Music drops to musicLowVolume while the trigger's actions play.
        musicPlayer.volume = musicLowVolume;
        bool actionStarted = false;
        foreach(StoryTriggerAction action in GameController.Instance.currentStory.CurrentTrigger.actions)
        {
            switch (action.type)
            {
                // The prefab is stored for bikeRider_OnPhonePickedUp, attached in PrepareHero,
                // which loads the conversation when the rider picks up the phone.
                case StoryTriggerActionType.ConversationPhone:
                    GameplayUI.Instance.ShowCinematicLines();
                    phoneConversationPrefab = action.conversationPrefab;
                    GameplayUI.Instance.Phone(action.phoneConversationCallerName);
                    actionStarted = true;
                    break;
                case StoryTriggerActionType.ConversationSomeOne:
                    GameplayUI.Instance.ShowCinematicLines();
                    // With a prefab a roadside character is shown with the conversation and
                    // _ConversationDone as its callback; without one the conversation loads at
                    // once through the phone handler.
                    if(action.prefab!=null)
                    {
                        Environment.Instance.ShowStoryHitchhiker(action.prefab, action.conversationPrefab, _ConversationDone);
                    } else
                    {
                        phoneConversationPrefab = action.conversationPrefab;
                        bikeRider_OnPhonePickedUp();
                    }
                    
                    actionStarted = true;
                    break;
                // Movie and companion actions only record data and don't count as started, and the
                // remaining types do nothing here.
                case StoryTriggerActionType.Movie:
                    GameplayUI.Instance.movieScene = action.movie;
                    break;
                case StoryTriggerActionType.AddCompanion:
                    if(action.prefab!=null)
                    {
                        isCompanionAdded = true;
                        companionName = action.prefab.name;
                    }
                    break;
                case StoryTriggerActionType.StartDialogue:
                    break;
                case StoryTriggerActionType.EnvironmentChange:
                    break;
                case StoryTriggerActionType.GameplayChange:
                    break;
            }
        }

        // If no conversation was started, nothing will call _ConversationDone, so the round ends
        // immediately.
        if (!actionStarted)
        {
            _ActuallyGameOver();
        }
    }

    private void bikeRider_OnPhonePickedUp()
    {
        GameController.Instance.LoadConversation(phoneConversationPrefab, _ConversationDone);
    }

    public void ShowNearMissEffect(Vector3 position)
    {
        NearMissEffect effect = nearMissPool.GetFreeItem();
        // A free pool item is activated only if it is not already active; the ten coins are
        // credited to the user even when no effect is shown.
        if(effect!=null && !effect.IsActive)
        {
            effect.Activate(position);
        }

        int nearmissCoins = 10;
        User.CurrentUser.Coins += nearmissCoins;
        // Coins appear one unit to the right of and 0.2 above the near miss.
        ShowCoinsInEnvironment(nearmissCoins, position + new Vector3(1,0.2f));
    }

    public void ShowCoinsInEnvironment(int coins, Vector3 position, float distanceX = 0.75f)
    {
        StartCoroutine(_ShowCoins(coins, position, distanceX));
    }

    IEnumerator _ShowCoins(int coins, Vector3 position, float distanceX)
    {
        // Splits the amount into coins worth 5, 2 and 1 for the three showing pools: 13 gives two
        // 5s, the remainder 3 gives one 2, and the remainder 1 gives one 1.
        int[] differentCoins = new int[3];
        differentCoins[0] = coins / 5;
        coins %= 5;

        differentCoins[1] = coins / 2;
        coins %= 2;

        differentCoins[2] = coins % 2;

        int coinIndex = 0;

        for (int i = 0; i < showingCoinsPool.Length; i++)
        {
            for (int j = 0; j < differentCoins[i]; j++)
            {
                ShowingCoin coin = showingCoinsPool[i].GetFreeItem();
                // When a pool has no free coin, that coin is skipped without a position step or
                // delay; shown coins sit distanceX apart and appear 0.1 seconds apart.
                if (coin != null)
                {
                    coin.Activate(position + new Vector3(coinIndex * distanceX, 0));
                    coinIndex++;
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
    }

    void Update()
    {
        if(Environment.Instance!=null)
        {
            if (enteringScenario == 1)
            {
                // The hero has caught up once the camera parent is no further ahead of its head
                // than the camera's x offset.
                if ((Environment.Instance.cameraManager.parentTransform.position - heroController.HeadTransform.position).x <= Environment.Instance.cameraManager.Offset.x)
                {
                    // The camera offset becomes a quarter of the visible width, and counting
                    // starts only when no tutorial is running.
                    Environment.Instance.cameraManager.SetOffsetX(Environment.Instance.cameraManager.cameraInfo.CameraBounds.width / 4);
                    heroController.IsCounting = Tutorial.IsActive?false:true;
                    if(StartDialogue!=null)
                    {
                        StartDialogue.Play(1, 0);
                    }
                    heroController.EndWheelie();
                    GameplayUI.Instance.hud.Activate();
                    enteringScenario = -1;
                    followPlayer = true;
                }
            }
            else if (enteringScenario == 2)
            {
                time += Time.deltaTime;
                // After two seconds of the close-up, the camera moves and zooms back to default
                // over 0.75 seconds and play begins.
                if (time >= 2)
                {
                    Environment.Instance.cameraManager.Move(Vector3.zero, 0.75f);
                    Environment.Instance.cameraManager.ZoomBackToDefault(0, 0.75f);
                    GameplayUI.Instance.hud.Activate();
                    if (StartDialogue != null)
                    {
                        StartDialogue.Play(1, 0);
                    }
                    heroController.EndWheelie();
                    heroController.IsCounting = Tutorial.IsActive? false: true;
                    enteringScenario = -1;
                }
            }
            else if(enteringScenario == 3)
            {
                Vector3 diff = Environment.Instance.cameraManager.parentTransform.position - heroController.HeadTransform.position;
                if(diff.x <= Environment.Instance.cameraManager.Offset.x)
                {
                    // The offset is set to the current gap, so the camera picks the hero up where
                    // it is; this scenario leaves the wheelie running.
                    Environment.Instance.cameraManager.SetOffsetX(diff.x);
                    heroController.IsCounting = Tutorial.IsActive ? false : true;
                    if (StartDialogue != null)
                    {
                        StartDialogue.Play(1, 0);
                    }
                    GameplayUI.Instance.hud.Activate();
                    enteringScenario = -1;
                    followPlayer = true;
                }
            }
        }
    }
}
