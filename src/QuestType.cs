/// <summary>
/// The kinds of quest, one for each thing the QuestManager feeds count. The number of a type is
/// its index into QuestSettings.descText, toGoText, minTarget, maxTarget and xp, and it is what a
/// player's saved quests hold, so the order must stay as it is:
///  0 Distance                        cover {0} metres
///  1 DistanceOneGame                 cover {0} metres in one game
///  2 Brake                           brake for {0} metres
///  3 Wheelie                         ride {0} metres on the back wheel
///  4 WheelieInSideWalkOrReverseLane  ride {0} metres on the back wheel in the side walk or a reverse lane
///  5 NearMiss                        {0} near misses
///  6 NearMissOneGame                 {0} near misses in one game
///  7 NearMissObstacle                {0} near misses with obstacle {1}
///  8 NearMissObstacleOneGame         {0} near misses with obstacle {1} in one game
///  9 Crash                           crash {0} times
/// 10 CrashObstacle                   crash {0} times into obstacle {1}
/// 11 CrashObstacleAfter              crash {0} times into obstacle {2} after {1} metres
/// 12 Horn                            horn {0} times
/// 13 HornNearJustMarriedCar          horn {0} times near a just-married car
/// 14 PlayGames                       play {0} games
/// 15 BuySomethingFromStore           buy {0} things from the store
/// 16 TakePassengersToDestination     take {0} passengers to their destination
/// 17 AvoidAmbulance                  make way for the ambulance {0} times
/// </summary>
public enum QuestType {
    Distance,
    DistanceOneGame,
    Brake,
    Wheelie,
    WheelieInSideWalkOrReverseLane,
    NearMiss,
    NearMissOneGame,
    NearMissObstacle,
    NearMissObstacleOneGame,
    Crash,
    CrashObstacle,
    CrashObstacleAfter,
    Horn,
    HornNearJustMarriedCar,
    PlayGames,
    BuySomethingFromStore,
    TakePassengersToDestination,
    AvoidAmbulance
}
