/// <summary>
/// Seven values numbered by position, from ConversationPhone at 0 to GameplayChange at 6.
/// </summary>
public enum StoryTriggerActionType
{
    ConversationPhone,
    ConversationSomeOne,
    Movie,
    AddCompanion,
    StartDialogue,
    EnvironmentChange,
    GameplayChange,
}
