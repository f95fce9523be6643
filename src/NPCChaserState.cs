/// <summary>
/// A chaser NPC's states: walking, freaking out, chasing, then hit.
/// </summary>
public enum NPCChaserState
{
    Walking,
    FreakOut,
    Chasing,
    Hit,
}
