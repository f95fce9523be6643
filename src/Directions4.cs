/// <summary>
/// Two vertical directions, up and down, with no sideways values.
/// </summary>
public enum Directions4
{
    Up,
    Down,
}
