/// <summary>
/// The phone operator whose billing the subscription goes through.
/// </summary>
public enum Markets
{
    HamrahAval,
    Irancell,
}
