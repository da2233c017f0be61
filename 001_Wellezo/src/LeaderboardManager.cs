using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The periodic leaderboards of the game data and the player's league: the leaderboards are made
/// when first asked for, and their snapshots and the league are kept in the save. A league change
/// moves the player to the league its data names for a promotion or a demotion.
/// </summary>
public class LeaderboardManager : MonoBehaviour, IUserBlobCallbacks2
{
	public static LeaderboardManager Instance { get; private set; }

	public static event Action OnLeaderboardsInitialized;
	public static event Action<string, AbstractLeaderboard> OnLeaderboardScoresUpdated;
	public static event Action<string, AbstractLeaderboard> OnLeaderboardUnlocked;
	public static event Action<string, AbstractLeaderboard> OnLeaderboardStarted;

	private readonly Dictionary<string, PeriodicLeaderboard> _leaderboards = new Dictionary<string, PeriodicLeaderboard>();
	private Dictionary<string, object> _savedLeaderboards;

	/// <summary>Whether the game data has leagues.</summary>
	public static bool areLeaguesEnabled
	{
		get { return SVProtoDatabase.GetDataByType<ProtoRealLeague>(true).Count > 0; }
	}

	public bool IsInitialized { get; private set; }

	/// <summary>
	/// The player's league: from the start, the league no demotion leads down from, among the
	/// players' leaderboards' leagues (the clubs' cruise leagues are not the player's).
	/// </summary>
	public string CurrentLeagueId { get; private set; }

	public void Awake()
	{
		Instance = this;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void Start()
	{
		if (string.IsNullOrEmpty(CurrentLeagueId))
		{
			HashSet<string> playerLeagues = new HashSet<string>(SVProtoDatabase.GetDataByType<ProtoRealLeaderboard>(true).Values.Where(b => b.leagueProtoIds != null).SelectMany(b => b.leagueProtoIds));
			ProtoRealLeague bottom = SVProtoDatabase.GetDataByType<ProtoRealLeague>(true).Values.OrderBy(l => l.id).FirstOrDefault(l => string.IsNullOrEmpty(l.demoteToLeague) && playerLeagues.Contains(l.id));
			CurrentLeagueId = bottom == null ? null : bottom.id;
		}
		IsInitialized = true;
		if (OnLeaderboardsInitialized != null)
		{
			OnLeaderboardsInitialized();
		}
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>The periodic leaderboard of that id, or null when the data has none.</summary>
	public PeriodicLeaderboard GetLeaderboard(string id)
	{
		PeriodicLeaderboard leaderboard;
		if (!_leaderboards.TryGetValue(id, out leaderboard))
		{
			ProtoPeriodicLeaderboard proto = SVProtoDatabase.GetDataByTypeAndId<ProtoPeriodicLeaderboard>(id);
			if (proto == null)
			{
				return null;
			}
			_leaderboards[id] = leaderboard = new PeriodicLeaderboard(proto);
			object saved;
			if (_savedLeaderboards != null && _savedLeaderboards.TryGetValue(id, out saved))
			{
				leaderboard.RestoreFromBlobData((List<object>)saved);
			}
		}
		return leaderboard;
	}

	public ProtoRealLeague CurrentLeague
	{
		get { return string.IsNullOrEmpty(CurrentLeagueId) ? null : SVProtoDatabase.GetDataByTypeAndId<ProtoRealLeague>(CurrentLeagueId); }
	}

	/// <summary>+1 for a rank (zero-based) that promotes in the current league, -1 for one that demotes, else 0.</summary>
	public int GetLeagueChange(int rank)
	{
		ProtoRealLeague league = CurrentLeague;
		if (league == null)
		{
			return 0;
		}
		if (!string.IsNullOrEmpty(league.promoteToLeague) && rank < league.promoteRank)
		{
			return 1;
		}
		if (!string.IsNullOrEmpty(league.demoteToLeague) && league.demoteRank > 0 && rank + 1 >= league.demoteRank)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>Moves the player up or down a league.</summary>
	public void ApplyLeagueChange(int change)
	{
		ProtoRealLeague league = CurrentLeague;
		if (league != null && change != 0)
		{
			CurrentLeagueId = change > 0 ? league.promoteToLeague : league.demoteToLeague;
			SVGameManager.RequestSaveUserBlob();
		}
	}

	public static void RaiseLeaderboardScoresUpdated(AbstractLeaderboard leaderboard)
	{
		if (OnLeaderboardScoresUpdated != null)
		{
			OnLeaderboardScoresUpdated(leaderboard.Id, leaderboard);
		}
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary data = new BlobSaveDictionary();
		if (_savedLeaderboards != null)
		{
			foreach (string id in _savedLeaderboards.Keys.ToList())
			{
				GetLeaderboard(id);
			}
		}
		BlobSaveDictionary savedLeaderboards = new BlobSaveDictionary();
		foreach (KeyValuePair<string, PeriodicLeaderboard> leaderboard in _leaderboards)
		{
			savedLeaderboards.Add(leaderboard.Key, leaderboard.Value.GetBlobDataToSave());
		}
		data.Add("league", CurrentLeagueId ?? string.Empty);
		data.Add("leaderboards", savedLeaderboards);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		object value;
		if (membersAndValues.TryGetValue("league", out value))
		{
			CurrentLeagueId = value as string;
			_savedLeaderboards = membersAndValues["leaderboards"] as Dictionary<string, object>;
		}
	}
}
