// Stand-in for the game server's social graph and the maker's player directory: the server is not
// rebuilt. It keeps the players a test or the game tells it of (their public game data), who is
// friends with whom, and which social network accounts each player has linked; a sign-in through a
// network succeeds only for an account that was linked here, and the clubs (guilds) players belong to.
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>A player's public game data, as other players see it.</summary>
	public class PlayerProfile
	{
		public string Id;
		public string Name;
		public int Level;
		public string Picture;
		public string GuildId;
		public string AvatarId;
	}

	/// <summary>A club (guild) as other players see it.</summary>
	public class Club
	{
		public string Id;
		public string Banner;
		public string Name;
		public string Description;
		public string Language;
		public int LevelRequirement;
		public bool Closed;
		/// <summary>The members' roles (LEADER, MODERATOR or MEMBER) by player id, in joining order.</summary>
		public Dictionary<string, string> Roles = new Dictionary<string, string>();
		public Dictionary<string, long> JoinDates = new Dictionary<string, long>();
		/// <summary>The players who asked to join the closed club.</summary>
		public List<string> Requesters = new List<string>();
		/// <summary>The club's medians of its members' values (MAD, login and level buckets), and when they were stored.</summary>
		public int[] MedianBuckets = new int[3];
		public long LastPlayerValueUpdate;
		/// <summary>The club's stats (achievements earned, gifts sent, helpers donated, last week's points), its cruise league and founding time.</summary>
		public long Achievements, GiftsSent, KnightsDonated, WcpPrevPts;
		public string CruiseLeague = "";
		public long CreatedAt;
		/// <summary>Each member's summary (their matchmaking values), by player id.</summary>
		public Dictionary<string, Dictionary<string, object>> Summaries = new Dictionary<string, Dictionary<string, object>>();
	}

	public class SocialGraph
	{
		readonly Dictionary<string, PlayerProfile> _players = new Dictionary<string, PlayerProfile>();
		readonly Dictionary<string, HashSet<string>> _friends = new Dictionary<string, HashSet<string>>();
		readonly Dictionary<string, Dictionary<int, string>> _accounts = new Dictionary<string, Dictionary<int, string>>();
		readonly Dictionary<string, Club> _clubs = new Dictionary<string, Club>();

		/// <summary>Adds or replaces a club's public data.</summary>
		public void SetClub(Club club)
		{
			_clubs[club.Id] = club;
		}

		/// <summary>Every club, in no set order.</summary>
		public IEnumerable<Club> Clubs { get { return _clubs.Values; } }

		public Club FindClub(string clubId)
		{
			Club club;
			return clubId != null && _clubs.TryGetValue(clubId, out club) ? club : null;
		}

		/// <summary>Adds or replaces a player's public data.</summary>
		public void SetPlayer(PlayerProfile profile)
		{
			_players[profile.Id] = profile;
		}

		public PlayerProfile Find(string playerId)
		{
			PlayerProfile profile;
			return playerId != null && _players.TryGetValue(playerId, out profile) ? profile : null;
		}

		public void MakeFriends(string playerId, string otherId)
		{
			FriendSet(playerId).Add(otherId);
			FriendSet(otherId).Add(playerId);
		}

		public bool AreFriends(string playerId, string otherId)
		{
			HashSet<string> set;
			return _friends.TryGetValue(playerId, out set) && set.Contains(otherId);
		}

		public IList<string> FriendsOf(string playerId)
		{
			HashSet<string> set;
			return _friends.TryGetValue(playerId, out set) ? set.OrderBy(id => id).ToList() : new List<string>();
		}

		/// <summary>Links a network account (network id, account id) to a player.</summary>
		public void LinkAccount(string playerId, int network, string accountId)
		{
			Dictionary<int, string> accounts;
			if (!_accounts.TryGetValue(playerId, out accounts)) _accounts[playerId] = accounts = new Dictionary<int, string>();
			accounts[network] = accountId;
		}

		/// <summary>The player's account on the network, or null when none is linked.</summary>
		public string AccountOf(string playerId, int network)
		{
			Dictionary<int, string> accounts;
			string accountId;
			return _accounts.TryGetValue(playerId, out accounts) && accounts.TryGetValue(network, out accountId) ? accountId : null;
		}

		/// <summary>The player whose account on the network this is, or null.</summary>
		public string PlayerOfAccount(int network, string accountId)
		{
			return _accounts.Where(a => a.Value.TryGetValue(network, out string id) && id == accountId).Select(a => a.Key).FirstOrDefault();
		}

		HashSet<string> FriendSet(string playerId)
		{
			HashSet<string> set;
			if (!_friends.TryGetValue(playerId, out set)) _friends[playerId] = set = new HashSet<string>();
			return set;
		}
	}
}
