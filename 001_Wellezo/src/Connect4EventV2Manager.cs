using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Solid.State;

/// <summary>
/// The Connect4 ("bingo") event: boards of orders whose solved lines pay sub rewards and event
/// points, and phases whose scores pay the phase rewards. One machine per shipped
/// ProtoConnect4EventV2; the last one made is Instance. Once the server time passes the event's
/// end, the machine moves to the ended state, which cleans the event up. The event starts for
/// the player on its own once it is open to all.
/// </summary>
public class Connect4EventV2Manager : EventTypeV2Manager
{
	public enum Trigger
	{
		ActivateForAll,
		StartTutorial,
		StartPhase,
		StartSubReward,
		StartReward,
		StartEndSequence,
		CompletePhase,
		CompleteEvent,
		EndEvent,
		Reset
	}

	/// <summary>
	/// The event's progress: its phases and scores, the board in play and what the save keeps.
	/// </summary>
	public class EventContext : StateMachineContextBase, IEventTypeV2Context
	{
		private List<Connect4EventV2Phase> _phases;
		private List<int> _rewardBingo;
		private Connect4OfferSetManager _offerSetManager;
		private Dictionary<string, object> _savedOfferSet;

		public EventTypeV2Manager manager { get; set; }
		public ProtoEventV2 ProtoEventV2 { get; set; }
		public long StartTimestamp { get; set; }
		public long EndTimestamp { get; set; }
		public ProtoExpression Requirements { get; set; }
		public ProtoEventV2GemTab[] GemTabs { get; set; }
		public EventV2BonusQuestManager BonusQuestManager { get; set; }

		public ProtoConnect4EventV2 ProtoConnect4Event
		{
			get { return ProtoEventV2 as ProtoConnect4EventV2; }
		}

		public List<Connect4EventV2Phase> Phases
		{
			get
			{
				if (_phases == null)
				{
					_phases = new List<Connect4EventV2Phase>();
					foreach (ProtoConnect4EventV2Phase phase in ProtoConnect4Event.phases)
					{
						_phases.Add(new Connect4EventV2Phase(phase));
					}
				}
				return _phases;
			}
		}

		public int PhaseIndex { get; set; }

		public Connect4EventV2Phase CurrentPhase
		{
			get { return PhaseIndex < Phases.Count ? Phases[PhaseIndex] : null; }
		}

		public bool IsLastPhase
		{
			get { return PhaseIndex >= Phases.Count - 1; }
		}

		public bool DidWinEvent { get; set; }

		/// <summary>
		/// The lines of the last solved board, which pick its sub reward.
		/// </summary>
		public int NumConnect4 { get; set; }

		/// <summary>
		/// The event points the player holds.
		/// </summary>
		public int currentScore
		{
			get { return InventoryHelper.Currency.GetCount(ProtoConnect4Event.eventPointsItem); }
		}

		/// <summary>
		/// The score each phase needs, evaluated once from the phases' milestone points and then
		/// kept in the save, so a change of the data does not move a running event's goals.
		/// </summary>
		public List<int> GetRewardBingoFromSaveData
		{
			get
			{
				if (_rewardBingo == null)
				{
					_rewardBingo = new List<int>();
					foreach (Connect4EventV2Phase phase in Phases)
					{
						_rewardBingo.Add(phase.data.mileStonePoints.EvaluateOrDefault(0));
					}
				}
				return _rewardBingo;
			}
		}

		/// <summary>
		/// Made with the first board when first asked for (again after the event ends).
		/// </summary>
		public Connect4OfferSetManager OfferSetManager
		{
			get
			{
				if (_offerSetManager == null)
				{
					_offerSetManager = new Connect4OfferSetManager(this);
					if (_savedOfferSet != null)
					{
						_offerSetManager.RestoreFromBlobData(_savedOfferSet);
						_savedOfferSet = null;
					}
				}
				return _offerSetManager;
			}
			set
			{
				_offerSetManager = value;
			}
		}

		/// <summary>
		/// The sub reward for a board solved with that many lines: the data's own entry for it,
		/// else the points and prize box of the event's 1x, 2x or 3x rewards.
		/// </summary>
		public ProtoConnect4SubReward GetSubReward(int numConnect4)
		{
			ProtoConnect4EventV2 proto = ProtoConnect4Event;
			numConnect4 = Mathf.Clamp(numConnect4, 1, 3);
			if (proto.subRewards != null && proto.subRewards.Length >= numConnect4)
			{
				return proto.subRewards[numConnect4 - 1];
			}
			if (numConnect4 == 1)
			{
				return new ProtoConnect4SubReward(proto.eventPointsItem, proto.pointsReward1x, proto.prizeBoxReward1x);
			}
			if (numConnect4 == 2)
			{
				return new ProtoConnect4SubReward(proto.eventPointsItem, proto.pointsReward2x, proto.prizeBoxReward2x);
			}
			return new ProtoConnect4SubReward(proto.eventPointsItem, proto.pointsReward3x, proto.prizeBoxReward3x);
		}

		public override bool IsFeatureEnabled()
		{
			return ProtoEventV2 != null && ProtoEventV2.state == ProtoEventV2State.Live;
		}

		public override BlobSaveDictionary GetBlobDataToSave()
		{
			BlobSaveDictionary data = new BlobSaveDictionary();
			BlobSaveList phaseStates = new BlobSaveList();
			BlobSaveList rewardBingo = new BlobSaveList();
			foreach (Connect4EventV2Phase phase in Phases)
			{
				phaseStates.Add((int)phase.state);
			}
			foreach (int score in GetRewardBingoFromSaveData)
			{
				rewardBingo.Add(score);
			}
			data.Add("phaseIndex", PhaseIndex);
			data.Add("phaseStates", phaseStates);
			data.Add("rewardBingo", rewardBingo);
			data.Add("didWin", DidWinEvent);
			data.Add("numConnect4", NumConnect4);
			if (_offerSetManager != null)
			{
				data.Add("offerSet", _offerSetManager.GetBlobDataToSave());
			}
			return data;
		}

		public override void RestoreFromBlobData(Dictionary<string, object> savedData)
		{
			object value;
			if (!savedData.TryGetValue("phaseIndex", out value))
			{
				return;
			}
			PhaseIndex = Convert.ToInt32(value);
			DidWinEvent = Convert.ToBoolean(savedData["didWin"]);
			NumConnect4 = Convert.ToInt32(savedData["numConnect4"]);
			List<object> phaseStates = savedData["phaseStates"] as List<object>;
			for (int i = 0; i < phaseStates.Count && i < Phases.Count; i++)
			{
				Phases[i].state = (PhaseStates)Convert.ToInt32(phaseStates[i]);
			}
			_rewardBingo = new List<int>();
			foreach (object score in savedData["rewardBingo"] as List<object>)
			{
				_rewardBingo.Add(Convert.ToInt32(score));
			}
			_savedOfferSet = savedData.TryGetValue("offerSet", out value) ? value as Dictionary<string, object> : null;
		}
	}

	public static Connect4EventV2Manager Instance { get; private set; }

	/// <summary>
	/// Set once the sub reward chest has been opened.
	/// </summary>
	public static bool isClickedLootCompleted;

	/// <summary>
	/// Raised when the board's solve animation has played.
	/// </summary>
	public static event Action OnMainUIAnimationComplete;

	private SolidMachine<Trigger> _machine;

	public override IStateMachineContext Context { get; protected set; }

	public EventContext Connect4Context
	{
		get { return Context as EventContext; }
	}

	/// <summary>
	/// Whether the experiments that may change the event's data have loaded.
	/// </summary>
	public bool DataLoadedFromEOS { get; set; }

	/// <summary>
	/// Whether the event's tutorial has begun, so that a restart does not show it again.
	/// </summary>
	public bool FTUEStarted { get; set; }

	public int SingleBingoCount { get; set; }
	public int DoubleBingoCount { get; set; }
	public int TripleBingoCount { get; set; }
	public int TripleBingoBuyThrough { get; set; }

	/// <summary>
	/// The lines of the last sub reward won, which the chest counts down.
	/// </summary>
	public int LastWonReward { get; set; }

	/// <summary>
	/// The prize box rewards of the board just solved, kept in the save until the chest is collected.
	/// </summary>
	public List<IGrantableReward> RewardsEarned { get; private set; }

	public override void Awake()
	{
		Instance = this;
		RewardsEarned = new List<IGrantableReward>();
		Context = new EventContext();
		_machine = new SolidMachine<Trigger>(Context);
		Context.Machine = _machine;
		_machine.State<Connect4EventV2NotStartedState>().IsInitialState()
			.On(Trigger.ActivateForAll).GoesTo<Connect4EventV2ActiveForAllState>();
		_machine.State<Connect4EventV2ActiveForAllState>()
			.On(Trigger.StartTutorial).GoesTo<Connect4EventV2TutorialState>()
			.On(Trigger.StartPhase).GoesTo<Connect4EventV2ActiveState>()
			.On(Trigger.EndEvent).GoesTo<Connect4EventV2EndedState>();
		_machine.State<Connect4EventV2TutorialState>()
			.On(Trigger.StartPhase).GoesTo<Connect4EventV2ActiveState>()
			.On(Trigger.EndEvent).GoesTo<Connect4EventV2EndedState>();
		_machine.State<Connect4EventV2ActiveState>()
			.On(Trigger.StartSubReward).GoesTo<Connect4EventV2SubRewardState>()
			.On(Trigger.StartReward).GoesTo<Connect4EventV2RewardState>()
			.On(Trigger.StartEndSequence).GoesTo<Connect4EventV2EndSequenceState>()
			.On(Trigger.EndEvent).GoesTo<Connect4EventV2EndedState>();
		_machine.State<Connect4EventV2SubRewardState>()
			.On(Trigger.StartPhase).GoesTo<Connect4EventV2ActiveState>()
			.On(Trigger.CompleteEvent).GoesTo<Connect4EventV2CompleteState>();
		_machine.State<Connect4EventV2RewardState>()
			.On(Trigger.CompletePhase).GoesTo<Connect4EventV2ActiveState>()
			.On(Trigger.CompleteEvent).GoesTo<Connect4EventV2CompleteState>();
		_machine.State<Connect4EventV2EndSequenceState>()
			.On(Trigger.StartReward).GoesTo<Connect4EventV2RewardState>();
		_machine.State<Connect4EventV2CompleteState>()
			.On(Trigger.StartSubReward).GoesTo<Connect4EventV2SubRewardState>()
			.On(Trigger.EndEvent).GoesTo<Connect4EventV2EndedState>();
		_machine.State<Connect4EventV2EndedState>()
			.On(Trigger.Reset).GoesTo<Connect4EventV2NotStartedState>();
		_machine.Transitioned += OnTransitioned;
	}

	/// <summary>
	/// The state lets go of the game's events when the manager goes; the reward state holds none,
	/// and leaving it is its collect, so it is left as it is.
	/// </summary>
	private void OnDestroy()
	{
		if (!(GetState() is Connect4EventV2RewardState))
		{
			_machine.Stop();
		}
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
		if (!DataLoadedFromEOS && EosManager.Instance != null && EosManager.Instance.IsInitialized)
		{
			DataLoadedFromEOS = true;
		}
		base.Update();
		if (GetState() is Connect4EventV2ActiveForAllState)
		{
			(GetState() as Connect4EventV2ActiveForAllState).StartEventIfEligible();
		}
		if (_machine.IsStarted && NetStatus.GetServerAuthoritativeTime(Context.ID) >= Connect4Context.EndTimestamp)
		{
			_machine.Trigger(Trigger.EndEvent);
		}
	}

	/// <summary>
	/// Rolls the prize box of the solved board's sub reward, then plays the board's solve.
	/// </summary>
	public void DoSubReward()
	{
		RewardsEarned.Clear();
		foreach (BaseReward reward in LootTableManager.Instance.RollRewards(Connect4Context.GetSubReward(Connect4Context.NumConnect4).prizeBoxId))
		{
			if (reward is IGrantableReward)
			{
				RewardsEarned.Add(reward as IGrantableReward);
			}
		}
		StartCoroutine(PlayMainUIAnimation());
	}

	private IEnumerator PlayMainUIAnimation()
	{
		yield return null;
		if (OnMainUIAnimationComplete != null)
		{
			OnMainUIAnimationComplete();
		}
	}

	/// <summary>
	/// Opens the event's main dialog.
	/// </summary>
	public void OpenMainMOTD()
	{
		OpenEventDialog<EventV2_GEM_MainViewModel>(Connect4Context.ProtoEventV2.GemDialog);
	}

	/// <summary>
	/// Opens the main dialog on the phases' milestones after a phase reward.
	/// </summary>
	public void OpenMilestoneMOTD()
	{
		OpenMainMOTD();
	}

	/// <summary>
	/// Opens the dialog that shows the points of one, two and three lines.
	/// </summary>
	public void OpenConnectRewardMOTD()
	{
		SVUIManager.Instance.OpenCustomDialog<Connect4EventV2BingoPoints>();
	}

	public override BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary data = base.GetBlobDataToSave();
		data.Add("ftueStarted", FTUEStarted);
		data.Add("single", SingleBingoCount);
		data.Add("double", DoubleBingoCount);
		data.Add("triple", TripleBingoCount);
		data.Add("buyThrough", TripleBingoBuyThrough);
		BlobSaveList rewardsEarned = new BlobSaveList();
		foreach (IGrantableReward reward in RewardsEarned)
		{
			BlobSaveDictionary saved = new BlobSaveDictionary();
			saved.Add("item", reward.ItemId);
			saved.Add("amount", reward.Quantity);
			rewardsEarned.Add(saved);
		}
		data.Add("rewardsEarned", rewardsEarned);
		return data;
	}

	public override void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		base.RestoreFromBlobData(membersAndValues);
		object value;
		if (membersAndValues.TryGetValue("ftueStarted", out value))
		{
			FTUEStarted = Convert.ToBoolean(value);
			SingleBingoCount = Convert.ToInt32(membersAndValues["single"]);
			DoubleBingoCount = Convert.ToInt32(membersAndValues["double"]);
			TripleBingoCount = Convert.ToInt32(membersAndValues["triple"]);
			TripleBingoBuyThrough = Convert.ToInt32(membersAndValues["buyThrough"]);
		}
		RewardsEarned.Clear();
		if (membersAndValues.TryGetValue("rewardsEarned", out value) && value is List<object>)
		{
			foreach (Dictionary<string, object> saved in (value as List<object>).OfType<Dictionary<string, object>>())
			{
				RewardsEarned.Add(new ItemReward(saved["item"] as string, Convert.ToInt32(saved["amount"])));
			}
		}
	}
}
