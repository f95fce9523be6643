/// <summary>
/// The eight free-coin actions, such as sharing, following, ads and voting.
/// </summary>
public enum FreeCoinItemType
{
    ShareInstagram,
    FollowInstagram,
    LikeFacebook,
    VisitOurGames,
    VideoAd,
    VoteUs,
    UpdateTheGame,
    JoinTelegram,
}
