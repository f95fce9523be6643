/// <summary>
/// Easing curves of MathHelper.GetEaseFlow.
/// </summary>
public enum GalvelioEaseMode
{
    CubicOut,
    CubicInOut,
}
