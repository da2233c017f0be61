/*
 * Base for a tutorial state tied to one quest, reported as active both for the current player and
 * for all. Entering, fresh or from storage, subscribes to quest notifications, starts the quest,
 * then checks at once whether it is already complete, so EndFTUE can run during entry. After that,
 * EndFTUE runs when a COMPLETE event arrives for the same quest id, and exiting unsubscribes.
 */
using UnityEngine;

public abstract class StateMachineFTUEState<TriggerType, ContextType> : StateMachineState<TriggerType, ContextType>
    where ContextType : class, IStateMachineContext
{
    /// <summary>
    /// Guards the QuestEvent subscription so that re-entering without exiting adds the handler only
    /// once, and unsubscribing happens only when subscribed.
    /// </summary>
    private bool _registeredHandlers = false;

    protected abstract string GetFTUEQuestId();
    protected abstract void EndFTUE();

    public override bool IsActiveForMeState
    {
        get { return true; }
    }

    public override bool IsActiveForAllState
    {
        get { return true; }
    }

    protected override void DoEnteringFromStorage()
    {
        RegisterHandlers();
        StartFTUE();
        CheckForCompletion();
    }

    protected override void DoEntering()
    {
        RegisterHandlers();
        StartFTUE();
        CheckForCompletion();
    }

    protected override void DoExiting()
    {
        UnregisterHandlers();
    }

    protected virtual void RegisterHandlers()
    {
        if(_registeredHandlers)
        {
            return;
        }

        SVEngineNotifications.QuestEvent += OnQuestEvent;
        _registeredHandlers = true;
    }

    protected virtual void UnregisterHandlers()
    {
        if (_registeredHandlers)
        {
            SVEngineNotifications.QuestEvent -= OnQuestEvent;
            _registeredHandlers = false;
        }
    }

    protected void StartFTUE()
    {
        StartFTUE(GetFTUEQuestId());
    }

    /// <summary>
    /// Does nothing if the quest manager singleton is missing or the id resolves to no quest.
    /// </summary>
    protected virtual void StartFTUE(string questId)
    {
        if (SVQuestManager.Instance == null)
        {
            return;
        }

        ProtoQuest quest = SVQuestManager.Instance.GetQuest(questId);
        if (quest == null)
        {
            return;
        }

        SVQuestManager.Instance.StartQuest(quest, false);
    }

    protected void ResetFTUE()
    {
        ResetFTUE(GetFTUEQuestId());
    }

    protected virtual void ResetFTUE(string questId)
    {
        if (SVQuestManager.Instance == null)
        {
            return;
        }

        ProtoQuest quest = SVQuestManager.Instance.GetQuest(questId);
        if (quest == null)
        {
            return;
        }

        SVQuestManager.Instance.ResetQuest(quest, true);
    }

    protected void OnQuestEvent(string questId, SVQuestEventType eventType)
    {
        if (!isContextValid("OnGenericQuestEvent"))
        {
            return;
        }

        // Events for other quests, and non-completion events for this quest, are ignored; an empty
        // id never matches.
        if (!string.IsNullOrEmpty(questId) && questId == GetFTUEQuestId() && eventType == SVQuestEventType.COMPLETE )
        {
            EndFTUE();
        }
    }

    private void OnPeriodicUpdate()
    {
        CheckForCompletion();
    }

    protected void CheckForCompletion()
    {
        string questId = GetFTUEQuestId();
        // With an empty id there is nothing to look up, so no completion is reported.
        if (SVQuestManager.Instance == null || string.IsNullOrEmpty(questId))
        {
            return;
        }

        if (SVQuestManager.isQuestCompleted(questId))
        {
            EndFTUE();
        }
    }
}
