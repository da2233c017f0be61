using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Inbox messages shown as one, by message id; the first of them stands for the bundle (its
/// sender and priority). It shows while any of them is active.
/// </summary>
public class BundledInboxMessage : BaseInboxMessage
{
	private readonly string _bundleId;

	protected Dictionary<string, BaseInboxMessage> _innerMessages = new Dictionary<string, BaseInboxMessage>();

	public BundledInboxMessage(string bundleId)
	{
		_bundleId = bundleId;
	}

	/// <summary>The message that stands for the bundle; null while it is empty.</summary>
	public BaseInboxMessage BaseMessage { get; private set; }

	/// <summary>Only an active message that is not itself a bundle is added.</summary>
	public virtual bool CanAddMessage(BaseInboxMessage message)
	{
		return message != null && !(message is BundledInboxMessage) && message.IsActive;
	}

	/// <summary>Adds the message when it can be added; says whether it was.</summary>
	public bool AddMessage(BaseInboxMessage message)
	{
		if (!CanAddMessage(message))
		{
			return false;
		}
		_innerMessages[message.MessageId] = message;
		UpdateMessageList();
		return true;
	}

	/// <summary>Drops the messages that are no longer active and picks the one that stands for the bundle.</summary>
	protected virtual void UpdateMessageList()
	{
		foreach (string key in _innerMessages.Where(m => !m.Value.IsActive).Select(m => m.Key).ToList())
		{
			_innerMessages.Remove(key);
		}
		BaseMessage = _innerMessages.Values.FirstOrDefault();
	}

	public override Friend Sender
	{
		get { return BaseMessage == null ? null : BaseMessage.Sender; }
	}

	public override string SenderId
	{
		get { return BaseMessage == null ? null : BaseMessage.SenderId; }
	}

	public override bool IsActive
	{
		get { return _innerMessages.Values.Any(m => m.IsActive); }
	}

	public override string MessageId
	{
		get { return _bundleId; }
	}

	public override int Priority
	{
		get { return BaseMessage == null ? 0 : BaseMessage.Priority; }
	}

	public override string GenericIdentifier
	{
		get { return _bundleId; }
	}
}
