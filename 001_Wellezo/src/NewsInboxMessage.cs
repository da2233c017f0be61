/// <summary>
/// An inbox entry that is never active and has no sender, no message id and no generic identifier,
/// with priority 0.
/// </summary>
public class NewsInboxMessage : BaseInboxMessage
{
	public NewsInboxMessage()
	{
	}

	public override Friend Sender
	{
		get
		{
			return null;
		}
	}

	public override string SenderId
	{
		get
		{
			return null;
		}
	}

	public override bool IsActive
	{
		get
		{
			return false;
		}
	}

	public override string MessageId
	{
		get
		{
			return null;
		}
	}

	public override int Priority
	{
		get
		{
			return 0;
		}
	}

	public override string GenericIdentifier
	{
		get
		{
			return null;
		}
	}
}
