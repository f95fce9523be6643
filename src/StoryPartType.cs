/// <summary>
/// What a story part counts. Formats.storyToGoTemplates is indexed by this value.
/// </summary>
public enum StoryPartType
{
    Distance,
    DoQuests,
    PlayForTime,
    Rounds,
    HaveItem,
    Day,
}
