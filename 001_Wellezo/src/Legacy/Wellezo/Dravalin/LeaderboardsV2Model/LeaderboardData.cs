namespace Legacy.Wellezo.Dravalin.LeaderboardsV2Model
{
	/// <summary>The scores of a leaderboard or of a list of players.</summary>
	public class LeaderboardData : GetPlayerDataResult
	{
	}
}
