/*
 * Base for states where the feature is active for all players but not for the current one.
 * Entering registers handlers once, and exiting unregisters them. StartEventIfEligible runs
 * OnStartEvent only when the manager reports eligibility.
 */
using UnityEngine;

public abstract class StateMachineActiveForAllState<TriggerType, ContextType> : StateMachineState<TriggerType, ContextType>
    where ContextType : class, IStateMachineContext
{
    /// <summary>
    /// Set by the base RegisterHandlers and cleared by UnregisterHandlers, so overrides should call
    /// base to keep a repeated entry from registering twice.
    /// </summary>
    private bool registeredHandlers =  false;

    public override bool IsActiveForMeState
    {
        get { return false; }
    }

    public override bool IsActiveForAllState
    {
        get { return true; }
    }

    protected override void DoEnteringFromStorage()
    {
        if (!registeredHandlers)
        {
            RegisterHandlers();
        }
    }

    protected override void DoEntering()
    {
        if (!registeredHandlers)
        {
            RegisterHandlers();
        }
    }

    protected override void DoExiting()
    {
        UnregisterHandlers();
    }

    protected virtual void RegisterHandlers()
    {
        registeredHandlers = true;
    }

    protected virtual void UnregisterHandlers()
    {
        registeredHandlers = false;
    }

    public virtual void StartEventIfEligible()
    {
        if (_manager != null && _manager.IsEligibleForMe())
        {
            OnStartEvent();
        }
    }

    protected virtual void OnStartEvent()
    {
    }
}
