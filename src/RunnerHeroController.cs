/*
 * Moves the on-foot hero in the chase mode. Update advances it along x at a normal or fast speed,
 * or at the speed of the donkey it has reached, and reports the distance while counting. It also
 * checks the current lane for coins, obstacles, NPCs, donkeys and thieves. Reaching a new donkey
 * starts a timed jump that interpolates onto the donkey's back and holds forward motion for the
 * early part of the jump. Crash marks the hero dead, reports to the game controller unless acting,
 * stops the lane manager and passes the crash to the donkey.
 */
using System;
using UnityEngine;

public class RunnerHeroController : HeroController {

    public delegate void playerMoveDelegate(Vector3 moveAmount);

    /// <summary>
    /// Raised inside the alive branch of Update only, with a zero displacement on frames where a
    /// jump holds forward motion.
    /// </summary>
    public event playerMoveDelegate OnMove;


    public delegate void playerDiedDelegate();
    public event playerDiedDelegate OnDie;

    #region public

    public HeroLaneManager laneManager;

    public Transform headTransform;


    public Animator myAnimator;

    public HeroDresser heroDresser;

    public float normalSpeed;

    public float fastSpeed;

    /// <summary>
    /// Seconds from jump start until the hero is snapped onto the donkey's back.
    /// </summary>
    public float JumpDuration;

    #endregion 

    #region Private

    private bool isGoingFast;

    private bool isJumping;

    /// <summary>
    /// Set as soon as a donkey is touched, before the jump lands, so CurrentSpeed switches to the
    /// donkey's speed at once.
    /// </summary>
    private Donkey currentDonkey;

    #endregion

    #region MonoBehavior

    /// <summary>
    /// Fraction of the jump during which x does not advance. With 0.5 and JumpDuration 0.4, forward
    /// motion waits 0.2 s.
    /// </summary>
    public float jumpBreakPercent;

    private float jumpTime;

    private float stopTime;

    private float stopDuration;

    private bool isStopping;

    #endregion    

    #region Getters & Setters

    public override Transform HeadTransform {
        get { return headTransform; }
    }

    /// <summary>
    /// Lane changes are never refused in this mode.
    /// </summary>
    protected override bool CanChangeLaneTo(int value) {

        return true;
    }

    public override Vector3 CameraFollowPosition {
        get { return myTransform.position; }
    }

    /// <summary>
    /// Fixed collision span from 0.4 behind to 0.3 ahead of the hero's x, used in every lane
    /// overlap query.
    /// </summary>
    public override float StartX {
        get { return myTransform.position.x - .4f; }
    }

    public override float EndX {
        get { return myTransform.position.x + .3f; }
    }

    /// <summary>
    /// Once a donkey is set, its speed replaces both normalSpeed and fastSpeed.
    /// </summary>
    public float CurrentSpeed{
        get{
            if (currentDonkey != null)
                return currentDonkey.CurrentSpeed;

            return isGoingFast ? fastSpeed : normalSpeed; 
        }
    }

    public bool IsGoingFast {
        get { return isGoingFast; }
    }

    public bool IsJumping {
        get { return isJumping; }
    }
    #endregion

    #region Public methods

    public override void LaneChangedTo(int newLane, int prevLane) {

        base.LaneChangedTo(newLane, prevLane);
        laneManager.ChangeLane(prevLane, newLane);
    }

    public void SetDefaultLane(int defaultLane) {
        lane = defaultLane;

        laneManager.ChangeLaneImmediately(lane);
    }

    protected override void Update() {
        base.Update();

        Vector3 deltaMove = new Vector3();
        if (isAlive) {

            bool canMove = true;
            if (isJumping) {
                jumpTime += Time.deltaTime;

                float percent = jumpTime / JumpDuration;

                // The jump finishes by snapping to the destination, starting the donkey and
                // parenting it under the lane manager so it follows later lane switches.
                if (percent >= 1) {
                    myTransform.position = jumpDestination;
                    isJumping = false;
                    currentDonkey.StartMoving();

                    currentDonkey.myTransform.SetParent(laneManager.myTransform);
                }
                else {
                    // z stays fixed during the jump because Jump copied the start z into the
                    // destination.
                    myTransform.position = Vector3.Lerp(jumpStart, jumpDestination, percent);
                }

                if (percent < jumpBreakPercent)
                    canMove = false;
            }

            if (canMove) {
                deltaMove = Vector3.right * Time.deltaTime * CurrentSpeed;
                deltaMove.x = MathHelper.RoundToNearestPixel(deltaMove.x);

                if (isStopping) {
                    stopTime += Time.deltaTime;

                    float percent = stopTime / stopDuration;

                    if (percent >= 1) {
                        if (currentDonkey != null)
                            currentDonkey.myAnimator.enabled = false;

                        myAnimator.enabled = false;
                        deltaMove.x = 0;
                    }
                    else {
                        if (currentDonkey != null)
                            currentDonkey.myAnimator.speed = 1 - percent;

                        myAnimator.speed = 1 - percent;

                        deltaMove.x *= (1 - percent);
                    }
                }

                myTransform.position += deltaMove;

                if (IsCounting) {
                    GameplayUI.Instance.hud.DistanceCovered += deltaMove.x;

                    // Reports no braking and move number -1, since this hero has neither.
                    GameController.Instance.CoveredDistance(deltaMove.x, false, IsGoingFast, Environment.Instance.IsInSideWalk(Lane), Environment.Instance.lanes[Lane].isReverseLane, -1);

                    GameController.Instance.PlayedForTime(Time.deltaTime);
                }

                if (Environment.Instance != null) {

                    Coin[] collectedCoins = Environment.Instance.GetCollectedCoins(Lane, StartX, EndX);

                    foreach (Coin coin in collectedCoins) {

                        if (!coin.AlreadyTaken) {
                            coin.DoInteract();
                            GameController.Instance.EarnedMoney(coin.value, true);
                            Debug.Log(coin.value + " coin collected");
                        }
                    }


                    // There is no invincibility check here: the first overlapping obstacle always
                    // crashes the hero and ends the frame before OnMove.
                    Obstacle[] obstaclesInTheWay = Environment.Instance.GetObstaclesInTheWay(Lane, StartX, EndX);

                    foreach (Obstacle o in obstaclesInTheWay) {
                        o.DoInteract();
                        Crash(o);
                        return;
                    }

                    NPC[] npcsInTheWay = Environment.Instance.GetNPCsInTheWay(Lane, StartX, EndX);

                    foreach (NPC npc in npcsInTheWay) {
                        npc.DoInteract();
                    }

                    Donkey d = ChasingGamePlay.Instance.GetDonkeyInTheWay(Lane, StartX, EndX);

                    // Only a donkey other than the current one starts a jump, so standing on the
                    // current donkey does not jump again.
                    if (d != null && d != currentDonkey) {
                        currentDonkey = d;
                        Jump(d.donkeyBack.position);
                    }


                    BikeThief thief = ChasingGamePlay.Instance.GetThiefInTheWay(Lane, StartX, EndX);

                    // An overlapping thief is made to crash and StopIn(1) is called.
                    if (thief != null) {
                        thief.Crash();
                        StopIn(1);
                    }


                    if (laneManager.IsChangingLane) {

                        // During a lane switch, obstacles between the lanes crash the hero and
                        // stop the lane manager part way at .35.
                        Obstacle[] obstaclesInMVway = Environment.Instance.GetObstaclesBetweenLanes(laneManager.PrevLane, laneManager.NextLane, StartX, EndX);

                        foreach (Obstacle o in obstaclesInMVway) {
                            o.DoInteract();
                            Crash(o);
                            laneManager.StopAt(.35f);
                            return;
                        }
                    }

                }

            }

            if (this.OnMove != null)
                this.OnMove(deltaMove);
        }

    }

    private void currentDonkey_OnMove(Vector3 moveAmount) {
        if (this.OnMove != null)
            this.OnMove(moveAmount);
    }

    /// <summary>
    /// Records the start, keeps the current z in the destination, restarts the jump clock and
    /// switches the animator to the on-donkey state.
    /// </summary>
    private void Jump(Vector3 destination){
        this.jumpStart = myTransform.position;
        this.jumpDestination = destination;
        this.jumpDestination.z = this.jumpStart.z;

        this.jumpTime = 0;

        this.isJumping = true;

        this.myAnimator.SetBool("OnDonkey", true);
    }

    public void StopIn(float duration){
    }

    Vector3 jumpStart, jumpDestination;

    public void Horn() {
        Debug.Log("Horn");
    }

    /// <summary>
    /// Sets the animator's Fast flag and passes the change to the ridden donkey. GoSlow reverses
    /// both.
    /// </summary>
    public void GoFast() {
        isGoingFast = true;

        myAnimator.SetBool("Fast", true);

        if (currentDonkey != null) {
            currentDonkey.GoFast();
        }
    }

    public void GoSlow() {
        isGoingFast = false;

        myAnimator.SetBool("Fast", false);

        if (currentDonkey != null) {
            currentDonkey.GoSlow();
        }
    }

    /// <summary>
    /// Marks the hero dead and triggers the crash animation. The game controller is told only when
    /// not acting, while the lane manager stop, the donkey crash and OnDie happen in either case.
    /// </summary>
    public void Crash(Obstacle obstacle = null) {

        isAlive = false;

        myAnimator.SetTrigger("Crash");

        if (!IsActing) {
            if (obstacle == null)
                GameController.Instance.Crash(null);
            else
                GameController.Instance.Crash(obstacle);
        }
        laneManager.StopAt(.5f);

        if (currentDonkey != null) {
            currentDonkey.Crash();
        }

        if (OnDie != null)
            OnDie();
    }
    #endregion
}
