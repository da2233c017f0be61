using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Solid.State;

/// <summary>
/// The weekly challenge: each week the player earns the event's points toward three reward
/// thresholds set for them when the week starts (kept in the save), and the points are their
/// score in the week's tournament. When the week is over the rating rewards of the thresholds
/// reached and the tournament's reward for the player's rank are granted, once, and the next week
/// starts after the cool down. A player whose experiment variant has no thresholds is disabled for
/// good. One machine per shipped ProtoWeeklyChallengeEventV2; the last one made is Instance.
/// </summary>
public class WeeklyChallengeEventV2Manager : EventTypeV2Manager
{
	public enum Trigger
	{
		ActivateForAll,
		StartChallenge,
		EndChallenge,
		EndReward,
		DisableEvent
	}

	/// <summary>Raised with the rating rewards when the player collects them.</summary>
	public static event Action<List<KeyValuePair<string, int>>> OnRewardCollected;

	/// <summary>
	/// The week's tournament: the periodic leaderboard the event points are posted to, the buff
	/// reels, and the payout of the player's rank in the league they played in.
	/// </summary>
	public class WeeklyChallengeTournamentContext
	{
		private const string kNotifTournamentEnd = "WRR_Tournament_Over";

		/// <summary>Raised with the tournament's id and the rewards it paid.</summary>
		public static event Action<string, List<BaseReward>> OnTournamentCollectionComplete;

		private readonly EventContext _event;
		private int _currentScore;

		public WeeklyChallengeTournamentContext(EventContext eventContext, ProtoWeeklyChallengeTournament protoData)
		{
			_event = eventContext;
			ProtoData = protoData;
			ExpireReels();
			AssignLeaderboard();
		}

		public ProtoWeeklyChallengeTournament ProtoData { get; private set; }

		public RewardReel[] Reels { get; private set; }

		public PeriodicLeaderboard Leaderboard { get; private set; }

		/// <summary>The challenge whose tournament was paid, and whose final scores were read.</summary>
		public long PaidChallenge { get; set; }
		public long FinalScoresChallenge { get; set; }

		public bool IsActive
		{
			get { return Leaderboard != null && NetStatus.GetServerAuthoritativeTime(_event.ID) <= _event.ChallengeEndTimestamp; }
		}

		/// <summary>The player's score in the tournament, posted to its leaderboard when set.</summary>
		public int CurrentScore
		{
			get { return _currentScore; }
			set
			{
				_currentScore = value;
				if (Leaderboard != null)
				{
					Leaderboard.PostScore(value);
				}
			}
		}

		public bool NeedsPayout
		{
			get { return _event.ChallengeStartTimestamp > 0 && PaidChallenge != _event.ChallengeStartTimestamp; }
		}

		public bool NeedFinalScores()
		{
			return FinalScoresChallenge != _event.ChallengeStartTimestamp;
		}

		/// <summary>Snapshots the challenge's period with the player's league and its change.</summary>
		public void GetFinalScores()
		{
			LeaderboardManager leagues = LeaderboardManager.Instance;
			if (Leaderboard.TakeSnapshot(Leaderboard.PeriodStart(_event.ChallengeStartTimestamp), leagues.CurrentLeagueId, leagues.GetLeagueChange))
			{
				FinalScoresChallenge = _event.ChallengeStartTimestamp;
			}
		}

		public void CheckInitialize()
		{
			if (Leaderboard == null)
			{
				AssignLeaderboard();
			}
		}

		/// <summary>Binds the tournament to its real leaderboard, or its faux one when there is none.</summary>
		public void AssignLeaderboard()
		{
			if (LeaderboardManager.Instance != null)
			{
				Leaderboard = LeaderboardManager.Instance.GetLeaderboard(ProtoData.realLeaderboardId) ?? LeaderboardManager.Instance.GetLeaderboard(ProtoData.fauxLeaderboardId);
			}
		}

		public void TryScheduleNotifications()
		{
			if (Leaderboard != null && IsActive)
			{
				ScheduleNotifications();
			}
		}

		/// <summary>Reminds the player when the tournament ends.</summary>
		public void ScheduleNotifications()
		{
			LocalNotif.RichNotifType notifType = Legacy.Wellezo.Dravalin.WellezoConstants.LocaleCode.StartsWith("en") ? LocalNotif.RichNotifType.NOT_RICH : LocalNotif.RichNotifType.ONLY_BODY;
			LocalNotificationManager.Instance.SetLocalNotification(new LocalNotif(kNotifTournamentEnd, 2, Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("App", kNotifTournamentEnd), _event.ChallengeEndTimestamp, kNotifTournamentEnd, kNotifTournamentEnd, notifType, notifType, "timer_expiring", "weekly_challenge"));
		}

		/// <summary>A new week's reels.</summary>
		public void ExpireReels()
		{
			Reels = (ProtoData.tournamentBuffReels ?? new ProtoRewardReel[0]).Select(r => new RewardReel(r)).ToArray();
		}

		/// <summary>
		/// Grants the league's reward for the player's final rank and its promotion reward, once,
		/// and moves the player to the league the rank earned.
		/// </summary>
		public void CollectTournamentRewards()
		{
			List<BaseReward> rewards = new List<BaseReward>();
			if (!NeedsPayout)
			{
				return;
			}
			PaidChallenge = _event.ChallengeStartTimestamp;
			PeriodicLeaderboard.LeaderboardSnapshot snapshot = Leaderboard.GetLeaderboardSnapshotFromTimestamp(0);
			BaseLeaderboardMember player = snapshot == null ? null : snapshot.GetPlayerMember();
			ProtoRealLeague league = LeaderboardManager.Instance.CurrentLeague;
			if (player != null && league != null)
			{
				foreach (ProtoRealLeagueReward reward in league.rewards ?? new ProtoRealLeagueReward[0])
				{
					if (reward.rank == player.Rank + 1)
					{
						rewards.AddRange(LootTableManager.Instance.RollRewards(reward.lootTableId));
					}
				}
				if (snapshot.LeagueChange > 0 && !string.IsNullOrEmpty(league.promoteLootTableId))
				{
					rewards.AddRange(LootTableManager.Instance.RollRewards(league.promoteLootTableId));
				}
				LeaderboardManager.Instance.ApplyLeagueChange(snapshot.LeagueChange);
			}
			foreach (BaseReward reward in rewards)
			{
				if (reward is IGrantableReward)
				{
					(reward as IGrantableReward).Grant(false);
				}
			}
			SVGameManager.RequestSaveUserBlob();
			if (OnTournamentCollectionComplete != null)
			{
				OnTournamentCollectionComplete(ProtoData.id, rewards);
			}
		}
	}

	/// <summary>
	/// The challenge's week (its start, end and cool down, and the last time the device's clock
	/// showed, which only moves forward), the player's thresholds, the rating rewards paid, the
	/// score history and the tournament, kept in the save.
	/// </summary>
	public class EventContext : StateMachineContextBase, IEventTypeV2Context
	{
		private int[] _thresholds;
		private WeeklyChallengeTournamentContext _tournament;
		private Dictionary<string, object> _savedTournament;

		public EventContext()
		{
			ChallengeStartTimestamp = -1;
			ChallengeCooldownTimestamp = -1;
			RatingRewardedChallenge = -1;
			History = new WeeklyChallengeEventV2ScoreHistory();
		}

		public EventTypeV2Manager manager { get; set; }
		public ProtoEventV2 ProtoEventV2 { get; set; }
		public long StartTimestamp { get; set; }
		public long EndTimestamp { get; set; }
		public ProtoExpression Requirements { get; set; }
		public ProtoEventV2GemTab[] GemTabs { get; set; }
		public EventV2BonusQuestManager BonusQuestManager { get; set; }

		public ProtoWeeklyChallengeEventV2 ProtoWeeklyChallengeEvent
		{
			get { return ProtoEventV2 as ProtoWeeklyChallengeEventV2; }
		}

		public long ChallengeStartTimestamp { get; set; }
		public long ChallengeEndTimestamp { get; set; }
		public long ChallengeCooldownTimestamp { get; set; }
		public long ChallengeLastTimestamp { get; set; }
		public int TotalCompletions { get; set; }

		/// <summary>The challenge whose rating rewards were paid.</summary>
		public long RatingRewardedChallenge { get; set; }

		public WeeklyChallengeEventV2ScoreHistory History { get; private set; }

		public int[] GetRewardThresholdFromSaveData
		{
			get { return _thresholds; }
		}

		/// <summary>The threshold tuning for the player's variant of its experiment, or null.</summary>
		public ProtoWeeklyChallengeEventV2Threshold Threshold
		{
			get
			{
				ProtoWeeklyChallengeEventV2 proto = ProtoWeeklyChallengeEvent;
				return proto == null || proto.thresholds == null ? null : proto.thresholds.FirstOrDefault(IsPlayersVariant);
			}
		}

		public bool ShouldDisable
		{
			get { return Threshold == null; }
		}

		public WeeklyChallengeTournamentContext Tournament
		{
			get
			{
				ProtoWeeklyChallengeEventV2 proto = ProtoWeeklyChallengeEvent;
				if (_tournament == null && proto != null && proto.tournamentConfigs != null && proto.tournamentConfigs.Length > 0)
				{
					_tournament = new WeeklyChallengeTournamentContext(this, proto.tournamentConfigs[0]);
					if (_savedTournament != null)
					{
						_tournament.PaidChallenge = Convert.ToInt64(_savedTournament["paid"]);
						_tournament.FinalScoresChallenge = Convert.ToInt64(_savedTournament["finalScores"]);
					}
				}
				return _tournament;
			}
		}

		private static bool IsPlayersVariant(string experimentName, int[] variants)
		{
			return string.IsNullOrEmpty(experimentName) || variants == null || variants.Contains(EosManager.Instance.GetExperimentVariantAsInt(experimentName));
		}

		private static bool IsPlayersVariant(ProtoWeeklyChallengeEventV2Threshold threshold)
		{
			return IsPlayersVariant(threshold.experimentName, threshold.variants);
		}

		public int getCurrentEventPoints()
		{
			return InventoryHelper.Currency.GetCount(ProtoWeeklyChallengeEvent.eventPointsItemId);
		}

		/// <summary>The highest threshold index the points reach, or -1.</summary>
		public int getTierAttained()
		{
			int points = getCurrentEventPoints();
			int tier = -1;
			for (int i = 0; _thresholds != null && i < _thresholds.Length; i++)
			{
				if (points >= _thresholds[i])
				{
					tier = i;
				}
			}
			return tier;
		}

		/// <summary>
		/// Starts a new challenge now on the server's clock: the week's times, the event points
		/// back to zero, and the thresholds: the tuning's base value times each tier's multiplier,
		/// raised by the level's percentage (from the min to the max percentage over the level
		/// range).
		/// </summary>
		public void SetRewardThresholdSaveData()
		{
			ProtoWeeklyChallengeEventV2 proto = ProtoWeeklyChallengeEvent;
			ChallengeStartTimestamp = NetStatus.GetServerAuthoritativeTime(ID);
			ChallengeEndTimestamp = ChallengeStartTimestamp + proto.challengeTimeSeconds;
			ChallengeCooldownTimestamp = ChallengeEndTimestamp + proto.coolDownTimeSeconds;
			ChallengeLastTimestamp = SVTime.CurrentUnix();
			InventoryHelper.Currency.Remove(proto.eventPointsItemId, getCurrentEventPoints(), "weekly_challenge_reset");
			ProtoWeeklyChallengeEventV2Threshold tuning = Threshold;
			if (tuning == null)
			{
				_thresholds = null;
				return;
			}
			float levelRange = Math.Max(1, tuning.LvlPctAdd_MaxLvl - tuning.LvlPctAdd_MinLvl);
			float levelShare = Mathf.Clamp01((SVLevelManager.Instance.Level - tuning.LvlPctAdd_MinLvl) / levelRange);
			float levelPct = tuning.LvlPctAdd_MinPct + (tuning.LvlPctAdd_MaxPct - tuning.LvlPctAdd_MinPct) * levelShare;
			int baseValue = tuning.tierBaseValue.EvaluateOrDefault(0);
			_thresholds = tuning.tierMultipliers.Select(m => Mathf.RoundToInt(baseValue * m * (1f + levelPct / 100f))).ToArray();
			SVGameManager.RequestSaveUserBlob();
		}

		public void AddWeeklyMaxHistory(int score)
		{
			History.UpdateMaxScoreHistory(score);
		}

		public void AddWeeklyHistory(int score, int tierIdx)
		{
			History.UpdateHistory(score, tierIdx);
			PeriodicLeaderboard.LeaderboardSnapshot snapshot = Tournament == null || Tournament.Leaderboard == null ? null : Tournament.Leaderboard.GetLeaderboardSnapshotFromTimestamp(0);
			BaseLeaderboardMember player = snapshot == null ? null : snapshot.GetPlayerMember();
			if (player != null)
			{
				History.AddTournamentHistory(player.Rank, snapshot.LeagueId);
			}
		}

		/// <summary>The loot of every reward tier the points reached, for the player's variant.</summary>
		public List<ProtoWeeklyChallengeRewardTier> GetRatingRewardTiers()
		{
			int tier = getTierAttained();
			return (ProtoWeeklyChallengeEvent.rewardTiers ?? new ProtoWeeklyChallengeRewardTier[0]).Where(r => r.tierIdx <= tier && IsPlayersVariant(r.experimentName, r.variants)).ToList();
		}

		/// <summary>Grants the rating rewards of the challenge, once.</summary>
		public void GrantRatingsRewards()
		{
			if (RatingRewardedChallenge == ChallengeStartTimestamp)
			{
				return;
			}
			RatingRewardedChallenge = ChallengeStartTimestamp;
			foreach (ProtoWeeklyChallengeRewardTier rewardTier in GetRatingRewardTiers())
			{
				foreach (BaseReward reward in LootTableManager.Instance.RollRewards(rewardTier.lootTableId))
				{
					if (reward is IGrantableReward)
					{
						(reward as IGrantableReward).Grant(false);
					}
				}
			}
		}

		public override bool IsFeatureEnabled()
		{
			return ProtoEventV2 != null && ProtoEventV2.state == ProtoEventV2State.Live;
		}

		public override BlobSaveDictionary GetBlobDataToSave()
		{
			BlobSaveDictionary data = new BlobSaveDictionary();
			BlobSaveList thresholds = new BlobSaveList();
			foreach (int threshold in _thresholds ?? new int[0])
			{
				thresholds.Add(threshold);
			}
			data.Add("start", ChallengeStartTimestamp);
			data.Add("end", ChallengeEndTimestamp);
			data.Add("cooldown", ChallengeCooldownTimestamp);
			data.Add("last", ChallengeLastTimestamp);
			data.Add("completions", TotalCompletions);
			data.Add("ratingRewarded", RatingRewardedChallenge);
			data.Add("thresholds", thresholds);
			data.Add("history", History.GetBlobDataToSave());
			if (Tournament != null)
			{
				BlobSaveDictionary tournament = new BlobSaveDictionary();
				tournament.Add("paid", Tournament.PaidChallenge);
				tournament.Add("finalScores", Tournament.FinalScoresChallenge);
				data.Add("tournament", tournament);
			}
			return data;
		}

		public override void RestoreFromBlobData(Dictionary<string, object> savedData)
		{
			object value;
			if (!savedData.TryGetValue("start", out value))
			{
				return;
			}
			ChallengeStartTimestamp = Convert.ToInt64(value);
			ChallengeEndTimestamp = Convert.ToInt64(savedData["end"]);
			ChallengeCooldownTimestamp = Convert.ToInt64(savedData["cooldown"]);
			ChallengeLastTimestamp = Convert.ToInt64(savedData["last"]);
			TotalCompletions = Convert.ToInt32(savedData["completions"]);
			RatingRewardedChallenge = Convert.ToInt64(savedData["ratingRewarded"]);
			List<object> thresholds = (List<object>)savedData["thresholds"];
			_thresholds = thresholds.Count == 0 ? null : thresholds.Select(t => Convert.ToInt32(t)).ToArray();
			History = new WeeklyChallengeEventV2ScoreHistory((Dictionary<string, object>)savedData["history"]);
			_savedTournament = savedData.TryGetValue("tournament", out value) ? value as Dictionary<string, object> : null;
		}
	}

	public static WeeklyChallengeEventV2Manager Instance { get; private set; }

	private SolidMachine<Trigger> _machine;

	public override IStateMachineContext Context { get; protected set; }

	public EventContext WeeklyContext
	{
		get { return Context as EventContext; }
	}

	public override void Awake()
	{
		Instance = this;
		Context = new EventContext();
		_machine = new SolidMachine<Trigger>(Context);
		Context.Machine = _machine;
		_machine.State<WeeklyChallengeEventV2NotStartedState>().IsInitialState()
			.On(Trigger.ActivateForAll).GoesTo<WeeklyChallengeEventV2ActiveForMeState>()
			.On(Trigger.DisableEvent).GoesTo<WeeklyChallengeEventV2DisabledState>();
		_machine.State<WeeklyChallengeEventV2ActiveForMeState>()
			.On(Trigger.StartChallenge).GoesTo<WeeklyChallengeEventV2TutorialState>()
			.On(Trigger.DisableEvent).GoesTo<WeeklyChallengeEventV2DisabledState>();
		_machine.State<WeeklyChallengeEventV2TutorialState>()
			.On(Trigger.StartChallenge).GoesTo<WeeklyChallengeEventV2ActiveState>();
		_machine.State<WeeklyChallengeEventV2ActiveState>()
			.On(Trigger.EndChallenge).GoesTo<WeeklyChallengeEventV2RewardState>();
		_machine.State<WeeklyChallengeEventV2RewardState>()
			.On(Trigger.EndReward).GoesTo<WeeklyChallengeEventV2TournamentRewardState>();
		_machine.State<WeeklyChallengeEventV2TournamentRewardState>()
			.On(Trigger.EndReward).GoesTo<WeeklyChallengeEventV2CoolDownState>();
		_machine.State<WeeklyChallengeEventV2CoolDownState>()
			.On(Trigger.StartChallenge).GoesTo<WeeklyChallengeEventV2TutorialState>();
		_machine.State<WeeklyChallengeEventV2DisabledState>();
		_machine.Transitioned += OnTransitioned;
		WeeklyChallengeEventV2RewardState.OnEnterRewardState += OpenRatingRewardDialog;
	}

	private void OnDestroy()
	{
		WeeklyChallengeEventV2RewardState.OnEnterRewardState -= OpenRatingRewardDialog;
		_machine.Stop();
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private void OnTransitioned(object sender, TransitionedEventArgs args)
	{
		RaiseStateMachineTransition(Context, GetState());
		SVGameManager.RequestSaveUserBlob();
	}

	protected override void StartMachine(string savedStateName)
	{
		if (string.IsNullOrEmpty(savedStateName) || savedStateName == StateMachineStateBase.UNDEFINED_STATE)
		{
			_machine.Start();
		}
		else
		{
			_machine.SetStateFromStorage(savedStateName);
		}
		RaiseStateMachineSessionStart(Context, GetState());
	}

	public override StateMachineStateBase GetState()
	{
		return _machine.CurrentState as StateMachineStateBase;
	}

	public override void Update()
	{
		base.Update();
		if (GetState() is WeeklyChallengeEventV2ActiveForMeState)
		{
			(GetState() as WeeklyChallengeEventV2ActiveForMeState).StartEventIfEligible();
		}
	}

	/// <summary>Opens the rating reward dialog of the week just ended.</summary>
	private void OpenRatingRewardDialog()
	{
		if (Instance == this)
		{
			OpenEventDialog<WeeklyChallengeEventV2_RatingRewardViewModel>(WeeklyContext.ProtoEventV2.RewardDialog);
		}
	}

	/// <summary>The player collects the rating rewards: the reward state grants them.</summary>
	public void CollectRatingRewards()
	{
		List<KeyValuePair<string, int>> rewards = new List<KeyValuePair<string, int>>();
		foreach (ProtoWeeklyChallengeRewardTier rewardTier in WeeklyContext.GetRatingRewardTiers())
		{
			rewards.AddRange(LootTableManager.Instance.PeekRewards(rewardTier.lootTableId).Select(r => new KeyValuePair<string, int>(r.ItemId, r.Quantity)));
		}
		if (OnRewardCollected != null)
		{
			OnRewardCollected(rewards);
		}
	}
}
