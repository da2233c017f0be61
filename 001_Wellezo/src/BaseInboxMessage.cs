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

	/// <summary>Whether the sender's game data could not be had, so the message can't show who sent it.</summary>
	public bool CouldNotFindSender { get; private set; }

	/// <summary>Fetches the sender's game data unless it is known, then calls back.</summary>
	protected void TryPrimeSender(System.Action callback)
	{
		if (SenderId == null || Sender != null || SocialManager.Instance == null)
		{
			callback?.Invoke();
			return;
		}
		SocialManager.Instance.GetGameDataForFriends(new System.Collections.Generic.List<string> { SenderId }, delegate
		{
			CouldNotFindSender = Sender == null;
			callback?.Invoke();
		}, delegate
		{
			CouldNotFindSender = true;
			callback?.Invoke();
		});
	}
}
