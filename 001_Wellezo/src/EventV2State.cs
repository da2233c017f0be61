using UnityEngine;

/// <summary>
/// The base of a timed event's states: a state machine state whose context is an event context,
/// with the event's manager at hand.
/// </summary>
public abstract class EventV2State<TriggerType, ContextType> : StateMachineState<TriggerType, ContextType>, EventV2StateBase
	where ContextType : StateMachineContextBase, IEventTypeV2Context
{
	protected void Log(string message)
	{
		Debug.Log(string.Format("[{0}] {1}: {2}", _context == null ? string.Empty : _context.ID, GetType().Name, message));
	}
}
