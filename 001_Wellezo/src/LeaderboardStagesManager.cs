using System.Collections.Generic;

/// <summary>
/// The leaderboard stages of the shipped leaderboard events, one per ProtoLeaderboard, made when
/// first asked for.
/// </summary>
public class LeaderboardStagesManager
{
	private static LeaderboardStagesManager _instance;

	private readonly Dictionary<string, LeaderboardStage> _stages = new Dictionary<string, LeaderboardStage>();

	public static LeaderboardStagesManager Instance
	{
		get
		{
			if (_instance == null || SVGameManager.Instance == null || _instance._game != SVGameManager.Instance)
			{
				_instance = new LeaderboardStagesManager { _game = SVGameManager.Instance };
			}
			return _instance;
		}
	}

	private SVGameManager _game;

	/// <summary>The stage of that leaderboard, or null when the data has none.</summary>
	public LeaderboardStage GetLeaderboardStage(string leaderboardId)
	{
		LeaderboardStage stage;
		if (!_stages.TryGetValue(leaderboardId, out stage))
		{
			ProtoLeaderboard proto = SVProtoDatabase.GetDataByTypeAndId<ProtoLeaderboard>(leaderboardId);
			if (proto == null)
			{
				return null;
			}
			_stages[leaderboardId] = stage = new LeaderboardStage(proto);
		}
		return stage;
	}

	public List<LeaderboardStage> GetLeaderboardStages()
	{
		return new List<LeaderboardStage>(_stages.Values);
	}
}
