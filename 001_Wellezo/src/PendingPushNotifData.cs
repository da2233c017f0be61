/*
 * A plain data holder for an event id, tracking and localization keys, replacement values and a
 * custom filter function.
 */
using System.Collections.Generic;

public class PendingPushNotifData
{
	public int eventId;
	public string trackingKey;
	public string localizationKey;
	public Dictionary<string, object> replacements;
	public AllFriendsPushNotificationHelper.CustomFilterFunction customFilterFunction;
}
