/// <summary>
/// Language of the name keyboard and the user; the value is what "LANG" keeps, 0 for Farsi.
/// </summary>
public enum Language
{
    Farsi,
    English,
}
