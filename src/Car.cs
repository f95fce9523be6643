/*
 * Drives a traffic car along its lane, checking at short intervals what lies ahead and switching
 * between moving, braking to a stop and moving to a neighbouring lane. Each check measures the gap
 * to the nearest obstacle or hero, and the state machine acts on it. A brake value from 0 to 1
 * scales movement each frame and is eased over time by Brake. It is also handed to the lane
 * manager, so lane animations slow with the car. While rushing, the measured gap is forced to zero
 * so the car tries to leave its lane.
 */
using UnityEngine;

public class Car : Obstacle
{
    /// <summary>
    /// Degrees of tyre spin per unit travelled, e.g. 0.05 units gives -5 degrees.
    /// </summary>
    const float ROTATION_K = -100;
    float brakeDuration = 1f;

    /// <summary>
    /// Shared by all cars: each activation adds 0.5 and wraps to 0 past 2.5, so successive cars get
    /// z offsets 0.5, 1, 1.5, 2, 2.5, 0 and are staggered in depth.
    /// </summary>
    static float addingZ;

    public float speed;
    public float rushSpeed;
    public Transform[] tyreTransforms;
    public SpriteRenderer[] tyreSprites;
    public ObjectLaneManager laneManager;

    public CarType carType;

    float currentSpeed;

    public float CurrentSpeed
    {
        get
        {
            return currentSpeed;
        }
    }

    CarState state;

    Obstacle myObstacle;

    [ContextMenu("Set Z")]
    void setz()
    {
        for (int i = 0; i < tyreTransforms.Length; i++)
        {
            Vector3 localPosition = tyreTransforms[i].localPosition;
            localPosition.z = 0.1f;
            tyreTransforms[i].localPosition = localPosition;
        }
    }

    void Start()
    {
        // Passed to GetObstaclesInTheWay on every lane check.
        myObstacle = this;
    }

    float brakeAmount;
    bool isBraking;
    float brakeTime;
    float startBrakeAmount;
    float targetBrakeAmount;

    bool changedLaneSinceRush;

    public override void Activating()
    {
        // Any lane animation left over from an earlier use is halted before the reset.
        laneManager.Stop();
        base.Activating();
        changedLaneSinceRush = false;
        currentSpeed = speed;
        // The speed is randomised between 0.8 and 1.5 times the base, e.g. a base of 10 gives 8 to
        // 15.
        currentSpeed = UnityEngine.Random.Range(currentSpeed * 0.8f, currentSpeed * 1.5f);
        isRushing = false;
        brakeAmount = 0;
    }

    public override void Activated()
    {
        base.Activated();
        addingZ += 0.5f;
        if(addingZ > 2.5f)
        {
            addingZ = 0;
        }
        Vector3 pos = myTransform.position;
        pos.z += addingZ;
        myTransform.position = pos;
        state = CarState.Moving;
        // Traffic checks then run each time 0.05 s of frame time has built up.
        trafficChcekDuration = 0.05f;
    }

    public void SetSpeed(float speed)
    {
        currentSpeed = speed;
    }

    public bool IsGoingReverse
    {
        get
        {
            // A negative x scale marks a car flipped to drive left; movement and the scan window
            // use the same sign test.
            return myTransform.localScale.x < 0;
        }
    }

    float trafficChcekDuration;
    float trafficCheckTime;
    float startStopTime;
    private bool isRushing;

    float distance;
    float upDistance;
    float downDistance;

    protected override void Update()
    {
        base.Update();
        // Hands over this frame's brake, so lane-change progress slows by the same factor.
        laneManager.Brake = brakeAmount;
        trafficCheckTime += Time.deltaTime;
        // Traffic decisions run only once per interval; the movement further down runs every
        // frame.
        if(trafficCheckTime >= trafficChcekDuration)
        {
            trafficCheckTime = 0;
            distance = GetNearestObstacleDistanceInLane(Lane);
            if (MustRush())
            {
                // A zero gap makes a moving car leave its lane or stop, as if it were blocked.
                distance = 0;
            }
            switch (state)
            {
                case CarState.Moving:
                    // When something is within 3 units ahead, the lanes above and below are
                    // measured. Only street lanes with the same direction count; any other lane
                    // scores 0.
                    if (distance < 3)
                    {
                        if (Lane > 0 && Environment.Instance.lanes[Lane - 1].isStreetLane && IsGoingReverse == Environment.Instance.lanes[Lane - 1].isReverseLane)
                        {
                            upDistance = GetNearestObstacleDistanceInLane(Lane - 1);
                        }
                        else
                        {
                            upDistance = 0;
                        }
                        if (Lane < Environment.Instance.lanes.Length - 1 && Environment.Instance.lanes[Lane + 1].isStreetLane && IsGoingReverse == Environment.Instance.lanes[Lane + 1].isReverseLane)
                        {
                            downDistance = GetNearestObstacleDistanceInLane(Lane + 1);
                        }
                        else
                        {
                            downDistance = 0;
                        }

                        // If neither neighbour has more than 5 units free, the car brakes fully
                        // over the time it needs to cover the gap less 0.5, e.g. a gap of 2.5 at
                        // speed 4 gives 0.5 s. A gap under 0.5 gives a duration of zero or less,
                        // so the brake applies at once.
                        if (upDistance <= 5 && downDistance <= 5)
                        {
                            Brake(1, (distance - 0.5f) / currentSpeed);
                            state = CarState.Stopped;
                        }
                        else
                        {
                            state = CarState.ChangingLane;
                            // The lane with more room wins; on a tie the car moves up to Lane - 1.
                            // Either way, a rushing car records the change, which ends its rush in
                            // MustRush when no siren is sounding.
                            if(downDistance > upDistance)
                            {
                                if (isRushing)
                                {
                                    changedLaneSinceRush = true;
                                }
                                laneManager.ChangeLane(Lane, Lane + 1);
                            }
                            else
                            {
                                if (isRushing)
                                {
                                    changedLaneSinceRush = true;
                                }
                                laneManager.ChangeLane(Lane, Lane - 1);
                            }
                        }
                    }
                    break;
                case CarState.Stopped:
                    // With the siren on and the hero behind it in this lane, the car starts again
                    // once the hero gets within 4 units of its back.
                    if (IsSirenAlarmOn() && Gameplay.Instance.baseHero.Lane == Lane && Gameplay.Instance.baseHero.EndX < myTransform.position.x + LeftX)
                    {
                        float howMuchDistanceHeroIsFarFromObstacle = myTransform.position.x + LeftX - Gameplay.Instance.baseHero.EndX;
                        if (howMuchDistanceHeroIsFarFromObstacle < 4)
                        {
                            Brake(0);
                            state = CarState.Moving;
                        }
                    }
                    else if (distance > 4)
                    {
                        Brake(0);
                        state = CarState.Moving;
                    }
                    break;
                case CarState.ChangingLane:
                    // Returns to Moving once the lane manager has switched the lane index, which
                    // happens 30% into the animation, so later checks look at the new lane.
                    if (laneManager.IsLaneChangedYet)
                    {
                        state = CarState.Moving;
                    }
                    break;
            }
        }
        
        // At full brake the car neither moves nor spins its tyres.
        if(brakeAmount < 1)
        {
            // Travel includes the lane's extra speed and shrinks with the brake, e.g. speed 10,
            // extra 2, brake 0.25 and dt 0.02 give 0.18.
            float speed = Time.deltaTime * (currentSpeed + Environment.Instance.lanes[Lane].extraSpeed);
            speed *= 1 - brakeAmount;
            if (myTransform.localScale.x < 0)
            {
                myTransform.position -= new Vector3(speed, 0);
            }
            else
            {
                myTransform.position += new Vector3(speed, 0);
            }

            float rotationAmount = speed * ROTATION_K;
            for (int i = 0; i < tyreTransforms.Length; i++)
            {
                tyreTransforms[i].Rotate(Vector3.forward, rotationAmount);
            }
        }

        // Moves brakeAmount linearly from its start value to the target over brakeDuration, then
        // snaps it to the target.
        if(isBraking)
        {
            brakeTime += Time.deltaTime;
            float flow = brakeTime / brakeDuration;
            if(flow >= 1)
            {
                isBraking = false;
                brakeAmount = targetBrakeAmount;
            }
            else
            {
                brakeAmount = Mathf.Lerp(startBrakeAmount, targetBrakeAmount, flow);
            }
        }
    }

    /// <summary>
    /// Decides whether a rushing car treats its lane as blocked. Once its right edge is behind the
    /// hero's start it never does. With the siren on, it rushes only while it shares the hero's
    /// lane; otherwise it rushes only until its first lane change after Rush.
    /// </summary>
    bool MustRush()
    {
        if(myTransform.position.x + RightX < Gameplay.Instance.baseHero.StartX)
        {
            return false;
        }
        if (IsSirenAlarmOn())
        {
            return isRushing && Lane == Gameplay.Instance.baseHero.Lane;
        }
        return isRushing && !changedLaneSinceRush;
    }

    bool IsSirenAlarmOn()
    {
        // True only during normal gameplay, when the hero has a siren bike whose alarm is
        // sounding.
        return NormalGamePlay.Instance != null && NormalGamePlay.Instance.heroController.HasSiren && NormalGamePlay.Instance.heroController.SirenBike.IsSirenAlarmOn;
    }

    /// <summary>
    /// Returns the gap to the first obstacle found in a window that reaches 5 units ahead and 1
    /// behind in the driving direction, or float.MaxValue if there is none. When the hero is in
    /// that lane, a sounding siren returns 0. Otherwise a hero whose end is past the car's left
    /// edge caps the result at the hero's distance.
    /// </summary>
    float GetNearestObstacleDistanceInLane(int lane)
    {
        Obstacle[] Obstacles = null;
        if(myTransform.localScale.x > 0)
        { 
            Obstacles = Environment.Instance.GetObstaclesInTheWay(lane, myTransform.position.x + LeftX - 1, myTransform.position.x + RightX + 5, myObstacle);
        }
        else
        {
            Obstacles = Environment.Instance.GetObstaclesInTheWay(lane, myTransform.position.x + LeftX - 5, myTransform.position.x + RightX + 1, myObstacle);
        }
        float obstacleDistance = float.MaxValue;
        if (Obstacles != null && Obstacles.Length > 0)
        {
            obstacleDistance = Mathf.Abs(Obstacles[0].myTransform.position.x + LeftX - (myTransform.position.x + RightX));
        }
        if (Gameplay.Instance.baseHero.Lane == lane)
        {
            if (IsSirenAlarmOn())
            {
                return 0;
            }
            if(Gameplay.Instance.baseHero.EndX > myTransform.position.x + LeftX)
            {
                float howMuchDistanceHeroIsFarFromObstacle = Gameplay.Instance.baseHero.StartX - (myTransform.position.x + rightX);
                return Mathf.Min(howMuchDistanceHeroIsFarFromObstacle, obstacleDistance);
            }
            return obstacleDistance;
        }
        else
        {
            return obstacleDistance;
        }
    }

    /// <summary>
    /// On contact the car stops, at once if its lane switch has not happened yet, or else after one
    /// full lane-change duration.
    /// </summary>
    protected override void Interact()
    {
        base.Interact();
        if (!laneManager.IsLaneChangedYet)
        {
            StopCar();
        }
        else
        {
            Invoke("StopCar", laneManager.laneChangeDuration);
        }
    }

    void StopCar()
    {
        // Speed goes to zero and any lane animation freezes; the brake state is left as it is.
        currentSpeed = 0;
        laneManager.Stop();
    }

    /// <summary>
    /// A duration of zero or less applies the target at once; otherwise Update moves the brake from
    /// its current amount to the target over that duration.
    /// </summary>
    void Brake(float targetBrakeAmount, float duration = 1f)
    {
        if (duration <= 0)
        {
            brakeAmount = targetBrakeAmount;
            isBraking = false;
        }
        else
        {
            startBrakeAmount = brakeAmount;
            this.targetBrakeAmount = targetBrakeAmount;
            brakeDuration = duration;
            brakeTime = 0;
            isBraking = true;
        }
    }

    /// <summary>
    /// Sets the rush speed and the flag that MustRush reads; the next Activating clears the flag.
    /// </summary>
    public void Rush()
    {
        isRushing = true;
        currentSpeed = rushSpeed;
    }
}
