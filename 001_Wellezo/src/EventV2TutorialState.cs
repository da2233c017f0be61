using UnityEngine;

/// <summary>
/// A timed event's tutorial: it starts the tutorial quest and ends the tutorial when that quest
/// completes, at once when it already has, or when there is no such quest.
/// </summary>
public abstract class EventV2TutorialState<TriggerType, ContextType> : EventV2State<TriggerType, ContextType>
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

	protected abstract void EndTutorial();

	/// <summary>
	/// The event's intro quest.
	/// </summary>
	protected virtual string GetFTUEQuestId()
	{
		return _context.ProtoEventV2 == null ? null : _context.ProtoEventV2.introFTUEQuestId;
	}

	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}

	protected override void DoEntering()
	{
		SVEngineNotifications.QuestEvent += OnQuestEvent;
		StartFTUE();
		string questId = GetFTUEQuestId();
		if (SVQuestManager.Instance.GetQuest(questId) == null || SVQuestManager.isQuestCompleted(questId))
		{
			EndTutorial();
		}
	}

	protected override void DoExiting()
	{
		SVEngineNotifications.QuestEvent -= OnQuestEvent;
	}

	protected virtual void StartFTUE()
	{
		StartFTUE(GetFTUEQuestId());
	}

	/// <summary>
	/// A quest already started (as on a restore) is left running.
	/// </summary>
	protected virtual void StartFTUE(string questId)
	{
		if (!SVQuestManager.isQuestStarted(questId))
		{
			SVQuestManager.Instance.StartQuest(SVQuestManager.Instance.GetQuest(questId), false);
		}
	}

	private void OnQuestEvent(string questId, SVQuestEventType eventType)
	{
		if (eventType == SVQuestEventType.COMPLETE && questId == GetFTUEQuestId())
		{
			EndTutorial();
		}
	}
}
