using System;
using System.Collections.Generic;
using System.Linq;

using Solid.State;

/// <summary>
/// The crafting event: its intro card, opened while the event is open to all, starts it, each
/// phase's quest leads to the phase's reward, and the event ends after its last phase or at its
/// end time on the server's clock. One machine per shipped ProtoCraftingEventV2.
/// </summary>
public class CraftingEventV2Manager : EventTypeV2Manager
{
	public enum Trigger
	{
		ActivateForAll,
		StartEvent,
		StartReward,
		CompletePhase,
		CompleteEvent,
		EndEvent
	}

	/// <summary>
	/// The event's phases and the one in play, which the save keeps.
	/// </summary>
	public class EventContext : StateMachineContextBase, IEventTypeV2Context
	{
		private List<CraftingEventV2Phase> _phases;

		public EventTypeV2Manager manager { get; set; }
		public ProtoEventV2 ProtoEventV2 { get; set; }
		public long StartTimestamp { get; set; }
		public long EndTimestamp { get; set; }
		public ProtoExpression Requirements { get; set; }
		public ProtoEventV2GemTab[] GemTabs { get; set; }
		public EventV2BonusQuestManager BonusQuestManager { get; set; }

		public List<CraftingEventV2Phase> Phases
		{
			get
			{
				if (_phases == null)
				{
					_phases = new List<CraftingEventV2Phase>();
					foreach (ProtoCraftingEventV2Phase phase in (ProtoEventV2 as ProtoCraftingEventV2).phases)
					{
						_phases.Add(new CraftingEventV2Phase(phase));
					}
				}
				return _phases;
			}
		}

		public int PhaseIndex { get; set; }

		public CraftingEventV2Phase CurrentPhase
		{
			get { return Phases[PhaseIndex]; }
		}

		public bool IsLastPhase
		{
			get { return PhaseIndex >= Phases.Count - 1; }
		}

		public override bool IsFeatureEnabled()
		{
			return ProtoEventV2 != null && ProtoEventV2.state == ProtoEventV2State.Live;
		}

		public override BlobSaveDictionary GetBlobDataToSave()
		{
			BlobSaveDictionary data = new BlobSaveDictionary();
			data.Add("phaseIndex", PhaseIndex);
			return data;
		}

		public override void RestoreFromBlobData(Dictionary<string, object> savedData)
		{
			object value;
			PhaseIndex = savedData.TryGetValue("phaseIndex", out value) ? Convert.ToInt32(value) : 0;
		}
	}

	private SolidMachine<Trigger> _machine;

	public override IStateMachineContext Context { get; protected set; }

	public override void Awake()
	{
		Context = new EventContext();
		_machine = new SolidMachine<Trigger>(Context);
		Context.Machine = _machine;
		_machine.State<CraftingEventV2NotStartedState>().IsInitialState()
			.On(Trigger.ActivateForAll).GoesTo<CraftingEventV2ActiveForAllState>();
		_machine.State<CraftingEventV2ActiveForAllState>()
			.On(Trigger.StartEvent).GoesTo<CraftingEventV2ActiveState>()
			.On(Trigger.EndEvent).GoesTo<CraftingEventV2EndedState>();
		_machine.State<CraftingEventV2ActiveState>()
			.On(Trigger.StartReward).GoesTo<CraftingEventV2RewardState>()
			.On(Trigger.EndEvent).GoesTo<CraftingEventV2EndedState>();
		_machine.State<CraftingEventV2RewardState>()
			.On(Trigger.CompletePhase).GoesTo<CraftingEventV2ActiveState>()
			.On(Trigger.CompleteEvent).GoesTo<CraftingEventV2EndedState>();
		_machine.Transitioned += OnTransitioned;
	}

	/// <summary>
	/// The state lets go of the game's events when the manager goes; leaving the reward state is
	/// its collect, so it is left as it is.
	/// </summary>
	private void OnDestroy()
	{
		if (!(GetState() is CraftingEventV2RewardState))
		{
			_machine.Stop();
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
		if (_machine.IsStarted && NetStatus.GetServerAuthoritativeTime(Context.ID) >= (Context as EventContext).EndTimestamp)
		{
			_machine.Trigger(Trigger.EndEvent);
		}
	}

	/// <summary>
	/// Opens the event's intro card, the shipped ProtoMotd whose card data names the event, after
	/// the dialogs open before it; its start button starts the event.
	/// </summary>
	public void OpenIntroMOTD()
	{
		ProtoMotd motd = SVProtoDatabase.GetDataByType<ProtoMotd>(true).Values.FirstOrDefault(m => m.cardDataProtoId == Context.ID);
		MotdMainDialog.OpenCustomMotd(motd, true, false, true);
	}
}
