/// <summary>
/// The player's phone number, handed to the Hamrah Aval subscription and purchases.
/// </summary>
public class GameScript
{
    public static string PhoneNumber;
}
