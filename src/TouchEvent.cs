/// <summary>
/// Three values numbered by position: Touched 0, Moved 1, Detouched 2.
/// </summary>
public enum TouchEvent
{
    Touched,
    Moved,
    Detouched,
}
