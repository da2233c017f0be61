/// <summary>
/// The social center's cached lists; the inbox list is read again when the social center next
/// shows it once something new (a club's join requests) may be in it.
/// </summary>
public class SocialCenterCacheManager
{
	public static readonly SocialCenterCacheManager Instance = new SocialCenterCacheManager();

	/// <summary>Whether the inbox list is to be read again.</summary>
	public bool InboxListNeedsUpdate { get; private set; }

	public void CheckUpdateInboxList()
	{
		InboxListNeedsUpdate = true;
	}
}
