using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using UnityEngine;

/// <summary>
/// One stage of a leaderboard event: its leaderboard's data, the score the player earned in it,
/// which it posts to the leaderboards service, and the rank, player count and the players around
/// the player that the service answers. The reward tier follows the rank: the tier with the
/// smallest rank percentile (of 100) above the share of players ranked ahead of the player.
/// </summary>
public class LeaderboardStage
{
	/// <summary>How many players above the player the world leaderboard shows.</summary>
	private const int WorldLeaderboardBefore = 25;
	private const int WorldLeaderboardSize = 50;

	private LeaderboardPlayerData _playerData;

	public event Action OnWorldLeaderboardInitialized;
	public event Action OnFriendLeaderboardInitialized;
	public event Action OnLeaderboardDataUpdated;

	public LeaderboardStage(ProtoLeaderboard protoData)
	{
		this.protoData = protoData;
		finalRank = -1;
	}

	public ProtoLeaderboard protoData { get; private set; }

	public string id
	{
		get { return protoData.id; }
	}

	public long startTime
	{
		get { return protoData.startTime.EvaluateOrDefault(0L); }
	}

	public long endTime
	{
		get { return protoData.endTime.EvaluateOrDefault(0L); }
	}

	/// <summary>The event points the player earned in this stage.</summary>
	public long score { get; private set; }

	/// <summary>The player's zero-based rank as last answered, or -1 before any.</summary>
	public int rank
	{
		get { return _playerData == null ? -1 : _playerData.Rank; }
	}

	public int cardinality { get; private set; }
	public int finalRank { get; set; }
	public int finalCardinality { get; set; }
	public bool finalScoreSynced { get; set; }
	public bool isRewarded { get; private set; }
	public int thresholdCountForTimedOrders { get; set; }

	/// <summary>The personal goal tier the player was put in when the stage started.</summary>
	public string tier { get; set; }

	public List<LeaderboardPlayerData> worldLeaderboard { get; private set; }
	public List<LeaderboardPlayerData> friendLeaderboard { get; private set; }

	public ProtoLeaderboardRewardTier currentRewardTier
	{
		get { return GetRewardTierByRank(rank); }
	}

	public bool HasLeaderboardObject()
	{
		return !string.IsNullOrEmpty(protoData.leaderboardServerKey);
	}

	public LeaderboardPlayerData GetPlayerData()
	{
		return _playerData;
	}

	public ProtoLeaderboardRewardTier GetRewardTierByRank(int rank)
	{
		if (rank < 0 || cardinality <= 0 || protoData.rewardTiers == null)
		{
			return null;
		}
		float ahead = 100f * rank / cardinality;
		ProtoLeaderboardRewardTier found = null;
		foreach (ProtoLeaderboardRewardTier rewardTier in protoData.rewardTiers)
		{
			if (rewardTier.rankPercentile > ahead && (found == null || rewardTier.rankPercentile < found.rankPercentile))
			{
				found = rewardTier;
			}
		}
		return found;
	}

	/// <summary>Adds event points earned in the stage to its score and posts it.</summary>
	public void AddScore(int points)
	{
		score += points;
		SyncScore(false, null, true);
	}

	/// <summary>
	/// Posts the score and reads the player's rank, the player count and, when asked, the world
	/// and friends' leaderboards; a final sync marks the stage's final score as synced and records
	/// the rank and player count it read as the final ones.
	/// </summary>
	public void SyncScore(bool isFinal, Action<bool> onSynced, bool readLeaderboards)
	{
		LeaderboardsV2.SetScore(protoData.LeaderboardServerKey, score, delegate(LeaderboardsV2.CallbackArgs<GetScoresForPlayerData> args)
		{
			bool success = args.Result == LeaderboardsV2.Result.Success;
			if (success)
			{
				Read(args.ResponseContainer.Data);
				if (isFinal)
				{
					finalRank = rank;
					finalCardinality = cardinality;
				}
				finalScoreSynced |= isFinal;
				if (readLeaderboards)
				{
					UpdateNow();
				}
			}
			if (onSynced != null)
			{
				onSynced(success);
			}
		});
	}

	/// <summary>Reads the world leaderboard around the player, and the friends among its players.</summary>
	public void UpdateNow()
	{
		string key = protoData.LeaderboardServerKey;
		LeaderboardsV2.GetScoresForPlayer(SVGameManager.PlayerIDString, key, null, WorldLeaderboardBefore, WorldLeaderboardSize, null, true, false, 0, false, delegate(LeaderboardsV2.CallbackArgs<GetScoresForPlayerData> args)
		{
			if (args.Result == LeaderboardsV2.Result.Success)
			{
				Read(args.ResponseContainer.Data);
				worldLeaderboard = args.ResponseContainer.Data.PlayerData;
				friendLeaderboard = worldLeaderboard.FindAll(p => p.PlayerId == SVGameManager.PlayerIDString || (SocialManager.Instance != null && SocialManager.Instance.GetFriendByPID(p.PlayerId) != null));
				if (OnWorldLeaderboardInitialized != null)
				{
					OnWorldLeaderboardInitialized();
				}
				if (OnFriendLeaderboardInitialized != null)
				{
					OnFriendLeaderboardInitialized();
				}
			}
		});
		if (OnLeaderboardDataUpdated != null)
		{
			OnLeaderboardDataUpdated();
		}
	}

	/// <summary>Drops the leaderboards read before and reads them again.</summary>
	public void ExpireCachedData()
	{
		worldLeaderboard = null;
		friendLeaderboard = null;
		UpdateNow();
	}

	public void GetCardinality(Action<bool, int> onCardinality)
	{
		LeaderboardsV2.GetScoresForPlayer(SVGameManager.PlayerIDString, protoData.LeaderboardServerKey, null, 0, 1, null, true, false, 0, false, delegate(LeaderboardsV2.CallbackArgs<GetScoresForPlayerData> args)
		{
			bool success = args.Result == LeaderboardsV2.Result.Success;
			if (success)
			{
				cardinality = args.ResponseContainer.Data.Cardinality;
			}
			onCardinality(success, cardinality);
		});
	}

	private void Read(GetScoresForPlayerData data)
	{
		cardinality = data.Cardinality;
		LeaderboardPlayerData player = data.PlayerData.Find(p => p.PlayerId == SVGameManager.PlayerIDString);
		if (player != null)
		{
			_playerData = player;
		}
	}

	/// <summary>Grants the loot of the reward tier the rank reaches, once, flying it from the position.</summary>
	public List<BaseReward> SpawnReward(Vector3 position, string source)
	{
		List<BaseReward> rewards = new List<BaseReward>();
		ProtoLeaderboardRewardTier rewardTier = currentRewardTier;
		if (isRewarded || rewardTier == null)
		{
			return rewards;
		}
		isRewarded = true;
		rewards = LootTableManager.Instance.RollRewards(rewardTier.lootTableId);
		foreach (BaseReward reward in rewards)
		{
			if (reward is IDooberableReward)
			{
				(reward as ItemReward).GrantWithDoobers(position, 0.0f, 0, true);
			}
			else if (reward is IGrantableReward)
			{
				(reward as IGrantableReward).Grant(false);
			}
		}
		SVGameManager.RequestSaveUserBlob();
		return rewards;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary data = new BlobSaveDictionary();
		data.Add("score", score);
		data.Add("rank", rank);
		data.Add("cardinality", cardinality);
		data.Add("finalRank", finalRank);
		data.Add("finalCardinality", finalCardinality);
		data.Add("finalScoreSynced", finalScoreSynced);
		data.Add("isRewarded", isRewarded);
		data.Add("tier", tier ?? string.Empty);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> savedData)
	{
		score = Convert.ToInt64(savedData["score"]);
		int savedRank = Convert.ToInt32(savedData["rank"]);
		_playerData = savedRank < 0 ? null : new LeaderboardPlayerData { PlayerId = SVGameManager.PlayerIDString, Leaderboard = protoData.LeaderboardServerKey, Score = score, Rank = savedRank };
		cardinality = Convert.ToInt32(savedData["cardinality"]);
		finalRank = Convert.ToInt32(savedData["finalRank"]);
		finalCardinality = Convert.ToInt32(savedData["finalCardinality"]);
		finalScoreSynced = Convert.ToBoolean(savedData["finalScoreSynced"]);
		isRewarded = Convert.ToBoolean(savedData["isRewarded"]);
		tier = savedData["tier"] as string;
	}
}
