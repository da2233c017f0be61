using System.Collections.Generic;

using Solid.State;

/// <summary>
/// The co-op event: open to all between its start and end times on the server's clock, with the
/// challenge whose time has come, and its theme. One machine per shipped ProtoCoopEventV2.
/// </summary>
public class CoopEventV2Manager : EventTypeV2Manager
{
	public enum Trigger
	{
		ActivateForAll,
		EndEvent
	}

	public class EventContext : StateMachineContextBase, IEventTypeV2Context
	{
		public EventTypeV2Manager manager { get; set; }
		public ProtoEventV2 ProtoEventV2 { get; set; }
		public long StartTimestamp { get; set; }
		public long EndTimestamp { get; set; }
		public ProtoExpression Requirements { get; set; }
		public ProtoEventV2GemTab[] GemTabs { get; set; }
		public EventV2BonusQuestManager BonusQuestManager { get; set; }

		/// <summary>
		/// The theme of the challenge running on the server's clock (the themes go round the
		/// challenges), or null between challenges.
		/// </summary>
		public ProtoCoopChallengeTheme CurrentChallengeTheme
		{
			get
			{
				ProtoCoopEventV2 proto = ProtoEventV2 as ProtoCoopEventV2;
				long now = NetStatus.GetServerAuthoritativeTime(ID);
				for (int i = 0; i < proto.challenges.Length && proto.themes.Length > 0; i++)
				{
					long start = proto.challenges[i].startTime.EvaluateOrDefault(0L);
					if (now >= start && now < start + proto.challenges[i].duration.EvaluateOrDefault(0L))
					{
						return proto.themes[i % proto.themes.Length];
					}
				}
				return null;
			}
		}

		public override bool IsFeatureEnabled()
		{
			return ProtoEventV2 != null && ProtoEventV2.state == ProtoEventV2State.Live;
		}

		public override BlobSaveDictionary GetBlobDataToSave()
		{
			return new BlobSaveDictionary();
		}

		public override void RestoreFromBlobData(Dictionary<string, object> savedData)
		{
		}
	}

	private SolidMachine<Trigger> _machine;

	public override IStateMachineContext Context { get; protected set; }

	public override void Awake()
	{
		Context = new EventContext();
		_machine = new SolidMachine<Trigger>(Context);
		Context.Machine = _machine;
		_machine.State<CoopEventV2NotStartedState>().IsInitialState()
			.On(Trigger.ActivateForAll).GoesTo<CoopEventV2ChallengeActiveState>();
		_machine.State<CoopEventV2ChallengeActiveState>()
			.On(Trigger.EndEvent).GoesTo<CoopEventV2NotStartedState>();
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
	}

	public override StateMachineStateBase GetState()
	{
		return _machine.CurrentState as StateMachineStateBase;
	}

	public override void Update()
	{
		base.Update();
		if (_machine.IsStarted && !IsEligibleForAll())
		{
			_machine.Trigger(Trigger.EndEvent);
		}
	}
}
