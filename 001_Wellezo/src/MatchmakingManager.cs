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

	/// <summary>Whether the settings turn the collection of the players' matchmaking values on.</summary>
	public static bool IsMatchmakingDataCollectionOn()
	{
		ProtoMatchmaking settings = GetMatchmakingSettings();
		return settings != null && string.Equals(settings.masterOnOff, "on", System.StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>Whether the player was in a co-op when matchmaking ramped up, from the settings' flag.</summary>
	public static ProtoUser.MMRAMPED getInCoOpWhenMatchmakingRampedState()
	{
		return (ProtoUser.MMRAMPED)InventoryHelper.GetFlag(RampedStateFlag);
	}

	public static void setInCoOpWhenMatchmakingRampedState(bool inCoOp)
	{
		InventoryHelper.SetFlag(RampedStateFlag, (int)(inCoOp ? ProtoUser.MMRAMPED.IN_COOP : ProtoUser.MMRAMPED.NOT_IN_COOP));
	}

	private static string RampedStateFlag
	{
		get
		{
			ProtoMatchmaking settings = GetMatchmakingSettings();
			return settings != null && !string.IsNullOrEmpty(settings.coOpStateDuringRampFlag) ? settings.coOpStateDuringRampFlag : "MatchmakingRampedCoOpState";
		}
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
