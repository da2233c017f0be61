using System;
using System.Collections.Generic;
using System.Linq;

using Solid.State;

/// <summary>
/// The staged leaderboard event: once it opens to all and the player starts it, each stage's
/// leaderboard opens at its start time with an intro, runs while the event points the player earns
/// are posted as the stage's score, and at its end pays the reward tier that the player's rank
/// reaches; between stages the event cools down, and after the last one its end sequence plays.
/// One machine per shipped ProtoLeaderboardEventV2; the last one made is Instance.
/// </summary>
public class LeaderboardEventV2Manager : EventTypeV2Manager
{
	public enum Trigger
	{
		ActivateForAll,
		StartEvent,
		ReadyToStart,
		StartLeaderboard,
		StartReward,
		EndLeaderboard,
		EndEvent,
		Reset
	}

	/// <summary>
	/// The event's progress: the stage in play, whether the player takes part, the personal goal
	/// tier fixed at each stage's start, and each stage's leaderboard data, kept in the save.
	/// </summary>
	public class EventContext : StateMachineContextBase, IEventTypeV2Context
	{
		/// <summary>One item of a reward tier's loot, as the reward cards show it.</summary>
		public class Reward
		{
			public string ItemName;
			public int Amount;
		}

		private Dictionary<string, object> _savedStages;

		public EventContext()
		{
			StageIndex = -1;
			PersonalGoalTierValue = new Dictionary<int, string>();
		}

		public EventTypeV2Manager manager { get; set; }
		public ProtoEventV2 ProtoEventV2 { get; set; }
		public long StartTimestamp { get; set; }
		public long EndTimestamp { get; set; }
		public ProtoExpression Requirements { get; set; }
		public ProtoEventV2GemTab[] GemTabs { get; set; }
		public EventV2BonusQuestManager BonusQuestManager { get; set; }

		public bool ActiveForMe { get; set; }

		/// <summary>The stage in play, or -1 before the first and after the last.</summary>
		public int StageIndex { get; set; }

		/// <summary>The personal goal tier of each started stage, by stage index.</summary>
		public Dictionary<int, string> PersonalGoalTierValue { get; private set; }

		public ProtoLeaderboardStage[] Stages
		{
			get
			{
				ProtoLeaderboardEventV2 proto = ProtoEventV2 as ProtoLeaderboardEventV2;
				return proto == null || proto.leaderboardStages == null ? new ProtoLeaderboardStage[0] : proto.leaderboardStages;
			}
		}

		/// <summary>The leaderboard data of the stage at that index, or null out of range.</summary>
		public LeaderboardStage GetStageData(int index)
		{
			if (index < 0 || index >= Stages.Length)
			{
				return null;
			}
			LeaderboardStage stage = LeaderboardStagesManager.Instance.GetLeaderboardStage(Stages[index].leaderboardId);
			object saved;
			if (stage != null && _savedStages != null && _savedStages.TryGetValue(stage.id, out saved))
			{
				_savedStages.Remove(stage.id);
				stage.RestoreFromBlobData(saved as Dictionary<string, object>);
			}
			return stage;
		}

		public LeaderboardStage CurrentStageData
		{
			get { return GetStageData(StageIndex); }
		}

		private long Now
		{
			get { return NetStatus.GetServerAuthoritativeTime(ID); }
		}

		public string GetIntroFtueByIndex(int index)
		{
			return index >= 0 && index < Stages.Length ? Stages[index].introFTUEQuestId : null;
		}

		/// <summary>The first stage after the current one that has not ended yet.</summary>
		public int GetNextStageIndex()
		{
			int index = StageIndex + 1;
			while (index < Stages.Length && GetStageData(index).endTime <= Now)
			{
				index++;
			}
			return index;
		}

		public bool HasNextStage()
		{
			return GetNextStageIndex() < Stages.Length;
		}

		/// <summary>Whether the stage is open on the server's clock.</summary>
		public bool CanStartStageByIndex(int index)
		{
			LeaderboardStage stage = GetStageData(index);
			return stage != null && Now >= stage.startTime && Now < stage.endTime;
		}

		/// <summary>Seconds until the next stage opens, 0 once it has.</summary>
		public long GetNextStageStartTime()
		{
			LeaderboardStage stage = GetStageData(GetNextStageIndex());
			return stage == null ? 0L : Math.Max(0L, stage.startTime - Now);
		}

		/// <summary>The tier the stage's tier selector puts the player in when it starts.</summary>
		public string PersonalGoaltierValueByStage(int index)
		{
			LeaderboardStage stage = GetStageData(index);
			return stage == null ? string.Empty : stage.protoData.tierSelector.EvaluateOrDefault(string.Empty);
		}

		/// <summary>The index among the current stage's reward tiers of the tier its rank reaches, or -1.</summary>
		public int getTierAttained()
		{
			LeaderboardStage stage = CurrentStageData;
			return stage == null || stage.currentRewardTier == null ? -1 : Array.IndexOf(stage.protoData.rewardTiers, stage.currentRewardTier);
		}

		/// <summary>The first item of the loot of the stage's reward tier.</summary>
		public Reward GetRewardCardTier(int stageIndex, int tierIndex)
		{
			LeaderboardStage stage = GetStageData(stageIndex) ?? CurrentStageData;
			Reward card = new Reward();
			if (stage != null && tierIndex >= 0 && tierIndex < stage.protoData.rewardTiers.Length)
			{
				BaseReward reward = LootTableManager.Instance.PeekRewards(stage.protoData.rewardTiers[tierIndex].lootTableId).FirstOrDefault();
				if (reward != null)
				{
					card.ItemName = reward.ItemId;
					card.Amount = reward.Quantity;
				}
			}
			return card;
		}

		public override bool IsFeatureEnabled()
		{
			return ProtoEventV2 != null && ProtoEventV2.state == ProtoEventV2State.Live;
		}

		public override BlobSaveDictionary GetBlobDataToSave()
		{
			BlobSaveDictionary data = new BlobSaveDictionary();
			BlobSaveDictionary tiers = new BlobSaveDictionary();
			BlobSaveDictionary stages = new BlobSaveDictionary();
			foreach (KeyValuePair<int, string> tier in PersonalGoalTierValue)
			{
				tiers.Add(tier.Key.ToString(), tier.Value);
			}
			for (int i = 0; i < Stages.Length; i++)
			{
				stages.Add(Stages[i].leaderboardId, GetStageData(i).GetBlobDataToSave());
			}
			data.Add("activeForMe", ActiveForMe);
			data.Add("stageIndex", StageIndex);
			data.Add("tiers", tiers);
			data.Add("stages", stages);
			return data;
		}

		public override void RestoreFromBlobData(Dictionary<string, object> savedData)
		{
			object value;
			if (!savedData.TryGetValue("stageIndex", out value))
			{
				return;
			}
			StageIndex = Convert.ToInt32(value);
			ActiveForMe = Convert.ToBoolean(savedData["activeForMe"]);
			foreach (KeyValuePair<string, object> tier in (Dictionary<string, object>)savedData["tiers"])
			{
				PersonalGoalTierValue[Convert.ToInt32(tier.Key)] = tier.Value as string;
			}
			_savedStages = new Dictionary<string, object>((Dictionary<string, object>)savedData["stages"]);
		}
	}

	public static LeaderboardEventV2Manager Instance { get; private set; }

	private SolidMachine<Trigger> _machine;

	public override IStateMachineContext Context { get; protected set; }

	public override void Awake()
	{
		Instance = this;
		Context = new EventContext();
		_machine = new SolidMachine<Trigger>(Context);
		Context.Machine = _machine;
		_machine.State<LeaderboardEventV2NotStartedState>().IsInitialState()
			.On(Trigger.ActivateForAll).GoesTo<LeaderboardEventV2ActiveForAllState>();
		_machine.State<LeaderboardEventV2ResetState>()
			.On(Trigger.ActivateForAll).GoesTo<LeaderboardEventV2ActiveForAllState>();
		_machine.State<LeaderboardEventV2ActiveForAllState>()
			.On(Trigger.StartEvent).GoesTo<LeaderboardEventV2CoolDownState>()
			.On(Trigger.EndEvent).GoesTo<LeaderboardEventV2EndState>();
		_machine.State<LeaderboardEventV2CoolDownState>()
			.On(Trigger.ReadyToStart).GoesTo<LeaderboardEventV2ReadyState>()
			.On(Trigger.EndEvent).GoesTo<LeaderboardEventV2EndSequenceState>();
		_machine.State<LeaderboardEventV2ReadyState>()
			.On(Trigger.StartLeaderboard).GoesTo<LeaderboardEventV2ActiveState>();
		_machine.State<LeaderboardEventV2ActiveState>()
			.On(Trigger.StartReward).GoesTo<LeaderboardEventV2RewardState>();
		_machine.State<LeaderboardEventV2RewardState>()
			.On(Trigger.EndLeaderboard).GoesTo<LeaderboardEventV2CoolDownState>();
		_machine.State<LeaderboardEventV2EndSequenceState>()
			.On(Trigger.EndEvent).GoesTo<LeaderboardEventV2EndState>();
		_machine.State<LeaderboardEventV2EndState>()
			.On(Trigger.Reset).GoesTo<LeaderboardEventV2ResetState>();
		_machine.Transitioned += OnTransitioned;
		LeaderboardEventV2CoolDownState.OnStageReadyToStart += OnStageReadyToStart;
	}

	private void OnDestroy()
	{
		LeaderboardEventV2CoolDownState.OnStageReadyToStart -= OnStageReadyToStart;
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

	/// <summary>The next stage starts as soon as the cool down announces it.</summary>
	private void OnStageReadyToStart(int stageIndex)
	{
		LeaderboardEventV2CoolDownState coolDown = GetState() as LeaderboardEventV2CoolDownState;
		if (coolDown != null)
		{
			coolDown.StartStage();
		}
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

	public EventContext GetContext()
	{
		return Context as EventContext;
	}

	/// <summary>Whether no stage is left to play: the event's end or the last stage's end has passed.</summary>
	public override bool IsEventExpiring()
	{
		EventContext context = GetContext();
		long now = NetStatus.GetServerAuthoritativeTime(context.ID);
		LeaderboardStage last = context.GetStageData(context.Stages.Length - 1);
		return now >= context.EndTimestamp || last == null || now >= last.endTime;
	}

	/// <summary>The variant of the event's optimization experiment ("&lt;event id&gt;_opt"), 0 when off.</summary>
	public int leaderBoardOptExperiment()
	{
		return EosManager.Instance == null ? 0 : EosManager.Instance.GetExperimentVariantAsInt(Context.ID + "_opt");
	}

	public bool isOptExperimentActive()
	{
		return leaderBoardOptExperiment() > 0;
	}

	/// <summary>
	/// Seconds the reward guide stays after the event's end: the days of the setting
	/// "&lt;event id&gt;_RewardGuideDays_&lt;variant&gt;".
	/// </summary>
	public static long getRewardGuideDays(int variant, string eventId)
	{
		ProtoSetting setting = SVProtoDatabase.GetDataByTypeAndId<ProtoSetting>(eventId + "_RewardGuideDays_" + variant);
		int days;
		return setting != null && int.TryParse(setting.stringValue, out days) ? days * 86400L : 0L;
	}

	/// <summary>Tracks the stage won at the top of its board.</summary>
	public void DoStatsForBoard()
	{
		LeaderboardStage stage = GetContext().CurrentStageData;
		StatManager.Instance.TrackCount("game_stats", "leaderboard_top", Context.ID, stage.id, leaderBoardOptExperiment().ToString(), 1);
	}

	/// <summary>
	/// Given to the event's order board for each new order: a timed order gets its delivery time on
	/// the server's clock and the duration of the event's points boost ("&lt;event id&gt;_Boost_EventPoints_50"),
	/// which delivering it in time activates.
	/// </summary>
	public void OverrideRushTimeStampAndAssignBoost50DurationAndTrackOrder(Order order)
	{
		if (order == null || !order.IsTimedOrder)
		{
			return;
		}
		order.RushTimestamp = NetStatus.GetServerAuthoritativeTime(Context.ID) + order.RushedTimeSeconds;
		ProtoBoost boost = BoostManager.GetProtoBoostByID(Context.ID + "_Boost_EventPoints_50");
		order.boost50Duration = boost == null ? 0 : boost.duration;
		StatManager.Instance.TrackCount("game_actions", "orderboards", Context.ID, "timed_order", order.boost50Duration.ToString(), 1);
	}

	public static int getEventV2LeaderboardStageIndex(string eventId)
	{
		EventContext context = StateMachineManager.GetContext(eventId) as EventContext;
		return context == null ? -1 : context.StageIndex;
	}
}
