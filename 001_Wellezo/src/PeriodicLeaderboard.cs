using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;

/// <summary>
/// A leaderboard whose scores start over each period (periodSeconds from startDateTimestamp on the
/// server's clock). It posts the player's score in the current period, and keeps snapshots of
/// ended periods: their top members, the player's place and the league change it earned.
/// </summary>
public class PeriodicLeaderboard : AbstractLeaderboard
{
	/// <summary>How many members from the top a snapshot keeps.</summary>
	private const int SnapshotSize = 10;

	/// <summary>The result of one period, as it stood when the snapshot was taken.</summary>
	public class LeaderboardSnapshot
	{
		public long Timestamp;
		public string LeagueId;
		public int LeagueChange;
		public List<BaseLeaderboardMember> Members = new List<BaseLeaderboardMember>();

		public BaseLeaderboardMember GetPlayerMember()
		{
			return Members.FirstOrDefault(m => m.PlayerId == SVGameManager.PlayerIDString);
		}

		public BlobSaveDictionary GetBlobDataToSave()
		{
			BlobSaveDictionary data = new BlobSaveDictionary();
			BlobSaveList members = new BlobSaveList();
			foreach (BaseLeaderboardMember member in Members)
			{
				members.Add(member.PlayerId + ":" + member.Rank + ":" + member.Score);
			}
			data.Add("timestamp", Timestamp);
			data.Add("league", LeagueId ?? string.Empty);
			data.Add("leagueChange", LeagueChange);
			data.Add("members", members);
			return data;
		}

		public static LeaderboardSnapshot FromBlobData(Dictionary<string, object> data)
		{
			LeaderboardSnapshot snapshot = new LeaderboardSnapshot { Timestamp = Convert.ToInt64(data["timestamp"]), LeagueId = data["league"] as string, LeagueChange = Convert.ToInt32(data["leagueChange"]) };
			foreach (object member in (List<object>)data["members"])
			{
				string[] parts = ((string)member).Split(':');
				snapshot.Members.Add(new RealLeaderboardMember { PlayerId = parts[0], Rank = int.Parse(parts[1]), Score = int.Parse(parts[2]) });
			}
			return snapshot;
		}
	}

	private readonly List<LeaderboardSnapshot> _snapshots = new List<LeaderboardSnapshot>();
	private int _rank = -1;

	public PeriodicLeaderboard(ProtoPeriodicLeaderboard protoData) : base(protoData)
	{
	}

	public ProtoPeriodicLeaderboard ProtoPeriodic
	{
		get { return (ProtoPeriodicLeaderboard)ProtoData; }
	}

	/// <summary>The start of the period the server's clock is in.</summary>
	public long StartTimestamp
	{
		get { return PeriodStart(NetStatus.GetServerAuthoritativeTime(Id)); }
	}

	public long PeriodStart(long time)
	{
		long start = ProtoPeriodic.startDateTimestamp;
		int period = ProtoPeriodic.periodSeconds;
		return period <= 0 ? start : start + (time - start) / period * period;
	}

	/// <summary>The player's zero-based rank as last read, or -1; refresh reads it again first.</summary>
	public int GetCurrentRank(bool refresh)
	{
		if (refresh)
		{
			ReadScores(0, 1, null);
		}
		return _rank;
	}

	/// <summary>Posts the player's score in the current period.</summary>
	public void PostScore(int score)
	{
		LeaderboardsV2.SetScore(ServerKey, score, delegate(LeaderboardsV2.CallbackArgs<GetScoresForPlayerData> args)
		{
			ReadRank(args);
			LeaderboardManager.RaiseLeaderboardScoresUpdated(this);
		});
	}

	/// <summary>
	/// Snapshots the period that started at periodStart (0 for the current one) with the league the
	/// player played it in; answers whether the service answered.
	/// </summary>
	public bool TakeSnapshot(long periodStart, string leagueId, Func<int, int> leagueChangeForRank)
	{
		int periodOffset = ProtoPeriodic.periodSeconds <= 0 || periodStart == 0 ? 0 : (int)((periodStart - StartTimestamp) / ProtoPeriodic.periodSeconds);
		LeaderboardSnapshot snapshot = null;
		ReadScores(periodOffset, SnapshotSize, delegate(List<LeaderboardPlayerData> top)
		{
			snapshot = new LeaderboardSnapshot { Timestamp = periodStart, LeagueId = leagueId };
			snapshot.Members.AddRange(top.Select(p => (BaseLeaderboardMember)new RealLeaderboardMember { PlayerId = p.PlayerId, Rank = p.Rank, Score = (int)p.Score }));
			if (snapshot.GetPlayerMember() == null && _rank >= 0)
			{
				snapshot.Members.Add(new RealLeaderboardMember { PlayerId = SVGameManager.PlayerIDString, Rank = _rank });
			}
			snapshot.LeagueChange = _rank < 0 ? 0 : leagueChangeForRank(_rank);
		});
		if (snapshot == null)
		{
			return false;
		}
		_snapshots.RemoveAll(s => s.Timestamp == periodStart);
		_snapshots.Add(snapshot);
		return true;
	}

	/// <summary>The snapshot of the period that started then, or with 0 the last one taken.</summary>
	public LeaderboardSnapshot GetLeaderboardSnapshotFromTimestamp(long timestamp)
	{
		return timestamp == 0 ? _snapshots.LastOrDefault() : _snapshots.FirstOrDefault(s => s.Timestamp == timestamp);
	}

	/// <summary>Reads the player's rank in the period, and the top count members when asked.</summary>
	private void ReadScores(int periodOffset, int count, Action<List<LeaderboardPlayerData>> onTop)
	{
		LeaderboardsV2.GetScoresForPlayer(SVGameManager.PlayerIDString, ServerKey, null, 0, 1, null, true, false, periodOffset, false, ReadRank);
		if (onTop != null)
		{
			LeaderboardsV2.GetScoresForPlayer(SVGameManager.PlayerIDString, ServerKey, 0, 0, count, null, true, false, periodOffset, false, delegate(LeaderboardsV2.CallbackArgs<GetScoresForPlayerData> args)
			{
				if (args.Result == LeaderboardsV2.Result.Success)
				{
					onTop(args.ResponseContainer.Data.PlayerData);
				}
			});
		}
	}

	private void ReadRank(LeaderboardsV2.CallbackArgs<GetScoresForPlayerData> args)
	{
		if (args.Result == LeaderboardsV2.Result.Success)
		{
			LeaderboardPlayerData player = args.ResponseContainer.Data.PlayerData.FirstOrDefault(p => p.PlayerId == SVGameManager.PlayerIDString);
			_rank = player == null ? -1 : player.Rank;
		}
	}

	public BlobSaveList GetBlobDataToSave()
	{
		BlobSaveList snapshots = new BlobSaveList();
		foreach (LeaderboardSnapshot snapshot in _snapshots)
		{
			snapshots.Add(snapshot.GetBlobDataToSave());
		}
		return snapshots;
	}

	public void RestoreFromBlobData(List<object> snapshots)
	{
		_snapshots.Clear();
		foreach (object snapshot in snapshots)
		{
			_snapshots.Add(LeaderboardSnapshot.FromBlobData((Dictionary<string, object>)snapshot));
		}
	}
}
