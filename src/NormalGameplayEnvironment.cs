/*
 * Base for the road environments. It keeps a static instance, builds the car pool and deactivates
 * the pooled obstacles and people at Start, then places an opening car and obstacle. Each frame,
 * it spawns obstacles, cars, people or a hitchhiker, move places and coin rows just past the
 * camera whenever distance covered passes a spawn meter plus its spacing. WantXInLane and
 * mostForwardObjectInLaneX push each new spawn in a lane ahead of the earlier ones. It also
 * answers queries about move places and cars, and turns NPC curses into hero apologies.
 */
using UnityEngine;

public class NormalGameplayEnvironment : Environment
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the most recently awakened
    /// environment.
    /// </summary>
    static NormalGameplayEnvironment _instance;
    public Projectile projectile;
    public MovePlace movePlace;
    public RoadTablet roadTablet;

    [Header("Cars")]
    public GameObject[] carPrefabs;
    public int carsNeeded;
    public Transform carsParentTransform;
    public float carsDistance;
    public int simelateousCars;

    [Header("Obstacles")]
    public Obstacle[] obstacles;
    public float obstaclesDistance;
    
    [Header("People")]
    public NPC[] people;
    public float peopleDistance;

    public NPCHitchhiker[] hitchhikers;
    public float hitchhikerChance;

    [Header("Moves")]
    public float moveDistance;
    public float moveChance;

    [Header("Coins")]
    public float coinsDistance;
    
    protected Car[] cars;
    /// <summary>
    /// Per-lane x of the furthest spawn so far; WantXInLane never places anything in that lane
    /// behind it.
    /// </summary>
    protected float[] mostForwardObjectInLaneX;
    
    /// <summary>
    /// Each meter holds the distance covered at its last spawn check. The next check fires once
    /// distance reaches the meter plus the matching spacing.
    /// </summary>
    protected float obstacleMeter;
    protected float carMeter;
    protected float peopleMeter;
    protected float moveMeter;
    protected float coinsMeter;

    public static NormalGameplayEnvironment Instance
    {
        get
        {
            return _instance;
        }
    }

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

    [ContextMenu("copy from level manager")]
    public void copyfromlevelManager()
    {
    }

    protected override void Start()
    {
        base.Start();
        // The road tablet shows only on day story parts that have a next environment; in any other
        // case it is deactivated.
        if (roadTablet != null && GameController.Instance.currentStory.CurrentStoryPart.type == StoryPartType.Day)
        {
            string roadTabletText=string.Empty;
            float roadTabletDistance=0.0f;
            if (GameController.Instance.currentStory.GetNextEnvironmentInfo(out roadTabletText, out roadTabletDistance))
            {
                // The tablet x is what is left of the distance after whole tablet spacings. For
                // example, if TABLET_DISTANCE were 1000, a distance of 2300 would give x 300.
                float xOfTablet = roadTabletDistance % RoadTablet.TABLET_DISTANCE;
                roadTablet.Activate(xOfTablet, roadTabletDistance, roadTabletText);
            }
            else
            {
                roadTablet.Deactivate();
            }
        }
        else if (roadTablet != null)
        {
            roadTablet.Deactivate();
        }
        // The pools must exist before InitializeEnvironment activates a car and an obstacle.
        InitializeObjects();
        InitializeEnvironment();
    }

    void InitializeObjects()
    {
        //deactivate obstacles, people and cars
        for (int i = 0; i < obstacles.Length; i++)
        {
            // Each obstacle gets its array position as its Index.
            obstacles[i].Index = i;
            obstacles[i].Deactivate();
        }
        for (int i = 0; i < hitchhikers.Length; i++)
        {
            hitchhikers[i].Deactivate();
        }
        for (int i = 0; i < people.Length; i++)
        {
            people[i].Deactivate();
        }

        //initialize car 
        int[] carTypeToPut = new int[carsNeeded];
        // When the counts match, each prefab is used exactly once.
        if (carsNeeded == carPrefabs.Length)
        {
            for (int i = 0; i < carTypeToPut.Length; i++) { carTypeToPut[i] = i; }
        }
        else
        {
            // limit is the ceiling of carsNeeded over the prefab count, the most copies any prefab
            // may get. Seven cars from 3 prefabs give 3, 6 cars give 2 each, and 2 cars from 3
            // give 1, so all are distinct.
            int limit = 1 + carsNeeded / carPrefabs.Length;
            if (carsNeeded % carPrefabs.Length == 0)
            {
                limit -= 1;
            }
            int[] countTable = new int[carPrefabs.Length];

            for (int i = 0; i < carTypeToPut.Length; i++)
            {
                // Redraws until a prefab is under its limit. Since limit times the prefab count is
                // at least carsNeeded, such a prefab always remains.
                do
                {
                    carTypeToPut[i] = Random.Range(0, carPrefabs.Length);
                } while (countTable[carTypeToPut[i]] >= limit);
                countTable[carTypeToPut[i]] += 1;
            }
        }

        for (int i = 0; i < people.Length; i++)
        {
            people[i].OnCurse += LevelManager_OnCurse;
        }
        
        cars = new Car[carsNeeded];

        for (int i = 0; i < carTypeToPut.Length; i++)
        {
            // Cars are created once here, parented, numbered from 1 and left inactive for
            // GetAFreeCar and _SendCar to reuse.
            cars[i] = GameObject.Instantiate(carPrefabs[carTypeToPut[i]]).GetComponent<Car>();
            cars[i].myTransform.SetParent(carsParentTransform);
            cars[i].name = "Car " + (i + 1);
            cars[i].Deactivate();
        }

        mostForwardObjectInLaneX = new float[Environment.Instance.lanes.Length];
        movePlace.Deactivate();
    }

    void LevelManager_OnCurse(NPCType type, float wait)
    {
        NormalGamePlay.Instance.heroController.Apology(type, wait);
    }

    public MovePlace GetMovePlaceInTheWay(int lane, float startX, float endX)
    {
        // Returns the move place only while it is active and overlaps the given lane span;
        // otherwise null.
        if (movePlace.IsActive && movePlace.IsInContactArea(lane, startX, endX))
        {
            return movePlace;            
        }
        return null;
    }

    public Car GetAFreeCar()
    {
        // Returns the first inactive car in array order, or null when every car is in use.
        for (int i = 0; i < cars.Length; i++)
        {
            if (!cars[i].IsActive)
            {
                return cars[i];
            }
        }
        return null;
    }

    protected void CheckForCoins()
    {
        if (GameplayUI.Instance.hud.DistanceCovered >= coinsMeter + coinsDistance)
        {
            // mode picks the coin pool. Mode 0 makes rows of 3 to 5 coins, and modes 1 and 2 make
            // rows of 3 to 7.
            int mode = Random.Range(0, 3);
            int length = 0;
            if (mode == 0)
            {
                length = Random.Range(3, 6);
            }
            else
            {
                length = Random.Range(3, 8);
            }
            int lane = Random.Range(0, Environment.Instance.lanes.Length);
            // The row starts at least 1 past the camera's right edge and not behind the lane's
            // furthest object, and WantXInLane moves that marker to the start.
            float position = WantXInLane(Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMax + 1.0f, lane);

            float lastX = 0.0f;
            for (int i = 0; i < length; i++)
            {
                // Coins go one unit apart. The row ends at the first coin whose unit span the lane
                // refuses, such as a tunnel side, and a coin is left out when its pool has no free
                // item.
                if (Environment.Instance.CanChangeLaneTo(lane, position + i - 0.5f, position + i + 0.5f))
                {
                    Coin coin = Gameplay.Instance.coinsPools[mode].GetFreeItem();
                    if (coin != null)
                    {
                        coin.Activate(position + i, lane);
                        lastX = Mathf.Max(lastX, position + i);
                    }
                }
                else
                {
                    break;
                }
            }
            // Setting distance + 10 means the next row comes after coinsDistance + 10 more units.
            coinsMeter = GameplayUI.Instance.hud.DistanceCovered + 10;
        }
    }

    protected void CheckForMove()
    {
        if (GameplayUI.Instance.hud.DistanceCovered >= moveMeter + moveDistance)
        {
            moveMeter = GameplayUI.Instance.hud.DistanceCovered;
            // moveMeter moves forward even when the chance roll fails, so the next roll waits
            // another full moveDistance.
            if (Random.value < moveChance)
            {
                int lane = 0;
                // Redraws until a street lane comes up, so at least one lane must be a street
                // lane.
                do
                {
                    lane = Random.Range(0, Environment.Instance.lanes.Length);
                } while (!Environment.Instance.lanes[lane].isStreetLane);
                float x = WantXInLane(Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMax + 1.0f, lane);

                Instance.movePlace.Activate(x, lane);
                // Reserves 20 units past the move place, so later spawns in that lane start beyond
                // it.
                mostForwardObjectInLaneX[lane] = x + 20.0f;
            }
        }
    }

    protected void CheckForPeople()
    {
        // Nothing is spawned here when there is no NormalGamePlay instance.
        if (NormalGamePlay.Instance != null && GameplayUI.Instance.hud.DistanceCovered >= peopleMeter + peopleDistance)
        {
            peopleMeter = GameplayUI.Instance.hud.DistanceCovered;
            if (!NormalGamePlay.Instance.heroController.HasCompanion && Random.value <= hitchhikerChance)
            {
                // The chance is zeroed as soon as a hitchhiker is tried, so later rolls send
                // regular people.
                hitchhikerChance = 0.0f;
                _SendEnvironmentObject(hitchhikers, false, false);
            }
            else
            {
                _SendEnvironmentObject(people, false, false);
            }
        }
    }

    protected void CheckForCars()
    {
        if (GameplayUI.Instance.hud.DistanceCovered >= carMeter + carsDistance)
        {
            // One car is sent each time the spacing is passed.
            carMeter = GameplayUI.Instance.hud.DistanceCovered;
            
            int carsNumber = 1;
            if (simelateousCars > 1)
            {
                carsNumber = Random.Range(1, simelateousCars + 1);
            }

            _SendCar();
        }
    }

    protected void CheckForObstacles()
    {
        if (GameplayUI.Instance.hud.DistanceCovered >= obstacleMeter + obstaclesDistance)
        {
            obstacleMeter = GameplayUI.Instance.hud.DistanceCovered;
            _SendEnvironmentObject(obstacles, false, false);
        }
    }

    /// <summary>
    /// Picks an inactive object, a lane and an x past the camera, then skips the spawn if an
    /// obstacle is in the way. Only as many random draws as the array has entries are tested. For
    /// example, with 4 objects the fifth draw returns, so a free object can still be missed.
    /// </summary>
    protected void _SendEnvironmentObject(EnvironmentObject[] objects, bool onlyOnStreet, bool backwards = false, float forwardXOffset = 0)
    {
        if (objects == null || objects.Length == 0)
        {
            return;
        }
        //choose which one to send
        int index = -1;
        int tries = 0;
        do
        {
            index = Random.Range(0, objects.Length);
            if (++tries > objects.Length)
            {
                return;
            }
        } while (objects[index].IsActive);

        //choose the lane
        int lane = -1;
        if (onlyOnStreet)
        {
            tries = 0;
            do
            {
                lane = Random.Range(0, Environment.Instance.lanes.Length);
                // After 50 draws, the last lane drawn is kept even if it is not a street lane.
                if (++tries >= 50)
                {
                    break;
                }
            } while (!Environment.Instance.lanes[lane].isStreetLane);
        }
        else
        {
            lane = Random.Range(0, Environment.Instance.lanes.Length);
        }

        //calculate the x position
        float x = WantXInLane(Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMax - objects[index].leftX + 1.0f, lane);

        //check if good for setting up
        Obstacle[] lastobstacles = Environment.Instance.GetObstaclesInTheWay(lane, x + objects[index].LeftX - 1.0f, x + objects[index].RightX + 5.0f, null);
        if (lastobstacles != null && lastobstacles.Length > 0)
        {
            Debug.Log("found " + lastobstacles[0].name + " in lane " + lane + ", position " + x + ", prevented from generating a new one", lastobstacles[0]);
            return;
        }

        objects[index].Activate(x, lane);
        // The lane marker becomes the spawn x plus forwardXOffset, which defaults to 0.
        mostForwardObjectInLaneX[lane] = x + forwardXOffset;
        if (backwards)
        {
            // Backwards spawns are mirrored by negating the x scale.
            Vector3 scale = objects[index].myTransform.localScale;
            scale.x = -scale.x;
            objects[index].myTransform.localScale = scale;
        }
    }

    /// <summary>
    /// Sets up the opening view. Unless the tutorial is active, a random car goes at x 2 in the
    /// first street lane other than the default lane. A random obstacle goes at x 4 in the first
    /// non-street lane other than the default. Either lane falls back to 0 when no lane matches.
    /// </summary>
    protected virtual void InitializeEnvironment()
    {
        int randomCar = Random.Range(0, cars.Length);
        int lane = 0;
        for (int i = 0; i < lanes.Length; i++)
        {
            if (lanes[i].isStreetLane && i != DefaultLane)
            {
                lane = i;
                break;
            }
        }
        if (!Tutorial.IsActive)
            cars[randomCar].Activate(2.0f, lane);

        int randomObstacle = Random.Range(0, obstacles.Length);
        lane = 0;
        for (int i = 0; i < lanes.Length; i++)
        {
            if (!lanes[i].isStreetLane && i != DefaultLane)
            {
                lane = i;
                break;
            }
        }

        obstacles[randomObstacle].Activate(4.0f, lane);
    }

    protected void _SendCar(bool backwards = false)
    {
        int index = -1;
        int tries = 0;
        do
        {
            // Tests at most as many draws as there are cars before giving up.
            index = Random.Range(0, cars.Length);
            if (++tries > cars.Length)
            {
                return;
            }
        } while (cars[index].IsActive);

        //choose the lane
        int lane = -1;
        tries = 0;
        do
        {
            lane = Random.Range(0, Environment.Instance.lanes.Length);
            if (++tries >= 50)
            {
                break;
            }
        } while (!Environment.Instance.lanes[lane].isStreetLane);

        //calculate the x position
        float x = 0.0f;
        float minCarX = 0.0f;
        // minCarX is 0, so x is at least 5, and otherwise the car's left edge sits 1 past the
        // camera, pushed forward by the lane marker.
        x = WantXInLane(Mathf.Max(minCarX + 5.0f, Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMax - cars[index].leftX + 1.0f), lane);
        
        cars[index].Activate(x, lane);
        mostForwardObjectInLaneX[lane] = x;
        if (backwards)
        {
            Vector3 scale = cars[index].myTransform.localScale;
            scale.x = -scale.x;
            cars[index].myTransform.localScale = scale;
        }
    }

    protected float WantXInLane(float x, int lane)
    {
        // Example: with the marker at 30, a request for 25 returns 30. A request for 40 returns 40
        // and moves the marker to 40. The marker only grows, so spawns in a lane come in
        // increasing x.
        float retX = Mathf.Max(x, mostForwardObjectInLaneX[lane]);
        mostForwardObjectInLaneX[lane] = retX;
        return retX;
    }

    /// <summary>
    /// Loops over the whole car pool and rushes each car in the lane whose x is greater than the
    /// given x. It returns the type of the nearest such car, or None.
    /// </summary>
    public CarType Horn(int lane, float x)
    {
        float minimumDistance = float.MaxValue;
        int minIndex = -1;
        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i].Lane == lane)
            {
                if (cars[i].myTransform.position.x > x)
                {
                    cars[i].Rush();
                    float dis = cars[i].myTransform.position.x - x;
                    if (dis < minimumDistance)
                    {
                        minimumDistance = dis;
                        minIndex = i;
                    }
                }
            }
        }
        if (minIndex != -1)
            return cars[minIndex].carType;
        return CarType.None;
    }

    public string GetObstacleName(int index)
    {
        // The index wraps around the obstacle count, so index 5 with 3 obstacles reads obstacle 2.
        return obstacles[index % obstacles.Length].Text;
    }

    /// <summary>
    /// Runs the spawn checks in this order every frame; subclasses may replace the set.
    /// </summary>
    protected virtual void Update()
    {
        CheckForObstacles();
        CheckForCars();
        CheckForPeople();
        CheckForMove();
        CheckForCoins();
    }
}
