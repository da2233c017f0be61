// Stand-in for the maker's leaderboards service: the service is not rebuilt. It keeps the scores
// that players post per leaderboard and period (the last score each player posted) and answers
// from them: the ranks, the number of players ranked, and the members around a player.
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>One player's score on a leaderboard's period, with its zero-based rank.</summary>
	public class LeaderboardEntry
	{
		public string PlayerId;
		public long Score;
		public long PostedAt;
		public int Rank;
	}

	public class Leaderboards
	{
		readonly GameServer _server;
		readonly Dictionary<string, List<LeaderboardEntry>> _boards = new Dictionary<string, List<LeaderboardEntry>>();

		public Leaderboards(GameServer server)
		{
			_server = server;
		}

		/// <summary>Keeps the player's score on the leaderboard's period.</summary>
		public void Post(string leaderboard, long period, string playerId, long score)
		{
			List<LeaderboardEntry> board = Board(leaderboard, period);
			LeaderboardEntry entry = board.FirstOrDefault(e => e.PlayerId == playerId);
			if (entry == null)
			{
				board.Add(entry = new LeaderboardEntry { PlayerId = playerId });
			}
			entry.Score = score;
			entry.PostedAt = _server.Now;
		}

		/// <summary>
		/// The period's entries from the best score down (earlier posts first on a tie), ranked.
		/// </summary>
		public List<LeaderboardEntry> Ranking(string leaderboard, long period)
		{
			List<LeaderboardEntry> ranked = Board(leaderboard, period).OrderByDescending(e => e.Score).ThenBy(e => e.PostedAt).ToList();
			for (int i = 0; i < ranked.Count; i++)
			{
				ranked[i].Rank = i;
			}
			return ranked;
		}

		/// <summary>
		/// Up to count entries from start, or, when start is null, from before places above the
		/// player; null when the player has no score there.
		/// </summary>
		public List<LeaderboardEntry> Around(string leaderboard, long period, string playerId, int? start, int before, int count)
		{
			List<LeaderboardEntry> ranked = Ranking(leaderboard, period);
			LeaderboardEntry player = ranked.FirstOrDefault(e => e.PlayerId == playerId);
			if (player == null)
			{
				return null;
			}
			int first = start.HasValue ? start.Value : System.Math.Max(0, player.Rank - before);
			return ranked.Skip(first).Take(count).ToList();
		}

		List<LeaderboardEntry> Board(string leaderboard, long period)
		{
			string key = leaderboard + "#" + period;
			List<LeaderboardEntry> board;
			if (!_boards.TryGetValue(key, out board))
			{
				_boards[key] = board = new List<LeaderboardEntry>();
			}
			return board;
		}
	}
}
