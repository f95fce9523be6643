/// <summary>
/// Type of Obstacle.type; no value is named by the code.
/// </summary>
public enum ObstacleType
{
}
