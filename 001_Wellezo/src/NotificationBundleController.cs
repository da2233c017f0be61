/// <summary>The kinds of notification the game bundles, by subtype.</summary>
public class NotificationBundleController
{
	public enum NotifSubType
	{
		EdictLocal = 1,
	}
}
