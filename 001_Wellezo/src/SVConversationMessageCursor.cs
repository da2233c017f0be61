using System;
using System.Collections.Generic;

/// <summary>A reader's place in the messages of conversations: what it has not read yet, and reading on.</summary>
public abstract class SVConversationMessageCursor
{
	/// <summary>How many messages are not read yet.</summary>
	public abstract int PendingMessages { get; }

	/// <summary>Reads the next message; null when all are read.</summary>
	public abstract SVConversationMessage NextMessage { get; }

	/// <summary>The next message, without reading it.</summary>
	public abstract SVConversationMessage PeekMessage { get; }

	/// <summary>Reads every message not read yet.</summary>
	public abstract IEnumerable<SVConversationMessage> NextMessages { get; }

	/// <summary>The messages not read yet, without reading them.</summary>
	public abstract IEnumerable<SVConversationMessage> PeekMessages { get; }

	/// <summary>Reads past the messages that match, up to the first that does not.</summary>
	public abstract void SkipWhile(Func<SVConversationMessage, bool> predicate);

	/// <summary>Reads past every message not read yet.</summary>
	public abstract void SkipPendingMessages();
}
