/// <summary>Sends a push notification to all of the player's friends.</summary>
public static class AllFriendsPushNotificationHelper
{
	/// <summary>Whether the friend gets the notification.</summary>
	public delegate bool CustomFilterFunction(Friend friend);
}
