/// <summary>
/// Whether an obstacle blocks a whole lane or sits between lanes.
/// </summary>
public enum ObstacleCollidingType
{
    WholeLane,
    BetweenLanes,
}
