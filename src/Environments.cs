/// <summary>
/// Indexes Scene.cs environmentSceneNames and the environment sprite arrays, and
/// ChooseLocationWindow casts slot indices to it, so the order must match them.
/// </summary>
public enum Environments
{
    JadeShomaal,
    Tehran,
    Raamsar,
    Autobaan,
    Isfahan,
    Japan,
}
