/// <summary>
/// Indexes Scene.cs gameplaySceneNames, so the order must match it.
/// </summary>
public enum GameplayTypes
{
    Normal,
    Chasing,
}
