/// <summary>
/// Scene.cs indexes its sceneNames array by this value, so the order must match it; 9 has no
/// scene and stays unnamed.
/// </summary>
public enum Scenes
{
    Loader,
    MainMenu,
    Gameplay,
    HUD,
    Store,
    Credits,
    Info,
    Update,
    TestIAB,
    SelectMode = 10,
}
