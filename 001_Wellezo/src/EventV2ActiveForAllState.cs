using UnityEngine;

/// <summary>
/// A timed event open to all that this player has not started yet: every frame it starts the
/// event when the manager says the player is eligible.
/// </summary>
public abstract class EventV2ActiveForAllState<TriggerType, ContextType> : StateMachineActiveForAllState<TriggerType, ContextType>, EventV2StateBase, IStateMachineStateUpdate
	where ContextType : StateMachineContextBase, IEventTypeV2Context
{
	public void Update()
	{
		StartEventIfEligible();
	}

	protected void Log(string message)
	{
		Debug.Log(string.Format("[{0}] {1}: {2}", _context == null ? string.Empty : _context.ID, GetType().Name, message));
	}
}
