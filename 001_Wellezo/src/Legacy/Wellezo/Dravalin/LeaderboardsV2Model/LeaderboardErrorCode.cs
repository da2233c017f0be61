namespace Legacy.Wellezo.Dravalin.LeaderboardsV2Model
{
	/// <summary>Why the leaderboards service answered no scores.</summary>
	public enum LeaderboardErrorCode
	{
		None,
		PeriodNotFound,
		ScoresNotAvailableForPeriod,
		ScoreNotFound
	}
}
