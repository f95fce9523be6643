/// <summary>
/// The racing board made for a user's language.
/// </summary>
public class RacingBoard
{
    public Language language;

    public RacingBoard(Language language)
    {
        this.language = language;
    }
}
