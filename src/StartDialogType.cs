/// <summary>
/// Type of StoryTriggerAction.dialog; no value is named by the code.
/// </summary>
public enum StartDialogType
{
}
