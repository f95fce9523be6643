/// <summary>
/// MainMenuController indexes its modeItems by this value.
/// </summary>
public enum GameMode
{
    Normal,
    Moharram,
    Japan,
}
