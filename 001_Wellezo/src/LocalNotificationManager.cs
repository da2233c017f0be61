using System.Collections.Generic;

/// <summary>
/// The notifications the game has scheduled on the device, by id: scheduling one again replaces
/// it.
/// </summary>
public class LocalNotificationManager
{
	public static readonly LocalNotificationManager Instance = new LocalNotificationManager();

	private readonly Dictionary<string, LocalNotif> _scheduled = new Dictionary<string, LocalNotif>();

	public void SetLocalNotification(LocalNotif notif)
	{
		_scheduled[notif.id] = notif;
	}

	public void RemoveLocalNotification(string id)
	{
		_scheduled.Remove(id);
	}

	/// <summary>The notification scheduled with the id, or null.</summary>
	public LocalNotif GetLocalNotification(string id)
	{
		LocalNotif notif;
		return _scheduled.TryGetValue(id, out notif) ? notif : null;
	}

	/// <summary>
	/// Schedules a notification of the batch (its category), of the subtype (its priority), that
	/// shows the text of the key in the seconds from now.
	/// </summary>
	public void AddBatchedNotification(LocalNotifBatch.NotifBatchId batchId, int subType, string id, string key, long secondsFromNow)
	{
		string message = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("Dialogs", key);
		SetLocalNotification(new LocalNotif(id, subType, message, SVTime.CurrentUnix() + secondsFromNow, null, null, LocalNotif.RichNotifType.NOT_RICH, LocalNotif.RichNotifType.NOT_RICH, null, batchId.ToString()));
	}
}
