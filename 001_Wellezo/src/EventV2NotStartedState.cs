using UnityEngine;

/// <summary>
/// A timed event before it opens: the eligibility check runs on entry and again every frame, so
/// the event opens to all once the server time reaches its start.
/// </summary>
public abstract class EventV2NotStartedState<TriggerType, ContextType> : StateMachineNotStartedState<TriggerType, ContextType>, EventV2StateBase, IStateMachineStateUpdate
	where ContextType : StateMachineContextBase, IEventTypeV2Context
{
	public void Update()
	{
		ActivateForAllIfStartable();
	}
}
