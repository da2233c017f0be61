using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin.LeaderboardsV2Model
{
	/// <summary>One player's place on a leaderboard as the service answers it; Rank counts from 0.</summary>
	public class LeaderboardPlayerData : ILoadJson
	{
		private bool _notRealPlayer;
		private FriendHelper _friendHelper;

		public string PlayerId { get; set; }
		public string Leaderboard { get; set; }
		public long Score { get; set; }
		public int Rank { get; set; }

		/// <summary>
		/// Fetches the player's public game data on first use; none for a player who is not real
		/// (a faux member of the game data).
		/// </summary>
		public FriendHelper FriendHelperInstance
		{
			get
			{
				if (_friendHelper == null && !_notRealPlayer && !string.IsNullOrEmpty(PlayerId))
				{
					_friendHelper = new FriendHelper(PlayerId);
				}
				return _friendHelper;
			}
		}

		/// <summary>Starts fetching the player's public game data, unless they are not a real player.</summary>
		public void SetFriendHelper()
		{
			FriendHelper helper = FriendHelperInstance;
		}

		/// <summary>The player's public game data, or null while it is not known.</summary>
		public Friend FriendData
		{
			get { return FriendHelperInstance == null ? null : FriendHelperInstance.FriendData; }
		}

		/// <summary>The scores are not a real player's, so no public game data is fetched for them.</summary>
		public void MarkNotRealPlayer()
		{
			_notRealPlayer = true;
			_friendHelper = null;
		}

		/// <summary>Takes the other's place on the leaderboard: its player, leaderboard, score and rank.</summary>
		public void Load(LeaderboardPlayerData other)
		{
			PlayerId = other.PlayerId;
			Leaderboard = other.Leaderboard;
			Score = other.Score;
			Rank = other.Rank;
		}

		/// <summary>The place as the save keeps it.</summary>
		public Dictionary<string, object> SaveJson()
		{
			return new Dictionary<string, object> { { "id", PlayerId }, { "score", Score }, { "rank", Rank } };
		}

		/// <summary>Reads a place that SaveJson wrote; false without a player id.</summary>
		public bool LoadJson(object json)
		{
			Dictionary<string, object> dict = json as Dictionary<string, object>;
			if (dict == null || string.IsNullOrEmpty(dict.GetOrDefault("id", string.Empty)))
			{
				return false;
			}
			PlayerId = dict.GetOrDefault("id", string.Empty);
			Score = dict.GetOrDefault("score", 0L);
			Rank = dict.GetOrDefault("rank", 0);
			return true;
		}
	}
}
