using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using Legacy.Wellezo.Dravalin.GuildsV2;
using Legacy.Wellezo.Dravalin.ZMiniJSON;

/// <summary>
/// The player's co-op (beach club): the club they are in as the guilds service last answered it,
/// joining, the club lists the views browse, the club chat, the helping hands' cooldowns (kept in
/// the player's save) and the events the club views and the cruise ship follow.
/// Started by the game's start, which refreshes it once the game has loaded.
/// </summary>
public static class AllianceManager
{
	/// <summary>The flag that counts how often the recommended co-ops card was shown.</summary>
	public const string TimesSeenRecommendedCoopGemMOTD = "TimesSeenRecommendedCoopGemMOTD";

	/// <summary>The most members a club can have.</summary>
	public const int MaximumMembersPerAlliance = 30;

	/// <summary>The number of helping hands a player can send.</summary>
	public const int kNumEdicts = 3;

	private const string kEligibilityLevelSetting = "AllianceEligibilityLevel";
	private const string kEdictCooldownSetting = "AllianceEdictCooldownSeconds";

	private static readonly SaveData s_save = new SaveData();

	/// <summary>The player's role in their club as the last refresh answered it.</summary>
	private static string s_localRole;

	/// <summary>The closed clubs the player asked to join.</summary>
	private static readonly HashSet<string> s_requested = new HashSet<string>();

	public static AllianceInfo CurrentAlliance { get; private set; }

	public static bool InAlliance
	{
		get { return CurrentAlliance != null; }
	}

	/// <summary>Whether the service has answered which club the player is in since the start.</summary>
	public static bool IsAllianceInitialized { get; private set; }

	/// <summary>Asks the club views to poll the service again at their next update.</summary>
	public static bool forcePollRequest;

	/// <summary>When each helping hand can be sent again (unix seconds), kept in the player's save.</summary>
	public static long[] EdictAvailableTimes = new long[kNumEdicts];

	/// <summary>Raised when the player is in a club: its id, and whether the player leads it.</summary>
	public static event Action<string, bool> AllianceJoin;

	/// <summary>Raised when the player is no longer in the club of the id.</summary>
	public static event Action<string> AllianceQuit;
	public static event Action AllianceInitialized;
	public static event Action CurrentAllianceChanged;
	public static event Action RequestAccepted;
	public static event AllianceResultCallback PromotedToLeader;
	public static event AllianceResultCallback DemotedToMember;
	public static event Action KickedFromAlliance;

	/// <summary>The level from which a player can join a club.</summary>
	public static int AllianceEligibilityLevel
	{
		get { return SVProtoDatabase.GetSettingOrDefault(kEligibilityLevelSetting, 1); }
	}

	public static bool IsUnlocked
	{
		get { return SVLevelManager.Instance != null && SVLevelManager.Instance.Level >= AllianceEligibilityLevel; }
	}

	/// <summary>How long a sent helping hand takes to come back.</summary>
	public static long AllianceEdictCooldownSeconds
	{
		get { return SVProtoDatabase.GetSettingOrDefault(kEdictCooldownSetting, 3600); }
	}

	/// <summary>Called by the game's start: keeps the helping hands in the save and refreshes once the game has loaded.</summary>
	public static void Initialize()
	{
		CurrentAlliance = null;
		s_localRole = null;
		s_requested.Clear();
		IsAllianceInitialized = false;
		EdictAvailableTimes = new long[kNumEdicts];
		GuildOfTheMoment = null;
		SVGameManager.Instance.RegisterComponentForUserBlob(s_save);
		SVEngineNotifications.GameDidLoad -= OnGameDidLoad;
		SVEngineNotifications.GameDidLoad += OnGameDidLoad;
	}

	private static void OnGameDidLoad()
	{
		Refresh(null);
	}

	/// <summary>
	/// Asks the service which club the player is in. A club that is gone without the player
	/// leaving it means they were kicked; a closed club they asked to join, that a leader accepted.
	/// </summary>
	public static void Refresh(AllianceResultCallback callback)
	{
		GuildsService.GetMine(delegate (CallbackArgs<FullGuildDataModel> result)
		{
			if (result.Result != Result.NetworkFail)
			{
				FullGuildDataModel mine = result.ResponseContainer.Data;
				bool kicked = CurrentAlliance != null && (mine == null || mine.Guild.GuildId != CurrentAlliance.Id);
				if (mine != null && CurrentAlliance != null && mine.Guild.GuildId == CurrentAlliance.Id)
				{
					CurrentAlliance.Update(mine);
					bool wasLeader = s_localRole == AllianceMemberInfo.RoleLeader;
					s_localRole = CurrentAlliance.LocalPlayer != null ? CurrentAlliance.LocalPlayer.Role : null;
					if (!wasLeader && CurrentAlliance.LocalPlayerIsLeader && PromotedToLeader != null)
					{
						PromotedToLeader(result);
					}
					else if (wasLeader && !CurrentAlliance.LocalPlayerIsLeader && DemotedToMember != null)
					{
						DemotedToMember(result);
					}
				}
				else if (mine == null)
				{
					SetCurrentAlliance(null, kicked);
				}
				else
				{
					AllianceInfo joined = new AllianceInfo(mine);
					StoreMemberSummary(joined);
					SetCurrentAlliance(joined, kicked);
					if (s_requested.Remove(joined.Id))
					{
						RequestAccepted?.Invoke();
					}
				}
				if (CurrentAlliance != null)
				{
					StoreMemberSummary(CurrentAlliance);
				}
				if (!IsAllianceInitialized)
				{
					IsAllianceInitialized = true;
					AllianceInitialized?.Invoke();
				}
			}
			callback?.Invoke(result);
		});
	}

	/// <summary>Stores the player's matchmaking buckets in their member summary, for the club's medians.</summary>
	private static void StoreMemberSummary(AllianceInfo alliance)
	{
		var summary = new Dictionary<string, object>
		{
			{ MatchmakingHelper.Buckets.getMADBucketKey, MatchmakingHelper.Buckets.GetCurrentMADBucket() },
			{ MatchmakingHelper.Buckets.getLoginsBucketKey, MatchmakingHelper.Buckets.GetCurrentLoginsBucket() },
			{ MatchmakingHelper.Buckets.getLevelBucketKey, MatchmakingHelper.Buckets.GetCurrentLevelBucket() }
		};
		AllianceMemberInfo local = alliance.LocalPlayer;
		if (local == null || summary.All(v => local.GetBucket(v.Key) == (int)v.Value))
		{
			return;
		}
		GuildsService.SetMemberValues(alliance.Id, summary, null, delegate (CallbackArgs<GuildDataModel> result)
		{
			if (result.Result == Result.Success)
			{
				alliance.RefreshMembers(null);
			}
		});
	}

	/// <summary>The cruise orders the player completed, as last sent to the club.</summary>
	public static int CruiseOrdersCompleted { get; private set; }

	/// <summary>Tells the club how many cruise orders the player completed: kept in the member's summary.</summary>
	public static void UpdatePlayerCruiseShipOrdersCompleted(int completed, Action<CallbackArgs> callback)
	{
		CruiseOrdersCompleted = completed;
		if (CurrentAlliance == null)
		{
			callback?.Invoke(new CallbackArgs("NOT_A_MEMBER"));
			return;
		}
		AllianceMemberInfo me = CurrentAlliance.LocalPlayer;
		var summary = me != null && me.Summary != null ? new Dictionary<string, object>(me.Summary) : new Dictionary<string, object>();
		summary[AllianceMemberInfo.CruiseOrdersKey] = completed;
		GuildsService.SetMemberValues(CurrentAlliance.Id, summary, null, result => callback?.Invoke(result));
	}

	/// <summary>Stores the club's medians of its members' buckets, stamped now.</summary>
	public static void UpdateAllianceMedianPlayerValueBuckets(int madBucket, int loginBucket, int levelBucket, Action<CallbackArgs<GuildDataModel>> callback)
	{
		if (CurrentAlliance == null)
		{
			callback?.Invoke(new CallbackArgs<GuildDataModel>("NOT_A_MEMBER", null));
			return;
		}
		GuildsService.SetMemberValues(CurrentAlliance.Id, null, new[] { madBucket, loginBucket, levelBucket }, delegate (CallbackArgs<GuildDataModel> result)
		{
			if (result.Result == Result.Success && CurrentAlliance != null)
			{
				CurrentAlliance.Refresh(null);
			}
			callback?.Invoke(result);
		});
	}

	/// <summary>Makes the club the player's, raising the join, quit (and kicked) and changed events.</summary>
	public static void SetCurrentAlliance(AllianceInfo alliance, bool kicked)
	{
		AllianceInfo before = CurrentAlliance;
		CurrentAlliance = alliance;
		s_localRole = alliance != null && alliance.LocalPlayer != null ? alliance.LocalPlayer.Role : null;
		if (before != null)
		{
			AllianceQuit?.Invoke(before.Id);
			if (kicked)
			{
				KickedFromAlliance?.Invoke();
			}
		}
		if (alliance != null)
		{
			AllianceJoin?.Invoke(alliance.Id, alliance.LocalPlayerIsLeader);
		}
		if (before != alliance)
		{
			CurrentAllianceChanged?.Invoke();
		}
	}

	/// <summary>Joins the club (or asks to join a closed one); on joining, the club becomes the player's.</summary>
	public static void JoinAlliance(AllianceInfo alliance, Action<CallbackArgs<GuildMembersDataModel>> callback)
	{
		GuildsService.Join(alliance.Id, SVLevelManager.Instance.Level, delegate (CallbackArgs<GuildMembersDataModel> result)
		{
			if (result.ResponseCodeAsEnum == ResultCode.REQUEST_JOIN_OPEN_GUILD_SUCCEEDED || result.ResponseCodeAsEnum == ResultCode.REQUEST_JOIN_INVITE_ACCEPTED)
			{
				StatManager.Instance.TrackCount("game_actions", "beach_club", "join_co-op", alliance.Id, 1);
				Refresh(delegate
				{
					callback?.Invoke(result);
				});
				return;
			}
			if (result.ResponseCodeAsEnum == ResultCode.REQUEST_JOIN_CLOSED_GUILD_SUCCEEDED)
			{
				s_requested.Add(alliance.Id);
			}
			callback?.Invoke(result);
		});
	}

	/// <summary>
	/// The clubs the finder suggests for the player (by the matchmaking settings: invite status,
	/// the player's language and level, members in range, nearest to the player's buckets by the
	/// weights), at most count of them; but the player's own club with excludeCurrentAlliance.
	/// </summary>
	public static void RecommendedAlliances(int count, Action<bool, List<AllianceInfo>> callback, bool excludeCurrentAlliance)
	{
		FinderV2.Guild.RecommendedCoOps(MatchmakingHelper.Buckets.GetCurrentMADBucket(), MatchmakingHelper.Buckets.GetCurrentLoginsBucket(), MatchmakingHelper.Buckets.GetCurrentLevelBucket(),
			MatchmakingHelper.Weights.MADBucketWeight, MatchmakingHelper.Weights.LoginsBucketWeight, MatchmakingHelper.Weights.LevelBucketWeight, SVLevelManager.Instance.Level,
			MatchmakingHelper.Recommended.guildInviteStatus, ZLocManager.Instance.Locale, MatchmakingHelper.Recommended.minimumNumberOfMembers, MatchmakingHelper.Recommended.maximumNumberOfMembers, count,
			excludeCurrentAlliance && CurrentAlliance != null ? CurrentAlliance.Id : string.Empty, delegate (bool success, List<FullGuildDataModel> found)
		{
			callback?.Invoke(success, success ? found.Select(g => new AllianceInfo(g)).ToList() : null);
		});
	}

	/// <summary>The club shown as the club of the moment: the first featured club.</summary>
	public static GuildDataModel GuildOfTheMoment;

	/// <summary>
	/// The open clubs with room that the player may join (their level is enough), but the player's own
	/// club, at most count of them; the first becomes the club of the moment when there is none or
	/// it is not among them (the first visit's sample club). With no club found and none held, the
	/// club of the moment is the first sample club, as on the first visit.
	/// </summary>
	public static void FeaturedAlliances(int count, Action<bool, List<AllianceInfo>> callback)
	{
		string ownId = CurrentAlliance != null ? CurrentAlliance.Id : null;
		int level = SVLevelManager.Instance.Level;
		Search(g => g.Guild.InviteStatus == GuildInviteStatus.OPEN && g.Guild.MemberCount < MaximumMembersPerAlliance && g.Guild.LevelRequirement <= level && g.Guild.GuildId != ownId, 0, count, delegate (CallbackArgs result, List<AllianceInfo> found)
		{
			bool success = result.Result == Result.Success;
			if (success && found.Count > 0 && (GuildOfTheMoment == null || !found.Exists(a => a.Id == GuildOfTheMoment.GuildId)))
			{
				GuildOfTheMoment = found[0].GetGuildDataModel();
			}
			if (GuildOfTheMoment == null)
			{
				GuildOfTheMoment = FirstSampleClub();
			}
			callback(success, found);
		});
	}

	/// <summary>The first of the sample clubs that the first visit's featured tab shows (DummyData/guildDummyData).</summary>
	private static GuildDataModel FirstSampleClub()
	{
		var sample = Json.Deserialize(SVAssetManager.Load<UnityEngine.TextAsset>("DummyData/guildDummyData").ToString()) as Dictionary<string, object>;
		var match = ((sample["data"] as Dictionary<string, object>)["matches"] as List<object>)[0] as Dictionary<string, object>;
		var guild = new GuildDataModel();
		guild.LoadJson(match["guild"]);
		return guild;
	}

	/// <summary>The clubs whose name matches the pattern ("*" for all), a page at a time.</summary>
	public static void BrowseByKnights(string namePattern, int offset, int limit, GetAllianceListCallback callback)
	{
		Search(g => namePattern == "*" || g.Guild.Name.IndexOf(namePattern, StringComparison.OrdinalIgnoreCase) >= 0, offset, limit, callback);
	}

	/// <summary>
	/// The clubs a search asks for, a page at a time: their name holds the text (any for an empty
	/// one), their members are within the range, their language is the locale's (any for null),
	/// they are open when isPublic (open or closed otherwise), their members' weekly points average
	/// at least averageWRR, and their members' median level is in the bucket of averageLevel (any for 0).
	/// </summary>
	public static void SearchAlliances(string name, int minMembers, int maxMembers, int averageLevel, int averageWRR, string locale, bool isPublic, int offset, int limit, GetAllianceListCallback callback)
	{
		int levelBucket = MatchmakingHelper.Buckets.GetCurrentBucket(MatchmakingHelper.Buckets.GetLevelBuckets(), averageLevel);
		Search(g => (string.IsNullOrEmpty(name) || g.Guild.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
			&& g.Guild.MemberCount >= minMembers && g.Guild.MemberCount <= maxMembers
			&& (locale == null || g.Guild.Language == locale)
			&& (!isPublic || g.Guild.InviteStatus == GuildInviteStatus.OPEN)
			&& (g.Guild.MemberCount == 0 ? 0 : g.Guild.WcpPrevPts / g.Guild.MemberCount) >= averageWRR
			&& (averageLevel == 0 || g.Guild.MedianMemberLevelBucket == levelBucket), offset, limit, callback);
	}

	private static void Search(Func<FullGuildDataModel, bool> filter, int offset, int limit, GetAllianceListCallback callback)
	{
		GuildsService.Search(filter, offset, limit, delegate (CallbackArgs result, List<FullGuildDataModel> found)
		{
			callback(result, found == null ? null : found.Select(g => new AllianceInfo(g)).ToList());
		});
	}

	/// <summary>
	/// Sends the message to the club's chat as this player, with their name, level and role; the
	/// callback says whether the messaging connection took it.
	/// </summary>
	public static void SendCustomMessageToChat(string guildId, AllianceChatMessage message, Action<bool> callback)
	{
		Friend player = SocialManager.Instance.PlayerAsFriend;
		AllianceMemberInfo member = CurrentAlliance != null && CurrentAlliance.Id == guildId ? CurrentAlliance.LocalPlayer : null;
		message.Body["playerName"] = player.FarmName ?? string.Empty;
		message.Body["level"] = player.Level;
		message.Body["role"] = member != null ? member.Role : "MEMBER";
		bool sent = SVConversationInfo.Get(guildId + "_chat").Send(message.Body);
		callback?.Invoke(sent);
	}

	/// <summary>Opens the community dialog on the club's chat.</summary>
	public static void GotoClubChat()
	{
		if (!InAlliance)
		{
			return;
		}
		SVDialog prefab = SVUIManager.Instance.GetCustomDialogPrefab<CommunityDialog>();
		prefab.GetComponent<CommunityDialog>().SetDefaultTab("chat");
		SVUIManager.Instance.QueueOrOpenDialog(prefab, false);
	}

	/// <summary>Goes to the club's chat a frame later, once the dialogs that joined are closed.</summary>
	public static IEnumerator DelayedGotoChat()
	{
		yield return null;
		GotoClubChat();
	}

	/// <summary>The flag set once the player has opened the club dialog and seen its introduction.</summary>
	private const string kSeenIntroFlag = "SeenAllianceIntroOpt";
	private const string kCreationCostSetting = "AllianceCreationCost";

	/// <summary>The building of the beach club on the farm.</summary>
	public const string BeachClubBuildingId = "beach_club";

	/// <summary>Whether the club dialog shows its introduction (the first time it opens).</summary>
	public static bool showFTUEAlliance;

	/// <summary>Whether the club introduction has been seen, so it does not show again.</summary>
	public static bool IsAllianceOptIntroNotActive()
	{
		return InventoryHelper.GetFlag(kSeenIntroFlag) > 0;
	}

	/// <summary>What creating a club costs, in the common currency.</summary>
	public static int AllianceCreationCost
	{
		get { return SVProtoDatabase.GetSettingOrDefault(kCreationCostSetting, 0); }
	}

	/// <summary>The items (the common currency) paid to create a club.</summary>
	public static KeyValuePair<string, int>[] AllianceCreationRequirements
	{
		get { return new[] { new KeyValuePair<string, int>(GameProtoDatabase.GetSoftCostCurrencyName(), AllianceCreationCost) }; }
	}

	/// <summary>Tells the player the service refused: the text of the error's code.</summary>
	public static void ShowErrorDialog(string errorCode)
	{
		SVGenericDialog.OpenLocalized("AllianceError_Title", "AllianceError_" + errorCode, "AllianceCommon_OK");
	}

	public static void ShowErrorResultDialog(ResultCode code)
	{
		ShowErrorDialog(code.ToString());
	}

	/// <summary>The beach club's building on the farm, or null.</summary>
	public static UnityEngine.GameObject GetBeachClubGO()
	{
		SVDataScript club = UnityEngine.Object.FindObjectsOfType<SVDataScript>().FirstOrDefault(d => d.Data != null && d.Data.id == BeachClubBuildingId);
		return club == null ? null : club.gameObject;
	}

	/// <summary>
	/// Opens the club dialog on the view (on the club of guildId when given), or, below the level
	/// clubs unlock at, the dialog that says at which level they unlock.
	/// </summary>
	public static void OpenManagerOrLockedDialog(bool closeOtherDialogs, string guildId, BeachClubDialog.ViewState view)
	{
		if (closeOtherDialogs)
		{
			SVUIManager.Instance.CloseAllDialogs();
		}
		if (!IsUnlocked)
		{
			SVGenericDialog.OpenLocalizedWithReplacements("AllianceLocked_Title", "AllianceLocked_Body", "AllianceCommon_OK", new Dictionary<string, object> { { "level", AllianceEligibilityLevel } });
			return;
		}
		AllianceInfo.GetInfoFromServerCached(guildId, delegate (AllianceInfo alliance)
		{
			SVUIManager.Instance.OpenCustomDialog<BeachClubDialog>().InitializeWithView(null, view, alliance);
		});
	}

	/// <summary>The helping hands' cooldowns, in the player's save.</summary>
	private class SaveData : IUserBlobCallbacks2
	{
		public void Awake()
		{
		}

		public BlobSaveDictionary GetBlobDataToSave()
		{
			var data = new BlobSaveDictionary();
			data.Add("edictAvailableTimes", string.Join(",", EdictAvailableTimes));
			return data;
		}

		public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
		{
			string[] times = membersAndValues.GetOrDefault("edictAvailableTimes", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < times.Length && i < EdictAvailableTimes.Length; i++)
			{
				EdictAvailableTimes[i] = long.Parse(times[i]);
			}
		}
	}
}
