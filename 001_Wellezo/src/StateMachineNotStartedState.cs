/*
 * Base for the state before a feature starts, reported as active for nobody. On entering, fresh or
 * from storage, it registers subclass handlers. Then, if the manager says the feature is eligible
 * for all, it calls the subclass's ActivateForAll.
 */
using UnityEngine;

public abstract class StateMachineNotStartedState<TriggerType, ContextType> : StateMachineState<TriggerType, ContextType>
    where ContextType : class, IStateMachineContext
{
    protected abstract void ActivateForAll();

    public override bool IsActiveForMeState
    {
        get { return false; }
    }

    public override bool IsActiveForAllState
    {
        get { return false; }
    }

    protected override void DoEnteringFromStorage()
    {
        RegisterHandlers();
        ActivateForAllIfStartable();
    }

    protected override void DoEntering()
    {
        RegisterHandlers();
        ActivateForAllIfStartable();
    }

    protected override void DoExiting()
    {
        UnregisterHandlers();
    }

    protected virtual void RegisterHandlers()
    {
    }

    protected virtual void UnregisterHandlers()
    {
    }

    protected virtual void ActivateForAllIfStartable()
    {
        // With no manager found for the context ID, activation is skipped.
        if (_manager != null && _manager.IsEligibleForAll())
        {
            ActivateForAll();
        }
    }
}
