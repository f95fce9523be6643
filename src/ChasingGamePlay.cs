/*
 * Runs a chase round in which the hero, a bike thief and a donkey share the scene, and the hero's
 * movement drives the camera and the parallax layers. Start hooks the hero's events and keeps the
 * hero disabled until EnvironmentLoaded enables it. EnvironmentLoaded puts hero and thief in the
 * default lane, and a second later the donkey and thief are activated. HUD input is routed to the
 * hero once the HUD has loaded. At game over, a story trigger that waits for a crash runs its
 * conversation actions; otherwise the story is closed and the game over menu is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChasingGamePlay : Gameplay
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null outside this object's lifetime.
    /// </summary>
    private static ChasingGamePlay _instance;
    public static ChasingGamePlay Instance
    {
        get
        {
            return _instance;
        }
    }

    bool followPlayer = true;

    public RunnerHeroController heroController;
    public HeroDresser heroDresser;

    public NearMissEffectsPool nearMissPool;

    public Donkey donkey;
    public BikeThief bikeThief;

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

    public override GameplayTypes Type
    {
        get { return GameplayTypes.Normal; }
    }

    protected override void Start()
    {
        base.Start();
        heroController.OnMove += HeroController_OnMove;
        heroController.OnDie += heroController_OnDie;
        heroController.enabled = false;
    }

    /// <summary>
    /// Hides the HUD, then waits 1.5 s before calling GameOver.
    /// </summary>
    private void heroController_OnDie()
    {
        GameplayUI.Instance.hud.Deactivate();
        Invoke("GameOver", 1.5f);
    }

    /// <summary>
    /// Camera and layers follow the hero only while followPlayer is true; it starts true and
    /// nothing here changes it.
    /// </summary>
    private void HeroController_OnMove(Vector3 moveAmount)
    {
        if (followPlayer)
        {
            Environment.Instance.cameraManager.SyncPosition(heroController.CameraFollowPosition);
            Environment.Instance.MoveLayers(moveAmount);
        }
    }

    /// <summary>
    /// Builds the user's selected bike and gives it to the thief, then dresses the hero in the
    /// user's outfit.
    /// </summary>
    public override void PrepareHero()
    {
        Bike bike = User.CurrentUser.InstantiateSelectedBike();
        bikeThief.SetBike(bike);
        User.CurrentUser.DressUp(heroDresser);
    }

    /// <summary>
    /// Connects HUD gestures and buttons to this mode; the move, get-hit and brake handlers do
    /// nothing here.
    /// </summary>
    public override void HUDLoaded()
    {
        base.HUDLoaded();
        GameplayUI.Instance.hud.OnGesture += hud_OnGesture;
        GameplayUI.Instance.hud.OnFastButtonAction += OnWheelieButtonAction;
        GameplayUI.Instance.hud.OnBrakeButtonAction += OnBrakeButtonAction;
        GameplayUI.Instance.hud.OnCrashButtonAction += OnCrashButtonClicked;
        GameplayUI.Instance.hud.OnGetHitButtonAction += hud_OnGetHitButtonAction;
        GameplayUI.Instance.hud.OnMoveButtonAction += OnMoveButtonAction;
        GameplayUI.Instance.hud.OnHornButtonClick += hud_OnHornButtonClick;

        Debug.Log("events filled");
    }

    private void hud_OnHornButtonClick()
    {
        heroController.Horn();
    }

    private void OnMoveButtonAction(ButtonActionState state, int moveNumber)
    {
    }

    private void hud_OnGetHitButtonAction(ButtonActionState state)
    {
    }


    private void OnBrakeButtonAction(ButtonActionState state)
    {
    }

    private void OnCrashButtonClicked(ButtonActionState state)
    {
        heroController.Crash(null);
    }

    /// <summary>
    /// Holding the button speeds the hero up; any other button state slows it down.
    /// </summary>
    private void OnWheelieButtonAction(ButtonActionState state)
    {
        if (state == ButtonActionState.Pressed)
        {
            heroController.GoFast();
        }
        else
        {
            heroController.GoSlow();
        }
    }
    

    /// <summary>
    /// The hero is enabled only now that the lanes exist, and hero and thief start in the
    /// environment's default lane.
    /// </summary>
    public override void EnvironmentLoaded(Environment environment)
    {
        base.EnvironmentLoaded(environment);
        heroController.enabled = true;
        heroController.IsCounting = true;
        heroController.SetDefaultLane(environment.DefaultLane);
        bikeThief.SetDefaultLane(environment.DefaultLane);
        Invoke("TestActivateDonkey", 1f);
    }

    void TestActivateDonkey()
    {
        // Places the donkey at x 30 and the thief 6 units ahead of the hero, both in lane 1.
        donkey.Activate(30, 1);
        bikeThief.Activate(heroController.myTransform.position.x + 6, 1);
    }

    void _ConversationDone()
    {
        Debug.Log("Game Over Menu");
        Environment.Instance.cameraManager.SetBlurEffect(false);
        GameplayUI.Instance.ShowGameOverMenu();
    }

    private void hud_OnGesture(Directions4 direction)
    {
        // Up lowers the lane index and Down raises it; other directions are ignored.
        switch (direction)
        {
            case Directions4.Up:
                heroController.Lane--;
                break;
            case Directions4.Down:
                heroController.Lane++;
                break;
        }
    }

    public override void GameOver()
    {
        // A pending crash-wait story trigger hands over to its actions instead of the normal end.
        if (GameController.Instance.currentStory.CurrentTrigger != null && GameController.Instance.currentStory.CurrentTrigger.type == StoryTriggerType.WaitUntilCrash)
        {
            DoTheActions();
            return;
        }
        else
        {
            GameController.Instance.currentStory.GameDone(GameController.Instance.gameSession);
            GameplayUI.Instance.ShowGameOverMenu();
        }
    }


    public override void StopTheHero()
    {
    }

    void _HeroStopped()
    {
    }



    public override void StopTheCameraAndLetHeroExit()
    {
    }

    void _HeroIsOut()
    {
    }

    /// <summary>
    /// Starts a conversation for each phone or person action; both end in _ConversationDone, which
    /// turns off the blur and shows the menu. If there is no such action, the menu shows at once.
    /// </summary>
    void DoTheActions()
    {
        Debug.Log("Do the actions");
        bool anyActionDone = false;
        foreach (StoryTriggerAction action in GameController.Instance.currentStory.CurrentTrigger.actions)
        {
            switch(action.type)
            {
                case StoryTriggerActionType.ConversationPhone:
                    GameController.Instance.LoadConversation(action.conversationPrefab, _ConversationDone);
                    anyActionDone = true;
                    break;
                case StoryTriggerActionType.ConversationSomeOne:
                    Environment.Instance.ShowStoryHitchhiker(action.prefab, action.conversationPrefab, _ConversationDone);
                    anyActionDone = true;
                    break;
            }
        }
        if(!anyActionDone)
        {
            GameplayUI.Instance.ShowGameOverMenu();
        }
    }

    /// <summary>
    /// Plays a near-miss effect if the pool has an idle one, then shows 10 coins starting 1 unit to
    /// the right and 0.2 up.
    /// </summary>
    public void ShowNearMissEffect(Vector3 position)
    {
        NearMissEffect effect = nearMissPool.GetFreeItem();
        if (effect != null)
        {
            if (!effect.IsActive)
            {
                effect.Activate(position);
            }
        }
        ShowCoinsInEnvironment(10, position + new Vector3(1, 0.2f), 0.75f);
    }

    public void ShowCoinsInEnvironment(int coins, Vector3 position, float distanceX = 0.75f)
    {
        StartCoroutine(_ShowCoins(coins, position, distanceX));
    }

    /// <summary>
    /// Splits the amount into coins worth 5, 2 and 1, e.g. 13 gives two 5s, one 2 and one 1. Each
    /// kind comes from the pool at the same index, placed left to right 0.1 s apart. A pool with no
    /// free coin skips that coin without leaving a gap.
    /// </summary>
    IEnumerator _ShowCoins(int coins, Vector3 position, float distanceX)
    {
        int[] differentCoins = new int[3];
        differentCoins[0] = coins / 5;
        coins %= 5;
        differentCoins[1] = coins / 2;
        coins %= 2;
        differentCoins[2] = coins;

        int coinIndex = 0;
        for (int i = 0; i < showingCoinsPool.Length; i++)
        {
            for (int j = 0; j < differentCoins[i]; j++)
            {
                ShowingCoin coin = showingCoinsPool[i].GetFreeItem();
                if (coin != null)
                {
                    coin.Activate(position + new Vector3(coinIndex * distanceX, 0));
                    coinIndex++;
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
    }

    public Donkey GetDonkeyInTheWay(int Lane, float StartX, float EndX)
    {
        // Returns the donkey only when it is active and overlaps the given lane span; otherwise
        // null.
        if(donkey.IsActive && donkey.IsInContactArea(Lane, StartX, EndX))
        { 
            return donkey;
        }
        return null;
    }

    public BikeThief GetThiefInTheWay(int Lane, float StartX, float EndX)
    {
        // A crashed thief is ignored even while it is still active.
        if (bikeThief.IsActive && bikeThief.IsAlive && bikeThief.IsInContactArea(Lane, StartX, EndX))
        {
            return bikeThief;
        }
        return null;
    }
}
