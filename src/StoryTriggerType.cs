/// <summary>
/// Three values numbered by position: StopTheHero 0, StopTheCameraAndLetHeroExit 1, WaitUntilCrash
/// 2.
/// </summary>
public enum StoryTriggerType
{
    StopTheHero,
    StopTheCameraAndLetHeroExit,
    WaitUntilCrash,
}
