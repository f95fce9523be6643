/// <summary>
/// A car's states: moving, stopped or changing lane.
/// </summary>
public enum CarState
{
    Moving,
    Stopped,
    ChangingLane,
}
