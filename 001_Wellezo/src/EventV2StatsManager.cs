/// <summary>
/// The counts the timed events keep for their analytics, as inventory flags.
/// </summary>
public class EventV2StatsManager
{
	private const string EventsCompletedFlag = "EventV2_EventsCompleted";

	/// <summary>Counts one more event stage completed and tracks the total.</summary>
	public static void UpdateEventCompletionStats()
	{
		InventoryHelper.Flags.Add(EventsCompletedFlag, 1, "EventV2StatsManager", false, null, true);
		StatManager.Instance.TrackCount("game_stats", "event_completion", "total_events_completed_" + InventoryHelper.Flags.GetCount(EventsCompletedFlag), 1);
	}
}
