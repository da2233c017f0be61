/// <summary>
/// A notification the device shows at a time: its id, priority, text, icons, how richly it shows
/// (by platform), its sound and its category.
/// </summary>
public class LocalNotif
{
	public enum RichNotifType
	{
		NOT_RICH,
		ONLY_BODY,
		RICH_NOTIF_IMAGE,
		RICH_NOTIF_GIF
	}

	public readonly string id;
	public readonly int priority;
	public readonly string message;
	public readonly long timestamp;
	public readonly string smallIcon;
	public readonly string largeIcon;
	public readonly RichNotifType androidRichType;
	public readonly RichNotifType iosRichType;
	public readonly string sound;
	public readonly string category;

	public LocalNotif(string id, int priority, string message, long timestamp, string smallIcon, string largeIcon, RichNotifType androidRichType, RichNotifType iosRichType, string sound, string category, string imageUrl = null, string gifUrl = null, string deepLink = null)
	{
		this.id = id;
		this.priority = priority;
		this.message = message;
		this.timestamp = timestamp;
		this.smallIcon = smallIcon;
		this.largeIcon = largeIcon;
		this.androidRichType = androidRichType;
		this.iosRichType = iosRichType;
		this.sound = sound;
		this.category = category;
	}
}
