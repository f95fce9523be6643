// A stand-in for the rewarded video SDK's ways an ad show ends (not the real package).
public enum AdShowResult
{
    Showed,
    Installed,
    Failed,
}
