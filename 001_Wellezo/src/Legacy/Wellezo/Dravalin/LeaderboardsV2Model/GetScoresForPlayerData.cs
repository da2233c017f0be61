namespace Legacy.Wellezo.Dravalin.LeaderboardsV2Model
{
	/// <summary>The scores around a player, with the number of players ranked.</summary>
	public class GetScoresForPlayerData : GetPlayerDataResult
	{
		public int Cardinality { get; set; }
	}
}
