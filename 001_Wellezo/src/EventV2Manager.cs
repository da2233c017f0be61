using UnityEngine;

/// <summary>
/// Where the screens find the timed events' machines by event id.
/// </summary>
public class EventV2Manager : MonoBehaviour
{
	public static EventV2Manager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The current state of the event's machine, or null for an event that has none.
	/// </summary>
	public EventV2StateBase GetEventState(string eventId)
	{
		return StateMachineManager.GetState(eventId) as EventV2StateBase;
	}
}
