/// <summary>
/// The racing part's manager that GameController holds a reference to.
/// </summary>
public class RacingGameManager
{
}
