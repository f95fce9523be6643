/// <summary>
/// The racing player's position, which picks the item bought after the first subscription.
/// </summary>
public class Racing_Player
{
    public static int Position;
}
