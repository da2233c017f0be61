using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin;

/// <summary>
/// Co-op matchmaking: its settings in the game data, and the player's document at the finder
/// service (level, engagement buckets and when they were taken), stored once the game has loaded
/// so that clubs can be matched to the player. Started by the game's start.
/// </summary>
public static class MatchmakingManager
{
	/// <summary>The finder index that holds the players' documents.</summary>
	public const string PlayersIndex = "players";

	/// <summary>The player's document as the finder last stored it, or null.</summary>
	public static FinderPlayerDataModel PlayerDocument { get; private set; }

	public static ProtoMatchmaking GetMatchmakingSettings()
	{
		return SVProtoDatabase.GetDataByType<ProtoMatchmaking>(true).Values.FirstOrDefault();
	}

	public static void Initialize()
	{
		PlayerDocument = null;
		SVEngineNotifications.GameDidLoad -= StorePlayerDocument;
		SVEngineNotifications.GameDidLoad += StorePlayerDocument;
	}

	/// <summary>Stores the player's level and buckets in their finder document.</summary>
	public static void StorePlayerDocument()
	{
		var data = new Dictionary<string, object>
		{
			{ "playerId", SVGameManager.PlayerIDString },
			{ "level", SVLevelManager.Instance.Level },
			{ MatchmakingHelper.Buckets.getMADBucketKey, MatchmakingHelper.Buckets.GetCurrentMADBucket() },
			{ MatchmakingHelper.Buckets.getLoginsBucketKey, MatchmakingHelper.Buckets.GetCurrentLoginsBucket() },
			{ MatchmakingHelper.Buckets.getLevelBucketKey, MatchmakingHelper.Buckets.GetCurrentLevelBucket() },
			{ MatchmakingHelper.Buckets.getTimestampKey, NetStatus.ServerTime }
		};
		int version = PlayerDocument != null && PlayerDocument.version.HasValue ? PlayerDocument.version.Value : 0;
		FinderV2.FinderAccessor.CreateOrUpdateDocument(PlayersIndex, SVGameManager.PlayerIDString, version, data, delegate (bool success, FinderPlayerDataModel document)
		{
			if (success)
			{
				PlayerDocument = document;
			}
		});
	}
}
