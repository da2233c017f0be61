using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>
	/// The client of the maker's leaderboards service: it posts this player's score and reads the
	/// ranks from the top or around a player. A leaderboard named by a periodic leaderboard of the game data (its
	/// id, or a real leaderboard's server key) is read in the period the server's clock is in, moved by the period offset; any other has
	/// one period, 0.
	/// </summary>
	public static class LeaderboardsV2
	{
		public enum Result
		{
			Success,
			MethodFail,
			Offline
		}

		public class ErrorData
		{
			public LeaderboardErrorCode Code;
		}

		public class ResponseContainer<T>
		{
			public T Data;
			public ErrorData ErrorData;
		}

		public class CallbackArgs<T>
		{
			public Result Result;
			public ResponseContainer<T> ResponseContainer;
		}

		/// <summary>Posts this player's score on the leaderboard's current period.</summary>
		public static void SetScore(string leaderboard, long score, Action<CallbackArgs<GetScoresForPlayerData>> callback)
		{
			Leaderboards service = Service();
			if (service != null)
			{
				service.Post(leaderboard, Period(leaderboard, 0), SVGameManager.PlayerIDString, score);
			}
			GetScoresForPlayer(SVGameManager.PlayerIDString, leaderboard, null, 0, 1, null, true, false, 0, false, callback);
		}

		/// <summary>
		/// The scores from start, or from before places above the player when start is null, up to
		/// count of them, with the number of players ranked.
		/// </summary>
		public static void GetScoresForPlayer(string playerId, string leaderboard, int? start, int before, int count, string after, bool includeCardinality, bool includeExtra, int periodOffset, bool includeDetails, Action<CallbackArgs<GetScoresForPlayerData>> callback)
		{
			Leaderboards service = Service();
			long period = Period(leaderboard, periodOffset);
			List<LeaderboardEntry> entries = service == null ? null : service.Around(leaderboard, period, playerId, start, before, count);
			GetScoresForPlayerData data = entries == null ? null : new GetScoresForPlayerData { PlayerData = Read(leaderboard, entries), Cardinality = service.Ranking(leaderboard, period).Count };
			Answer(service, data, entries == null ? LeaderboardErrorCode.ScoreNotFound : LeaderboardErrorCode.None, callback);
		}

		/// <summary>
		/// The leaderboard's scores from start, or, when start is null, the count of them just above
		/// the before place; the scope is all players. A period without scores answers
		/// ScoresNotAvailableForPeriod.
		/// </summary>
		public static void GetLeaderboardData(string leaderboard, int? start, int before, int count, string scope, bool includeCardinality, bool includeExtra, int periodOffset, bool includeDetails, Action<CallbackArgs<LeaderboardData>> callback)
		{
			Leaderboards service = Service();
			List<LeaderboardEntry> ranked = service == null ? null : service.Ranking(leaderboard, Period(leaderboard, periodOffset));
			LeaderboardData data = ranked == null || ranked.Count == 0 ? null : new LeaderboardData { PlayerData = Read(leaderboard, ranked.Skip(start ?? Math.Max(0, before - count)).Take(count).ToList()) };
			Answer(service, data, data == null ? LeaderboardErrorCode.ScoresNotAvailableForPeriod : LeaderboardErrorCode.None, callback);
		}

		/// <summary>The scores of the players named, in rank order; those without one are left out.</summary>
		public static void GetScoresFromList(string[] playerIds, string leaderboard, string after, Action<CallbackArgs<LeaderboardData>> callback)
		{
			Leaderboards service = Service();
			List<LeaderboardEntry> entries = service == null ? null : service.Ranking(leaderboard, Period(leaderboard, 0)).Where(e => playerIds.Contains(e.PlayerId)).ToList();
			Answer(service, entries == null ? null : new LeaderboardData { PlayerData = Read(leaderboard, entries) }, LeaderboardErrorCode.None, callback);
		}

		private static Leaderboards Service()
		{
			return NetStatus.IsOnline() ? SVGameManager.Instance.Server.Leaderboards : null;
		}

		private static long Period(string leaderboard, int periodOffset)
		{
			ProtoPeriodicLeaderboard periodic = SVProtoDatabase.GetDataByType<ProtoPeriodicLeaderboard>(true).Values.FirstOrDefault(p => p.id == leaderboard || (p is ProtoRealLeaderboard && ((ProtoRealLeaderboard)p).leaderboardServerKey == leaderboard));
			if (periodic == null || periodic.periodSeconds <= 0)
			{
				return 0;
			}
			return (NetStatus.GetServerAuthoritativeTime(leaderboard) - periodic.startDateTimestamp) / periodic.periodSeconds + periodOffset;
		}

		private static List<LeaderboardPlayerData> Read(string leaderboard, List<LeaderboardEntry> entries)
		{
			return entries.Select(e => new LeaderboardPlayerData { PlayerId = e.PlayerId, Leaderboard = leaderboard, Score = e.Score, Rank = e.Rank }).ToList();
		}

		private static void Answer<T>(Leaderboards service, T data, LeaderboardErrorCode error, Action<CallbackArgs<T>> callback) where T : class
		{
			if (callback == null)
			{
				return;
			}
			Result result = service == null ? Result.Offline : (data == null ? Result.MethodFail : Result.Success);
			callback(new CallbackArgs<T> { Result = result, ResponseContainer = new ResponseContainer<T> { Data = data, ErrorData = new ErrorData { Code = error } } });
		}
	}
}
