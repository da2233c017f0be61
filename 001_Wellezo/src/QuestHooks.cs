using System;

/// <summary>
/// Game events that quests count: a generic event is an id with any parameters, and moves on the
/// GenericEvent tasks whose param is that id.
/// </summary>
public static class QuestHooks
{
	public static event Action<string, string[]> GenericEvent;

	public static void RaiseGenericQuestEvent(string eventId, string[] eventParams = null)
	{
		GenericEvent?.Invoke(eventId, eventParams ?? new string[0]);
	}
}
