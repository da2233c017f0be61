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
}
