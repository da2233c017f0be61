namespace Legacy.Wellezo.Dravalin.LeaderboardsV2Model
{
	/// <summary>One player's place on a leaderboard as the service answers it; Rank counts from 0.</summary>
	public class LeaderboardPlayerData
	{
		public string PlayerId { get; set; }
		public string Leaderboard { get; set; }
		public long Score { get; set; }
		public int Rank { get; set; }
	}
}
