/// <summary>
/// Type of StoryLine.startingMovie; no value is named by the code.
/// </summary>
public enum MovieScenes
{
}
