using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.LeaderboardsV2Model
{
	/// <summary>An answer of the leaderboards service that lists players' scores.</summary>
	public class GetPlayerDataResult
	{
		public List<LeaderboardPlayerData> PlayerData { get; set; }
	}
}
