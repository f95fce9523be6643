/// <summary>
/// Type of Companion.type; no value is named by the code.
/// </summary>
public enum Companions
{
}
