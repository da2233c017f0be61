/// <summary>
/// A phased event's running phase: on entry the phase starts if it is unlocked and the move to the
/// next phase is checked, and checked again whenever the phase quest completes.
/// </summary>
public abstract class BaseCraftingEventV2ActiveState<TriggerType, ContextType> : EventV2State<TriggerType, ContextType>
	where ContextType : StateMachineContextBase, IEventTypeV2Context
{
	public override bool IsActiveForMeState
	{
		get { return true; }
	}

	public override bool IsActiveForAllState
	{
		get { return true; }
	}

	protected abstract ProtoQuest PhaseQuest { get; }

	protected abstract void StartPhaseIfUnlocked();

	protected abstract void TransitionToNextPhase();

	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}

	protected override void DoEntering()
	{
		RegisterEvents();
		StartPhaseIfUnlocked();
		CheckForTransition();
	}

	protected override void DoExiting()
	{
		UnregisterEvents();
	}

	protected virtual void RegisterEvents()
	{
		SVEngineNotifications.QuestEvent += OnQuestEvent;
	}

	protected virtual void UnregisterEvents()
	{
		SVEngineNotifications.QuestEvent -= OnQuestEvent;
	}

	/// <summary>
	/// The phase moves on once its quest is complete.
	/// </summary>
	protected virtual void CheckForTransition()
	{
		if (PhaseQuest != null && SVQuestManager.isQuestCompleted(PhaseQuest.id))
		{
			TransitionToNextPhase();
		}
	}

	private void OnQuestEvent(string questId, SVQuestEventType eventType)
	{
		if (eventType == SVQuestEventType.COMPLETE && PhaseQuest != null && questId == PhaseQuest.id)
		{
			CheckForTransition();
		}
	}
}
