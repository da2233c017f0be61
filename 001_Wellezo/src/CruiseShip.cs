using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;

/// <summary>
/// One cruise of the club: its shipped data and theme, its timestamps, the club's goal and score,
/// the player's claimed and completed orders, and the club and top-contributor leaderboards.
/// </summary>
public class CruiseShip
{
	public const string GUILD_LEADERBOARD = "cruise_guild";
	public const string TOP_CONTRIBUTOR_LEADERBOARD = "cruise_contributor";

	/// <summary>Raised with the cruise's id when the club's happiness changes.</summary>
	public static event Action<string> HappinessUpdated;

	/// <summary>Raised with the cruise's id when the club's top contributors are read again.</summary>
	public static event Action<string> TopContributorsUpdated;

	private long _localGuildScore;

	public CruiseShip(ProtoCruiseShip data)
	{
		Data = data;
		CurrentClaimedOrders = new Dictionary<string, CruiseShipOrderModel>();
		LastNotifiedMilestone = -1;
	}

	public ProtoCruiseShip Data { get; private set; }

	public string Id { get { return Data.id; } }

	public ProtoCruiseShipTheme ThemeData
	{
		get { return _theme ?? SVProtoDatabase.GetDataByTypeAndId<ProtoCruiseShipTheme>(Data.themeId); }
	}
	private ProtoCruiseShipTheme _theme;

	public string ThemeId { get { return Data.themeId; } }

	public long StartTimestamp { get { return Data.startTimestamp; } }

	public long EndTimestamp { get { return Data.startTimestamp + Data.durationSeconds; } }

	/// <summary>The club's happiness goal, from the setting of the cruise's goal.</summary>
	public int Goal { get { return SVProtoDatabase.GetSettingOrDefault("CruiseShipClubGoal", 0); } }

	/// <summary>The club's happiness: the club leaderboard's score once read, with what this player added since.</summary>
	public long GuildScore
	{
		get { return GuildLeaderboard != null && GuildLeaderboard.IsInitialized ? GuildLeaderboard.TargetPlayerScore : _localGuildScore; }
	}

	public int Seed { get { return Math.Abs(Id.GetHashCode()); } }

	public int PersonalGoal { get { return Data.personalGoal; } }

	public int ClaimedCount { get; set; }

	public int CompletedCount { get; set; }

	public Dictionary<string, CruiseShipOrderModel> CurrentClaimedOrders { get; private set; }

	/// <summary>One excursion runs the whole cruise.</summary>
	public int CurrentExcursionIndex { get { return 0; } }

	public long CurrentExcursionEndTimestamp { get { return EndTimestamp; } }

	/// <summary>Seconds until the excursion ends; 0 once it has.</summary>
	public long ExcursionTimeRemaining
	{
		get { return Math.Max(0, CurrentExcursionEndTimestamp - NetStatus.ServerTime); }
	}

	/// <summary>The cruise's one excursion starts with the cruise; after it there is no other.</summary>
	public long NextExcursionStartTimestamp
	{
		get { return NetStatus.ServerTime < StartTimestamp ? StartTimestamp : EndTimestamp; }
	}

	public bool IsExcursionActive
	{
		get { long now = NetStatus.ServerTime; return now >= StartTimestamp && now < EndTimestamp; }
	}

	public SimpleLeaderboardAccessor GuildLeaderboard { get; private set; }

	public SimpleLeaderboardAccessor TopContributorLeaderboard { get; private set; }

	public int TargetGuildLeaderboardRank
	{
		get { return GuildLeaderboard != null && GuildLeaderboard.TargetPlayerData != null ? GuildLeaderboard.TargetPlayerData.Rank + 1 : 0; }
	}

	public string TierID { get { return Data.leaderboardRewardId; } }

	public int LastNotifiedMilestone { get; private set; }

	public void NotifyMilestone(int milestone, string suffix)
	{
		LastNotifiedMilestone = milestone;
		if (milestone >= 0)
		{
			SVAlertManager.AddAlert("CruiseShipMilestone_" + milestone + suffix, "CruiseShip");
		}
	}

	/// <summary>Adds happiness this player gave to the club's score until the leaderboards answer again.</summary>
	public void AddLocalScoreToLeaderboards(int happiness)
	{
		_localGuildScore += happiness;
		if (GuildLeaderboard != null)
		{
			GuildLeaderboard.AddExpectedPoints(happiness);
		}
		if (TopContributorLeaderboard != null)
		{
			TopContributorLeaderboard.AddExpectedPoints(happiness);
		}
		if (HappinessUpdated != null)
		{
			HappinessUpdated(Id);
		}
	}

	/// <summary>The club's score the player last saw, where the club goal's tween starts.</summary>
	public long PreviousCachedScore { get; private set; }

	public void MarkScoreSeen()
	{
		PreviousCachedScore = GuildScore;
	}

	/// <summary>The player's own entry on the club's contributor leaderboard.</summary>
	public LeaderboardPlayerData MyContribution
	{
		get { return TopContributorLeaderboard == null ? null : TopContributorLeaderboard.TargetPlayerData; }
	}

	public List<LeaderboardPlayerData> ShortenedTopContributors
	{
		get { return AllTopContributors.Take(3).ToList(); }
	}

	/// <summary>The club's members who gave happiness in the cruise.</summary>
	public List<LeaderboardPlayerData> ExcursionScores
	{
		get { return AllTopContributors; }
	}

	public bool HasLeaderboards(bool last)
	{
		return GuildLeaderboard != null && TopContributorLeaderboard != null;
	}

	/// <summary>
	/// The club leaderboard ranks the clubs of the cruise; the contributor one the club's members.
	/// Restored from the save, the cruise is read before the guilds service has answered which club
	/// the player is in: the leaderboards are then made once it has.
	/// </summary>
	public void InitializeLeaderboards(bool last)
	{
		AllianceManager.CurrentAllianceChanged -= OnClubKnown;
		if (AllianceManager.CurrentAlliance == null)
		{
			AllianceManager.CurrentAllianceChanged += OnClubKnown;
			return;
		}
		GuildLeaderboard = new SimpleLeaderboardAccessor();
		GuildLeaderboard.Initialize(AllianceManager.CurrentAlliance.Id, GUILD_LEADERBOARD, Id, 30, hasRealPlayers: false);
		TopContributorLeaderboard = new SimpleLeaderboardAccessor();
		TopContributorLeaderboard.Initialize(SVGameManager.PlayerIDString, TOP_CONTRIBUTOR_LEADERBOARD, Id + "_" + AllianceManager.CurrentAlliance.Id, 30);
		SimpleLeaderboardAccessor.OnScoresUpdated += OnScoresUpdated;
	}

	private void OnClubKnown()
	{
		InitializeLeaderboards(false);
	}

	private void OnScoresUpdated(string leaderboard, List<LeaderboardPlayerData> scores)
	{
		if (GuildLeaderboard != null && leaderboard == GuildLeaderboard.LeaderboardName && HappinessUpdated != null)
		{
			HappinessUpdated(Id);
		}
		if (TopContributorLeaderboard != null && leaderboard == TopContributorLeaderboard.LeaderboardName && TopContributorsUpdated != null)
		{
			TopContributorsUpdated(Id);
		}
	}

	public bool AreLeaderboardsInitialized(bool last)
	{
		return HasLeaderboards(last) && GuildLeaderboard.IsInitialized && TopContributorLeaderboard.IsInitialized;
	}

	public void Load(CruiseShip other)
	{
		Data = other.Data;
	}

	public static bool AreEqual(CruiseShip a, CruiseShip b)
	{
		return a != null && b != null && a.Id == b.Id;
	}

	/// <summary>The league groups, lowest first.</summary>
	public enum LeagueGroups
	{
		Bronze,
		Silver,
		Gold,
		Diamond
	}

	/// <summary>The club's league in this cruise (a shipped league id).</summary>
	public string LeagueId { get; set; }

	public ProtoRealLeague getCurrentLeague()
	{
		return SVProtoDatabase.GetDataByTypeAndId<ProtoRealLeague>(LeagueId);
	}

	/// <summary>The league the club goes to by its place: promoted, demoted, or staying.</summary>
	public ProtoRealLeague getNextLeague()
	{
		string state = getLeaguePromotionState();
		ProtoRealLeague league = getCurrentLeague();
		string next = league == null ? null : state == "Promote" ? league.promoteToLeague : state == "Demote" ? league.demoteToLeague : league.id;
		return SVProtoDatabase.GetDataByTypeAndId<ProtoRealLeague>(next) ?? league;
	}

	public string getLeagueCategory()
	{
		ProtoRealLeague league = getCurrentLeague();
		return league == null ? null : league.leagueCategory.ToString();
	}

	/// <summary>The loot table of the current league's reward for the one-based rank.</summary>
	public string getRewardsLootTableIdForRank(int rank)
	{
		ProtoRealLeague league = getCurrentLeague();
		if (league == null || league.rewards == null)
		{
			return null;
		}
		ProtoRealLeagueReward reward = league.rewards.Where(r => r.rank >= rank).OrderBy(r => r.rank).FirstOrDefault();
		return reward == null ? null : reward.lootTableId;
	}

	/// <summary>The league the club is promoted to, or null when it is not promoted.</summary>
	public string getPromoteToLeague()
	{
		ProtoRealLeague league = getCurrentLeague();
		return league != null && getLeaguePromotionState() == "Promote" ? league.promoteToLeague : null;
	}

	public int getPromoteRank()
	{
		ProtoRealLeague league = getCurrentLeague();
		return league == null ? 0 : league.promoteRank;
	}

	public int getDemoteRank()
	{
		ProtoRealLeague league = getCurrentLeague();
		return league == null ? 0 : league.demoteRank;
	}

	public string getLeagueIdentifierCode()
	{
		return getLeagueIdentifierCode(LeagueId);
	}

	public string getLeagueIdentifierCode(string leagueId)
	{
		return leagueId ?? string.Empty;
	}

	public string getLeagueIdentifierName()
	{
		return getLeagueIdentifierName(LeagueId);
	}

	public string getLeagueIdentifierName(string leagueId)
	{
		return Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("Dialogs", leagueId ?? string.Empty);
	}

	/// <summary>"Promote" at or above the league's promote rank, "Demote" at or below its demote rank (counted from the bottom), else "Stay".</summary>
	public string getLeaguePromotionState()
	{
		ProtoRealLeague league = getCurrentLeague();
		int rank = TargetGuildLeaderboardRank;
		if (league == null || rank <= 0 || GuildScore <= 0)
		{
			return "Stay";
		}
		if (!string.IsNullOrEmpty(league.promoteToLeague) && rank <= league.promoteRank)
		{
			return "Promote";
		}
		int clubs = GuildLeaderboard.Scores == null ? 0 : GuildLeaderboard.Scores.Count;
		return !string.IsNullOrEmpty(league.demoteToLeague) && league.demoteRank > 0 && rank > clubs - league.demoteRank ? "Demote" : "Stay";
	}

	public bool IsActive()
	{
		return IsExcursionActive;
	}

	/// <summary>The clubs of the club leaderboard, best first.</summary>
	private List<LeaderboardPlayerData> GuildScores
	{
		get { return GuildLeaderboard == null || GuildLeaderboard.Scores == null ? new List<LeaderboardPlayerData>() : GuildLeaderboard.Scores.OrderBy(s => s.Rank).ToList(); }
	}

	public bool PlacedInTopThreeGuildLeaderboard
	{
		get { return TargetGuildLeaderboardRank > 0 && TargetGuildLeaderboardRank <= 3; }
	}

	public List<LeaderboardPlayerData> TopThreeInPodiumGuildLeaderboard
	{
		get { return GuildScores.Take(3).ToList(); }
	}

	/// <summary>The podium, and the player's club after it when it is not on it.</summary>
	public List<LeaderboardPlayerData> PlayerAndTopThreeGuildLeaderboard
	{
		get
		{
			List<LeaderboardPlayerData> list = TopThreeInPodiumGuildLeaderboard;
			if (!PlacedInTopThreeGuildLeaderboard && GuildLeaderboard != null && GuildLeaderboard.TargetPlayerData != null)
			{
				list.Add(GuildLeaderboard.TargetPlayerData);
			}
			return list;
		}
	}

	/// <summary>The club's members by the happiness they gave, best first.</summary>
	public List<LeaderboardPlayerData> AllTopContributors
	{
		get { return TopContributorLeaderboard == null || TopContributorLeaderboard.Scores == null ? new List<LeaderboardPlayerData>() : TopContributorLeaderboard.Scores.OrderBy(s => s.Rank).ToList(); }
	}

	public void DEBUG_OVERRIDE_THEME(ProtoCruiseShipTheme theme)
	{
		_theme = theme;
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		return new BlobSaveDictionary { { "id", Id }, { "league", LeagueId }, { "claimed", ClaimedCount }, { "completed", CompletedCount }, { "score", _localGuildScore }, { "milestone", LastNotifiedMilestone }, { "seen", PreviousCachedScore } };
	}

	/// <summary>The saved cruise, or null when its data is no longer shipped.</summary>
	public static CruiseShip FromBlobData(Dictionary<string, object> data)
	{
		ProtoCruiseShip proto = data == null ? null : SVProtoDatabase.GetDataByTypeAndId<ProtoCruiseShip>(data.GetOrDefault("id", string.Empty));
		if (proto == null)
		{
			return null;
		}
		var cruise = new CruiseShip(proto);
		cruise.ClaimedCount = data.GetOrDefault("claimed", 0);
		cruise.CompletedCount = data.GetOrDefault("completed", 0);
		cruise._localGuildScore = data.GetOrDefault("score", 0L);
		cruise.LastNotifiedMilestone = data.GetOrDefault("milestone", -1);
		cruise.LeagueId = data.GetOrDefault<string>("league", null);
		cruise.PreviousCachedScore = data.GetOrDefault("seen", 0L);
		return cruise;
	}
}
