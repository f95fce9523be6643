/// <summary>
/// Walking comes first: a new companion has not boarded yet, and HopOn plays its line only from
/// Walking.
/// </summary>
public enum CompanionState
{
    Walking,
    OnTheBike,
    TakeOff,
}
