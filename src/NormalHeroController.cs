/*
 * Moves the bike hero in the normal mode. Each frame, Update pushes the transform along x by a
 * base speed plus growing bonus speeds, shrinks that step while braking or recovering from a
 * brake, and reports the distance. It then checks the hero's span in the current lane for coins,
 * obstacles, NPCs and move places, and checks the span between lanes during a lane change.
 * LaneChangedTo hands the change to the lane manager, scares NPCs and may start a near-miss
 * coroutine. Wheelie, brake, move and crash calls are passed in turn to the bike, the rider and
 * any companion. SetBike and Prepare fill the bike and renderer references that the rest reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NormalHeroController : HeroController {

    #region Delegates
    public delegate void playerMoveDelegate(Vector3 moveAmount);
    /// <summary>
    /// Raised at the end of Update with that frame's displacement, which is zero once the hero is
    /// dead. It is not raised on a frame that ends in a crash, because Update returns early.
    /// </summary>
    public event playerMoveDelegate OnMove;

    /// <summary>
    /// Raised last in Crash, after the game controller, the lane manager and any companion have
    /// been told.
    /// </summary>
    public event GameController.generalDelegate OnDie;

    /// <summary>
    /// Raised with a move place's number while the hero overlaps one and is not in a move.
    /// Listeners decide whether to call DoMove.
    /// </summary>
    public event GameController.intDelegate OnMoveRequest;

    /// <summary>
    /// Raised by EndMove, which also runs when a lane change or a crash cuts a move short.
    /// </summary>
    public event GameController.generalDelegate OnMoveEnded;

    #endregion

    #region Public variables

    /// <summary>
    /// Base forward speed per second. wheelieSpeed replaces it only while a wheelie is on and the
    /// bike is airborne, and Rush overwrites rushSpeed.
    /// </summary>
    public float normalSpeed;
    public float wheelieSpeed;
    public float rushSpeed;

    public HeroLaneManager laneManager;
    public Bike bike;
    public BikeRider bikeRider;
    public HeroDresser heroDresser;
    #endregion


    #region Inspector

    /// <summary>
    /// Extra x distance past the front wheel that is searched in the lane being left, so an
    /// obstacle just ahead still counts as a near miss.
    /// </summary>
    public float nearMissArea;

    public GameObject rushGameObject;

    public AudioSource hornSound, crashSound;

    public AudioClip[] apologyClips;

    public AudioClip[] apaologyToAnimalsClip;

    /// <summary>
    /// An entry is picked with Random.Range(0, Length) and no length check, so this array must not
    /// be empty. The same holds for apologyClips, apaologyToAnimalsClip, nearMissClips and
    /// startClips.
    /// </summary>
    public AudioClip[] crashClips;

    public AudioClip[] moveClips;

    public AudioClip[] nearMissClips;

    public AudioClip[] startClips;

    public AudioClip[] dropOffCompanionClips;

    public AudioClip[] minibusClips;

    public AudioClip[] nissanClips;

    public AudioClip[] peykanClips;

    public AudioClip[] vanneteClips;

    public AudioClip[] othersClips;

    #endregion

    #region Like inspector

    /// <summary>
    /// Per-second growth of additionalSpeed in Update. Growth stops once it reaches
    /// maxAdditionalSpeed, but the check comes before the add, so it can pass the cap by one
    /// frame's step.
    /// </summary>
    public float addingSpeed;
    public float maxAdditionalSpeed;
    /// <summary>
    /// wheelieAdditionalSpeed grows by this per second and jumps by wheelieSwitchLaneAddingSpeed on
    /// each lane change. Both paths clamp it to maxWheelieAdditionalSpeed.
    /// </summary>
    public float wheelieAddingSpeed;
    public float wheelieSwitchLaneAddingSpeed;
    public float maxWheelieAdditionalSpeed;

    #endregion

    #region Protecteds

    /// <summary>
    /// Apart from AbsolutelyStop, nothing here resets it, so the bonus carries across wheelies,
    /// brakes and moves.
    /// </summary>
    protected float additionalSpeed;
    /// <summary>
    /// Reset to 0 when each wheelie starts. AdditionalSpeed counts it only while a wheelie is on.
    /// </summary>
    protected float wheelieAdditionalSpeed;

    #endregion

    #region Privates

    private Companion currentCompanion;

    /// <summary>
    /// brakeAmount is the fraction of speed taken away, from 0 to 1. While braking, brakeTime
    /// counts up and amount = brakeTime / brakeDuration; after release it counts down and amount =
    /// brakeTime / brakeRecoverDuration.
    /// </summary>
    private float brakeTime;
    private float brakeAmount;
    private float brakeDuration = 1f;
    private float brakeRecoverDuration = 1.5f;

    /// <summary>
    /// -1 means no move is running. IsDoingMove tests exactly this value.
    /// </summary>
    private int moveNumber = -1;

    /// <summary>
    /// -1 means no rush. A value of 0 or more blocks lane changes, and a positive value ends the
    /// rush once the distance since startDistanceCovered reaches it.
    /// </summary>
    private int rushTillMeters = -1;

    /// <summary>
    /// HUD distance read 0.1 s after Start. Until then it stays 0, so the rush end check measures
    /// from 0.
    /// </summary>
    private float startDistanceCovered;

    /// <summary>
    /// Set only by SetBike, and only when the selected store bike has a siren.
    /// </summary>
    private SirenAlarmBike sirenBike;
    #endregion

    #region Getters & Setters

    public SirenAlarmBike SirenBike {
        get { return sirenBike; }
    }

    /// <summary>
    /// Refuses every target lane while a rush is active, because rushTillMeters is 0 or more.
    /// </summary>
    protected override bool CanChangeLaneTo(int value) {

        return rushTillMeters < 0;
    }

    public bool IsInvincible{
        get { return isInvincible || isInvincibleCheat; }
    }

    public bool HasSiren {
        get { return hasSiren; }
    }

    public override Transform HeadTransform {
        get { return bikeRider.headTransform; }
    }

    public override Vector3 CameraFollowPosition {
        get { return bikeRider.myTransform.position; }
    }   

    public float BrakeDuration{
        get { return brakeDuration; }
    }

    public bool IsDoingWheelie {
        get { return isDoingWheelie; }
    }

    /// <summary>
    /// A companion can board only when the bike is grounded and the hero is in no move, no wheelie
    /// and has no companion.
    /// </summary>
    public bool IsReadyForTakingCompanion {
        get { return !HasCompanion && !IsDoingMove && !IsDoingWheelie && bike.IsGrounded; }
    }

    public bool IsDoingMove {
        get { return moveNumber != -1; }
    }

    public bool IsBraking {
        get { return isBraking; }
    }

    public int MoveNumber {
        get { return moveNumber; }
    }

    public int RushTillMeters {
        get { return rushTillMeters; }
    }

    /// <summary>
    /// Speed is set so the distance takes the given time: 100 meters in 4 seconds gives rushSpeed
    /// 25. Invincibility stays on until Update ends the rush and Blink finishes.
    /// </summary>
    public void Rush(int meters, float time) {

        isInvincible = true;
        rushTillMeters = meters;
        rushSpeed = meters / time;

        if (rushGameObject != null) {
            rushGameObject.SetActive(true); 
        }
    }

    public float CurrentSpeed {
        // Compares the raw HUD distance with rushTillMeters, while Update's end check uses the
        // distance since start. When rushTillMeters is -1, a non-negative distance never passes
        // the test.
        get {

            if (GameplayUI.Instance != null && GameplayUI.Instance.hud.DistanceCovered < rushTillMeters) {
                return rushSpeed;
            }

            return isDoingWheelie && bike.IsOnTheAir ? wheelieSpeed : normalSpeed; 
        }
    }

    /// <summary>
    /// Total bonus added to CurrentSpeed in Update. The wheelie part counts only during a wheelie.
    /// </summary>
    public float AdditionalSpeed{
        get { return this.additionalSpeed + (this.IsDoingWheelie ? this.wheelieAdditionalSpeed : 0); }
    }

    /// <summary>
    /// Rear wheel x. Together with EndX (front wheel x) it forms the span passed to every
    /// Environment overlap query.
    /// </summary>
    public override float StartX{
        get { return bike.rearWheelTransform.position.x; }
    }

    public override float EndX{
        get { return bike.frontWheelTransform.position.x; }
    }

    public bool HasCompanion{
        get { return currentCompanion != null; }
    }
    #endregion

    private bool isInvincible;
    private bool isInvincibleCheat;
    private bool hasSiren;
    #region MonoBehavior

    private bool isDoingWheelie;

    private bool isBraking;

    private Transform[] wheelTrancks;

    /// <summary>
    /// Filled by Prepare. Blink, _Hide and _Show read it, so Prepare must run first.
    /// </summary>
    private Renderer[] allRenderers;

    /// <summary>
    /// Time spent in the current move. Each full second pays out coins, and the remainder is
    /// dropped when it resets to 0.
    /// </summary>
    private float moveCoinTime;
    public AudioSource brakeSound;

    /// <summary>
    /// Runs as a coroutine. It sets the user's horn clip and hides the rush effect unless a rush
    /// was already started, then waits 0.1 s before sampling the HUD distance.
    /// </summary>
    IEnumerator Start() {

        if (hornSound != null) {
            hornSound.clip = User.CurrentUser.GetSelectedHornClip();
        }

        if(rushTillMeters < 0 && rushGameObject != null)
            rushGameObject.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        if (GameplayUI.Instance != null) {
            startDistanceCovered = GameplayUI.Instance.hud.DistanceCovered;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// The order matters: a running move is cancelled first, then the lane manager animates the
    /// switch. After that, the wheelie bonus gets a one-off boost and obstacles are tested for a
    /// near miss.
    /// </summary>
    public override void LaneChangedTo(int newLane, int prevLane) {

        base.LaneChangedTo(newLane, prevLane);

        if (IsDoingMove)
            EndMove();

        laneManager.ChangeLane(prevLane, newLane);

        if(isDoingWheelie){
            wheelieAdditionalSpeed += wheelieSwitchLaneAddingSpeed;
            wheelieAdditionalSpeed = Mathf.Min(wheelieAdditionalSpeed, maxWheelieAdditionalSpeed);
        }

        // NPCs overlapping the hero's span in the new lane are scared at once.
        NPC[] npcsInTheWay = Environment.Instance.GetNPCsInTheWay(newLane, this.StartX, this.EndX);

        foreach (NPC npc in npcsInTheWay){
            npc.Scare();
        }

        // The old lane is searched over the span stretched forward by nearMissArea, and the new
        // lane over the plain span. A near miss counts only when the old lane had an obstacle and
        // the new one is clear, and it goes to the first obstacle found with no delay.
        Obstacle[] prevObstaclesInTheWay = Environment.Instance.GetObstaclesInTheWay(prevLane, this.StartX, this.EndX + this.nearMissArea);
        bool hasObstacleInPrevLane = (prevObstaclesInTheWay == null ? 0 : prevObstaclesInTheWay.Length) > 0;

        Obstacle[] nextObstaclesInTheWay = Environment.Instance.GetObstaclesInTheWay(newLane, this.StartX, this.EndX);
        bool hasObstacleInNextLane = nextObstaclesInTheWay.Length > 0;

        if (hasObstacleInPrevLane && !hasObstacleInNextLane)
            this.StartCoroutine(this.CountNearMiss(prevObstaclesInTheWay[0], 0, prevLane, newLane));
    }

    /// <summary>
    /// After the wait, it does nothing if the hero has died. Otherwise it reports the near miss to
    /// the game controller, plays a dialogue clip with a 25% chance, tells the quest manager, shows
    /// the effect and notifies the companion.
    /// </summary>
    private IEnumerator CountNearMiss(Obstacle o, float wait, int prevLane, int nextLane){

        yield return new WaitForSeconds(wait);

        if (isAlive) {
            
            GameController.Instance.NearMiss(o);

            if (UnityEngine.Random.value < 0.25f)
            {
                DialogueEngine.AddClip(nearMissClips[UnityEngine.Random.Range(0, nearMissClips.Length)], false, 2.5f);
            }

            #region QuestUpdate

            List<int> _indexes = new List<int>();

            var _text = o.Text;
            string _IDS = string.Empty;

            // Quests match obstacles by Text, so every environment obstacle entry with the same
            // text as the passed obstacle has its index sent.
            for (int i = 0; i < NormalGameplayEnvironment.Instance.obstacles.Length; i++)
            {
                if (NormalGameplayEnvironment.Instance.obstacles[i].Text.Equals(_text))
                {
                    _IDS += NormalGameplayEnvironment.Instance.obstacles[i].Text + "[id:" + i + "],";
                    _indexes.Add(i);
                }

            }
            QuestManager.Instance.NearMiss(_indexes.ToArray());

            #endregion

            Vector3 effectPos;

            effectPos = new Vector3();
            // The effect sits two LeftX widths from the obstacle's x, at its lane's height. It is
            // raised by 1 when the obstacle's lane index is above the new lane, and z is one less
            // than the lane's z.
            effectPos.x = o.myTransform.position.x + o.LeftX * 2;
            effectPos.y = Environment.Instance.lanes[o.Lane].y + (o.Lane > nextLane ? 1 : 0);
            effectPos.z = Environment.Instance.lanes[o.Lane].z - 1;

            NormalGamePlay.Instance.ShowNearMissEffect(effectPos);

            if (currentCompanion != null)
                currentCompanion.NearMiss();
        }
    }

    /// <summary>
    /// Destroys the current bike object, parents the new one at the lane manager's origin with unit
    /// scale, and reads brake timings and the siren flag from the store entry of the user's
    /// selected bike. When that entry has a siren, the passed bike must be a SirenAlarmBike or the
    /// cast throws.
    /// </summary>
    public void SetBike(Bike _bike) {
        if (bike != null)
            GameObject.Destroy(bike.gameObject);

        bike = _bike;
       
        _bike.myTransform.SetParent(laneManager.myTransform);
        _bike.myTransform.localPosition = Vector3.zero;
        _bike.myTransform.localScale = Vector3.one;
        
        brakeDuration = StoreDB.Instance.bikes[User.CurrentUser.GetSelectedItem(StoreCategories.Bikes)].bikeInfo.GetBrakeDuration();
      
        brakeRecoverDuration = StoreDB.Instance.bikes[User.CurrentUser.GetSelectedItem(StoreCategories.Bikes)].bikeInfo.GetBrakeRecoveryDuration();

        hasSiren = StoreDB.Instance.bikes[User.CurrentUser.GetSelectedItem(StoreCategories.Bikes)].hasSirenAlarm;

        if(hasSiren){
            sirenBike = (SirenAlarmBike)bike;
        } 
    }

    /// <summary>
    /// Returns false and changes nothing if a companion is already aboard. Otherwise the companion
    /// boards and the HUD distance indicator tracks it.
    /// </summary>
    public bool SetCompanion(Companion companion) {

        if (currentCompanion != null)
            return false;

        currentCompanion = companion;
        companion.HopOn(this);

        if (GameplayUI.Instance != null) {
            GameplayUI.Instance.hud.distanceIndicator.Activate(companion);
        }

        return true;
    }

    /// <summary>
    /// Does nothing when no companion is aboard.
    /// </summary>
    public void DropOffCompanion() {
        if (currentCompanion != null) {
            if (GameplayUI.Instance != null) {
                GameplayUI.Instance.hud.distanceIndicator.Deactivate();
            }

            currentCompanion.TakeOff();
            currentCompanion = null;

            if (dropOffCompanionClips.Length > 0)
                DialogueEngine.AddClip(dropOffCompanionClips[UnityEngine.Random.Range(0, dropOffCompanionClips.Length)], false, 2.5f);

        }
    }

    /// <summary>
    /// Writes the lane and snaps the lane manager directly. This skips LaneChangedTo, so no move
    /// cancel, NPC scare or near-miss check happens.
    /// </summary>
    public void SetDefaultLane(int defaultLane) {
        lane = defaultLane;
        this.laneManager.ChangeLaneImmediately(lane);
    }

    void _Hide() {
        for (int i = 0; i < this.allRenderers.Length; i++) {

            if (this.allRenderers[i] != null)
                this.allRenderers[i].enabled = false;
        }
    }

    void _Show() {
        for (int i = 0; i < this.allRenderers.Length; i++) {
            
            if (this.allRenderers[i] != null)
                this.allRenderers[i].enabled = true;
        }
    }


    /// <summary>
    /// Keeps the hero invincible throughout. There are six 0.2 s hides, with gaps between them that
    /// start at 0.5 s and halve each time: 0.5, 0.25, 0.125, 0.0625, 0.03125. That makes about 2.17
    /// s before invincibility clears.
    /// </summary>
    IEnumerator Blink()
    {

        this.isInvincible = true;

        float time = 1;

        for (int i = 0; i <= 5; i++){
            if (i > 0)
                yield return new WaitForSeconds(time);
            
            this._Hide();
            yield return new WaitForSeconds(0.2f);
            this._Show();

            time /= 2;
        }

        this.isInvincible = false;
    }
    #endregion

    #region UpdateMethods

    protected override void Update() {
        base.Update();

        Vector3 deltaMove = new Vector3();
        if (isAlive) {

            // A rush ends here: the wheelie stops, the rush effect hides and Blink gives a short
            // invincible flash before isInvincible is cleared. GameplayUI.Instance is read without
            // a null test in this branch.
            if (rushTillMeters > 0 && GameplayUI.Instance.hud.DistanceCovered - startDistanceCovered >= rushTillMeters) {
                rushTillMeters = -1;
                this.EndWheelie();
                this.StartCoroutine(this.Blink());

                if (rushGameObject != null)
                    rushGameObject.SetActive(false);
            }

            if (this.additionalSpeed < this.maxAdditionalSpeed){
                this.additionalSpeed += Time.deltaTime * this.addingSpeed;
            }


            if (this.IsDoingWheelie){
                this.wheelieAdditionalSpeed += Time.deltaTime * this.wheelieAddingSpeed;
                this.wheelieAdditionalSpeed = Mathf.Min(this.wheelieAdditionalSpeed, this.maxWheelieAdditionalSpeed);
            }

            // Step size is time × (current speed + bonuses), rounded by
            // MathHelper.RoundToNearestPixel before any brake scaling.
            deltaMove = Vector3.right * Time.deltaTime * (this.CurrentSpeed + AdditionalSpeed);
            deltaMove.x = MathHelper.RoundToNearestPixel(deltaMove.x);

            // Lays wheel tracks at the rear wheel and ramps the cut to 100% over brakeDuration.
            // With brakeDuration 1, 0.25 s into the brake the step is cut by 25%, and after 1 s
            // the bike stands still.
            if (this.isBraking) {

                Environment.Instance.wheelTracks.SetUp(this.bike.rearWheelTransform.position, Environment.Instance.lanes[this.Lane].z+4.75f);

                this.brakeTime += Time.deltaTime;

                this.brakeAmount = Mathf.Min(this.brakeTime / this.brakeDuration, 1);

                deltaMove.x *= (1 - this.brakeAmount);
                
            }
            else if (this.brakeAmount > 0) {
                
                this.brakeTime -= Time.deltaTime;

                this.brakeAmount = Mathf.Max(this.brakeTime / this.brakeRecoverDuration, 0);

                deltaMove.x *= (1 - this.brakeAmount);
            }

            myTransform.position += deltaMove;

            // Wheels turn by the scaled step, so they stop when braking stops the bike.
            bike.RotateWheels(deltaMove.x);

            // While IsActing, no distance, coin, collision or move-place handling happens. Only
            // the transform moves.
            if (!IsActing) {
                if (IsCounting){
                    GameplayUI.Instance.hud.DistanceCovered += deltaMove.x;

                    GameController.Instance.CoveredDistance(deltaMove.x, this.isBraking, this.isDoingWheelie, Environment.Instance.IsInSideWalk(this.Lane), Environment.Instance.lanes[this.lane].isReverseLane, moveNumber); 

                    GameController.Instance.PlayedForTime(Time.deltaTime);
                }


                if (this.IsDoingMove) {
                    this.moveCoinTime += Time.deltaTime;

                    // Pays 3 coins for each full second spent in a move, both as an effect and to
                    // the user's balance.
                    if (this.moveCoinTime >= 1) {
                        int value = 3;

                        this.moveCoinTime = 0;

                        NormalGamePlay.Instance.ShowCoinsInEnvironment(value, this.bike.rearWheelTransform.position, 0.75f);

                        User.CurrentUser.Coins += value;
                    }
                }

                if (Environment.Instance != null){

                    Coin[] collectedCoins = Environment.Instance.GetCollectedCoins(this.Lane, this.StartX, this.EndX);

                    foreach (Coin coin in collectedCoins){

                        // The AlreadyTaken test stops a coin from being credited again on later
                        // frames while the hero still overlaps it.
                        if (!coin.AlreadyTaken){
                            coin.DoInteract();
                            GameController.Instance.EarnedMoney(coin.value, true);

                            User.CurrentUser.Coins += coin.value;
                        }
                    }

                    // Invincibility skips obstacle, NPC, move-place and between-lane checks, but
                    // coins are still collected above.
                    if (!IsInvincible){

                        Obstacle[] obstaclesInTheWay = Environment.Instance.GetObstaclesInTheWay(this.Lane, this.StartX, this.EndX);

                        // Only the first overlapping obstacle matters. The crash returns straight
                        // away, so OnMove is not raised on this frame.
                        foreach (Obstacle o in obstaclesInTheWay){
                            o.DoInteract();
                            Crash(o);
                            return;
                        }

                        NPC[] npcsInTheWay = Environment.Instance.GetNPCsInTheWay(this.Lane, this.StartX, this.EndX);

                        foreach (NPC npc in npcsInTheWay){
                            // Doing a wheelie scares any NPC that is not already scared. Every
                            // overlapping NPC then gets DoInteract.
                            if (!npc.IsScared && this.IsDoingWheelie)
                                npc.Scare();

                            npc.DoInteract();
                        }

                        // While no move is running, the request is raised on every frame the hero
                        // overlaps a move place, until a listener starts a move.
                        if (!IsDoingMove){
                            MovePlace mp = NormalGameplayEnvironment.Instance.GetMovePlaceInTheWay(this.Lane, this.StartX, this.EndX);

                            if (mp != null)
                                this.MoveRequest(mp.MoveNumber);

                        }

                        // During a lane switch, obstacles between the two lanes also crash the
                        // hero, and the lane manager is stopped part way at .35.
                        if (laneManager.IsChangingLane){

                            Obstacle[] obstaclesInMVway = Environment.Instance.GetObstaclesBetweenLanes(laneManager.PrevLane, laneManager.NextLane, this.StartX, this.EndX);

                            foreach (Obstacle o in obstaclesInMVway){
                                o.DoInteract();
                                Crash(o);
                                laneManager.StopAt(.35f);
                                return;
                            }
                        }

                    }

                }

            }

        }

        if (this.OnMove != null)
            this.OnMove(deltaMove);
    }

    /// <summary>
    /// Clears both speed bonuses and disables the component, so Update stops running until it is
    /// enabled again.
    /// </summary>
    public void AbsolutelyStop() {
        this.additionalSpeed = this.wheelieAdditionalSpeed = 0;

        this.enabled = false;
    }

    /// <summary>
    /// Human NPC types get a clip from apologyClips and the three animal types one from
    /// apaologyToAnimalsClip. Any other type says nothing. The clip plays after wait seconds.
    /// </summary>
    public void Apology(NPCType type, float wait)
    {
        switch (type)
        {
            case NPCType.BacheDehati:
            case NPCType.BacheShomali:
            case NPCType.BacheTehrani:
            case NPCType.DokhtarTehrani:
            case NPCType.JahelTehrani:
            case NPCType.MardDehati:
            case NPCType.MardTehrani:
            case NPCType.MardShomali:
            case NPCType.PiremardShomali:
            case NPCType.PiremardTehrani:
            case NPCType.ZanDehati:
            case NPCType.ZanShomali:
            case NPCType.ZanTehrani:
            case NPCType.DokhtareJavoonJ:
            case NPCType.BacheJ:
            case NPCType.Mard1J:
            case NPCType.Mard2J:
            case NPCType.PesareJavanJ:
            case NPCType.ZanJ:
                this.StartCoroutine(SayApology(apologyClips[UnityEngine.Random.Range(0, apologyClips.Length)], wait));
                break;

            case NPCType.Khoroos:
            case NPCType.Morgh:
            case NPCType.Sag:
                this.StartCoroutine(SayApology(apaologyToAnimalsClip[UnityEngine.Random.Range(0, apaologyToAnimalsClip.Length)], wait));
                break;
        }
    }

    private IEnumerator SayApology(AudioClip clip, float wait)
    {

        yield return new WaitForSeconds(wait);

        DialogueEngine.AddClip(clip, false, 2.5f);
    }

    private void MoveRequest(int moveNumber){
        if (this.OnMoveRequest != null)
            this.OnMoveRequest(moveNumber);
    }

    /// <summary>
    /// Returns false with no change when the companion refuses this move. Otherwise it ends any
    /// wheelie and brake first, then starts the move on the bike, the rider and the companion.
    /// </summary>
    public bool DoMove(int moveNumber) {

        if (currentCompanion != null && !currentCompanion.IsMoveAllowed(moveNumber)) {
            Debug.Log("move number " + moveNumber + " is not allowed by companion " + currentCompanion.name);
            return false;
        }

        if (IsDoingWheelie)
            EndWheelie();

        if (IsBraking)
            EndBrake();

        this.moveNumber = moveNumber;

        bike.DoMove(moveNumber);
        bikeRider.DoMove(moveNumber);

        if (this.currentCompanion != null)
            currentCompanion.DoMove(moveNumber);

        if (this.moveClips.Length > 0)
        {
            DialogueEngine.AddClip(this.moveClips[UnityEngine.Random.Range(0, this.moveClips.Length)], false, 2.5f);
        }

        return true;
    }

    


    public void EndMove() {

        moveNumber = -1;

        bike.EndMove();
        bikeRider.EndMove();

        if (currentCompanion != null)
            currentCompanion.EndMove();

        if (this.OnMoveEnded != null)
            this.OnMoveEnded();
    }

    /// <summary>
    /// Ignored while braking, since brake and wheelie exclude each other. The wheelie bonus
    /// restarts from 0.
    /// </summary>
    public void Wheelie() {

        if (this.isBraking)
            return;

        this.wheelieAdditionalSpeed = 0;

        isDoingWheelie = true;
        bike.Wheelie();
        bikeRider.Wheelie();

        if (currentCompanion != null)
            currentCompanion.Wheelie();
    }

    public void EndWheelie() {
        isDoingWheelie = false;
        bike.EndWheelie();
        bikeRider.EndWheelie();

        if (currentCompanion != null)
            currentCompanion.EndWheelie();
    }

    /// <summary>
    /// Ignored during a wheelie. brakeTime is rebuilt from the current brakeAmount so a brake
    /// pressed mid-recovery picks up where the cut is. With amount 0.4 and brakeDuration 1,
    /// brakeTime becomes 0.4, and the brake sound starts at 40% of its clip.
    /// </summary>
    public void Brake() {
        if (this.isDoingWheelie)
            return;

        if (this.rushGameObject != null)
            this.rushGameObject.SetActive(false);

        isBraking = true;

        this.brakeTime = this.brakeAmount * this.brakeDuration;

        bike.Brake();
        bikeRider.Brake();

        this.brakeSound.time = this.brakeSound.clip.length * this.brakeAmount;

        this.brakeSound.Play();

        if (currentCompanion != null)
            currentCompanion.Brake();
    }

    public void EndBrake() {

        isBraking = false;

        // Rescales brakeTime so the amount stays continuous. With amount 0.5 and
        // brakeRecoverDuration 1.5, brakeTime becomes 0.75, and recovery then takes 0.75 s more.
        this.brakeTime = this.brakeAmount * this.brakeRecoverDuration;

        this.brakeSound.Stop();

        bike.EndBrake();
        bikeRider.EndBrake();

        if (currentCompanion != null)
            currentCompanion.EndBrake();
    }

    /// <summary>
    /// Returns at once while invincible. Otherwise it plays the crash sound, ends any move and
    /// marks the hero dead before the bike, rider, game controller, lane manager (stopped at .5),
    /// companion and OnDie are told.
    /// </summary>
    public void Crash(Obstacle obstacle = null) {

        if (this.IsInvincible)
            return;

        if (Debug.isDebugBuild) {
            if (obstacle == null)
                Debug.Log("crashed into null");
            else
                Debug.Log("crashed into " + obstacle.name + ", my lane=" + lane + ", obstacle lane=" + obstacle.Lane, obstacle);
        }

        this.crashSound.Play();

        if (IsDoingMove)
            EndMove();

        isAlive = false;


        bike.Crash();
        bikeRider.Crash();

        DialogueEngine.AddClip(crashClips[UnityEngine.Random.Range(0, crashClips.Length)], true, 2.5f);

        if(obstacle == null)
            GameController.Instance.Crash(null);
        else
            GameController.Instance.Crash(obstacle);
        
        laneManager.StopAt(.5f);

        if (this.currentCompanion != null)
            this.currentCompanion.Crash();

        if (this.OnDie != null)
            this.OnDie();
    }

    /// <summary>
    /// Passes the hit to the bike, rider and companion without changing isAlive or speed.
    /// </summary>
    public void GetHit(){
        bike.GetHit();
        bikeRider.GetHit();

        if (this.currentCompanion != null)
            this.currentCompanion.GetHit();
    }

    public void PickupPhone(){
        bikeRider.PickupPhone();
    }

    /// <summary>
    /// With a delay, Invoke calls _SayStartDialogue by its name string, so renaming that method
    /// silently stops the delayed dialogue.
    /// </summary>
    public void SayStartDialogue(float delay = 0) 
    {
        if (delay == 0) {
            _SayStartDialogue();
        }
        else {
            this.Invoke("_SayStartDialogue", delay);
        }
    }

    private void _SayStartDialogue() {

        DialogueEngine.AddClip(startClips[UnityEngine.Random.Range(0, startClips.Length)], false, 2.5f);
    }

    float lastHornDialogTime;
    /// <summary>
    /// The environment's Horn is called every time, but a car-type clip plays at most once per 5
    /// seconds. Car types with no case here give no clip.
    /// </summary>
    public void SayDialogueRegardingForwardCar() {

        CarType carType = NormalGameplayEnvironment.Instance.Horn(this.Lane, this.myTransform.position.x);

        if (Time.time - lastHornDialogTime > 5) {
            lastHornDialogTime = Time.time;

            AudioClip[] clips = null;

            switch (carType) {
                case CarType.Minibus:
                    clips = this.minibusClips;
                    break;
                case CarType.Nissan:
                    clips = this.nissanClips;
                    break;
                case CarType.Peykan:
                    clips = this.peykanClips;
                    break;
                case CarType.Megan:
                case CarType.Peugeot206:
                case CarType.Peugeot405:
                case CarType.Pride:
                case CarType.Samand:
                case CarType.Toyota:
                    clips = this.othersClips;
                    break;
                case CarType.Van:
                    clips = this.vanneteClips;
                    break;
                
            }

            if(clips != null)
                DialogueEngine.AddClip(clips[UnityEngine.Random.Range(0, clips.Length)], false, 2.5f);
        }
    }

    /// <summary>
    /// Scares NPCs from the front wheel to 4 units ahead in the current lane. The horn clip plays
    /// only when the game's hero controller has no siren.
    /// </summary>
    public void Horn() {

        this.SayDialogueRegardingForwardCar();

        NPC[] npcsInTheWay = Environment.Instance.GetNPCsInTheWay(this.Lane, this.EndX, this.EndX + 4);
        
        foreach (NPC npc in npcsInTheWay)
            npc.Scare();

        bike.Horn();

        if (!NormalGamePlay.Instance.heroController.HasSiren)
        {
            hornSound.Play();
        }

        QuestManager.Instance.Horn();
    }

    /// <summary>
    /// Caches the renderers present under the hero at call time, so renderers added later (for
    /// example by SetBike) are not hidden or shown.
    /// </summary>
    public void Prepare(){
        this.allRenderers = this.GetComponentsInChildren<Renderer>();
    }
    #endregion
}
