/// <summary>
/// Eight cruise ship triggers valued 0 to 7; Reset is the default.
/// </summary>
public enum CruiseShipTrigger
{
    Reset,
    Cooldown,
    StartIntroFTUE,
    StartIntro,
    Activate,
    Rewards,
    LeaderboardRewards,
    Cleanup
}
