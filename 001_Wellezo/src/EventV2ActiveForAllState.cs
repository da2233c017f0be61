using UnityEngine;

/// <summary>
/// A timed event open to all that this player has not started yet; StartEventIfEligible starts it.
/// </summary>
public abstract class EventV2ActiveForAllState<TriggerType, ContextType> : StateMachineActiveForAllState<TriggerType, ContextType>, EventV2StateBase
	where ContextType : StateMachineContextBase, IEventTypeV2Context
{
	protected void Log(string message)
	{
		Debug.Log(string.Format("[{0}] {1}: {2}", _context == null ? string.Empty : _context.ID, GetType().Name, message));
	}
}
