using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of each timed event's state machine manager. Initialize binds the context to the
/// event's data and registers the manager with the player's save under the event id, which hands
/// the saved state back at once. The machine itself starts on the first frame after the UI
/// managers exist, so no state opens a dialog before there is a UI. The event is eligible for all
/// between its start and end times on the server's clock, and for this player from its unlock
/// level when its requirements hold. The context's bonus quest manager runs the event's bonus
/// quests while the machine runs.
/// </summary>
public abstract class EventTypeV2Manager : StateMachineManager
{
	private bool _startPending;

	/// <summary>
	/// The name of the state the save holds, or null for a new event.
	/// </summary>
	protected string SavedStateName { get; private set; }

	public override void Initialize(ProtoData protoData)
	{
		base.Initialize(protoData);
		IEventTypeV2Context context = Context as IEventTypeV2Context;
		ProtoEventV2 proto = protoData as ProtoEventV2;
		context.manager = this;
		context.ProtoEventV2 = proto;
		context.StartTimestamp = proto.startTimestamp.EvaluateOrDefault(0L);
		context.EndTimestamp = proto.endTimestamp.EvaluateOrDefault(0L);
		context.Requirements = proto.requirements;
		context.GemTabs = proto.gemTabs;
		context.BonusQuestManager = new EventV2BonusQuestManager(context);
		SVGameManager.Instance.RegisterComponentForUserBlob(this, protoData.id);
	}

	public override void StartStateMachine()
	{
		_startPending = true;
	}

	/// <summary>
	/// Enters the saved state as restored, or the initial state when there is none.
	/// </summary>
	protected abstract void StartMachine(string savedStateName);

	public override void Update()
	{
		if (_startPending && SVUIManager.Instance != null)
		{
			_startPending = false;
			StartMachine(SavedStateName);
		}
		base.Update();
		IEventTypeV2Context context = Context as IEventTypeV2Context;
		if (!_startPending && context.BonusQuestManager != null && GetState() != null)
		{
			context.BonusQuestManager.Update(GetState().IsActiveForMeState);
		}
	}

	public override string GetStateName()
	{
		StateMachineStateBase state = GetState();
		return state == null ? StateMachineStateBase.UNDEFINED_STATE : state.GetType().Name;
	}

	public override bool IsEligibleForAll()
	{
		IEventTypeV2Context context = Context as IEventTypeV2Context;
		long now = NetStatus.GetServerAuthoritativeTime(Context.ID);
		return IsFeatureEnabled() && now >= context.StartTimestamp && now < context.EndTimestamp;
	}

	public override bool IsEligibleForMe()
	{
		IEventTypeV2Context context = Context as IEventTypeV2Context;
		return SVLevelManager.Instance.Level >= context.ProtoEventV2.levelUnlock && context.Requirements.EvaluateOrDefault(true);
	}

	/// <summary>
	/// Opens the event's dialog of that path, whose layout carries a view model of type T on its
	/// root, and initializes the view model with the event's context.
	/// </summary>
	public void OpenEventDialog<T>(string dialog) where T : ViewModelBase
	{
		if (string.IsNullOrEmpty(dialog))
		{
			return;
		}
		SVUIManager.Instance.OpenDialogByName(dialog).GetComponent<T>().Initialize(null, Context);
	}

	public override BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary data = new BlobSaveDictionary();
		data.Add("state", _startPending ? SavedStateName : GetStateName());
		data.Add("context", Context.GetBlobDataToSave());
		IEventTypeV2Context context = Context as IEventTypeV2Context;
		if (context.BonusQuestManager != null)
		{
			data.Add("bonusQuestsRewarded", context.BonusQuestManager.GetBlobDataToSave());
		}
		return data;
	}

	public override void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		object state, context;
		SavedStateName = membersAndValues.TryGetValue("state", out state) ? state as string : null;
		if (membersAndValues.TryGetValue("context", out context) && context is Dictionary<string, object>)
		{
			Context.RestoreFromBlobData(context as Dictionary<string, object>);
		}
		object rewarded;
		IEventTypeV2Context eventContext = Context as IEventTypeV2Context;
		if (eventContext.BonusQuestManager != null && membersAndValues.TryGetValue("bonusQuestsRewarded", out rewarded) && rewarded is List<object>)
		{
			eventContext.BonusQuestManager.RestoreFromBlobData(rewarded as List<object>);
		}
	}
}
