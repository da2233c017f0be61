using System;
using UnityEngine;

/// <summary>
/// Where the screens find the timed events' machines by event id.
/// </summary>
public class EventV2Manager : MonoBehaviour
{
	public static EventV2Manager Instance { get; private set; }

	/// <summary>Raised when a timed event's machine moves to another state.</summary>
	public static event Action<IEventTypeV2Context, EventV2StateBase> OnEventTransition;

	private void Awake()
	{
		Instance = this;
		StateMachineManager.OnStateMachineTransition += OnStateMachineTransition;
	}

	private void OnDestroy()
	{
		StateMachineManager.OnStateMachineTransition -= OnStateMachineTransition;
	}

	private void OnStateMachineTransition(IStateMachineContext context, StateMachineStateBase state)
	{
		if (OnEventTransition != null && context is IEventTypeV2Context)
		{
			OnEventTransition(context as IEventTypeV2Context, state as EventV2StateBase);
		}
	}

	public string GetEventStateName(string eventId)
	{
		return StateMachineManager.GetStateName(eventId);
	}

	public static bool IsEventActiveForMeStatic(string eventId)
	{
		return StateMachineManager.IsActiveForMe(eventId);
	}

	/// <summary>The event's start time, or 0 for an event that has no machine.</summary>
	public static long getEventV2StartTime(string eventId)
	{
		IEventTypeV2Context context = StateMachineManager.GetContext(eventId) as IEventTypeV2Context;
		return context == null ? 0L : context.StartTimestamp;
	}

	/// <summary>The event's end time, or 0 for an event that has no machine.</summary>
	public static long getEventV2EndTime(string eventId)
	{
		IEventTypeV2Context context = StateMachineManager.GetContext(eventId) as IEventTypeV2Context;
		return context == null ? 0L : context.EndTimestamp;
	}

	/// <summary>
	/// The current state of the event's machine, or null for an event that has none.
	/// </summary>
	public EventV2StateBase GetEventState(string eventId)
	{
		return StateMachineManager.GetState(eventId) as EventV2StateBase;
	}
}
