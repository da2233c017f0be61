/// <summary>
/// Inbox message exposing whether it expires and its remaining seconds.
/// </summary>
public interface IExpirableInboxMessage 
{
	bool DoesExpire { get; }
	int SecondsUntilExpiry{ get; }
}
