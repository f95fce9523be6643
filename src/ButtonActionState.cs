/// <summary>
/// Three button action states: pressed, released and clicked.
/// </summary>
public enum ButtonActionState
{
    Pressed,
    Released,
    Clicked,
}
