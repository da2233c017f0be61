/// <summary>
/// A message in the player's inbox: who sent it, whether it still shows, its id and the id it is
/// grouped under, its priority, and whether the player has opened it.
/// </summary>
public abstract class BaseInboxMessage
{
	public abstract Friend Sender { get; }

	public abstract string SenderId { get; }

	public abstract bool IsActive { get; }

	public abstract string MessageId { get; }

	public abstract int Priority { get; }

	public abstract string GenericIdentifier { get; }

	public bool IsOpened { get; private set; }

	public virtual void MarkOpened()
	{
		IsOpened = true;
	}
}
