using System;
using System.Collections.Generic;

/// <summary>
/// The version of <see cref="SVConversationMessageCursor"/> for conversations
/// with messages from only one receipient.
/// </summary>
public class SVSingleConversationMessageCursor : SVConversationMessageCursor
{
    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="SVSingleConversationMessageCursor"/> class, returning
    /// messages from the given conversation.
    /// </summary>
    /// <param name="conversation">The conversation to retrieve messages from.
    /// </param>
    public SVSingleConversationMessageCursor(SVConversationInfo conversation)
    {
        // Every member dereferences ConversationInfo without checking it, so a null conversation
        // is rejected here.
        if (conversation == null)
        {
            throw new ArgumentException("conversation must not be null!");
        }

        this.ConversationInfo = conversation;
    }

    /// <summary>
    /// Gets the conversation from which this cursor retrieves messages.
    /// </summary>
    /// <value>The conversation from which this cursor retrieves
    /// messages.</value>
    public readonly SVConversationInfo ConversationInfo;

    /// <summary>
    /// Gets the number of pending messages.
    /// </summary>
    /// <value>The number of pending messages.</value>
    public override int PendingMessages
    {
        get
        {
            // The index never passes Count, so this is never negative. With 5 received messages
            // and index 2, 3 are pending.
            return this.ConversationInfo.ReceivedMessages.Count - this.index;
        }
    }

    /// <summary>
    /// Gets the next message, <see langword="null"/> if there is no such
    /// message.
    /// </summary>
    /// <value>The next message, <see langword="null"/> if there is no such
    /// message.</value>
    public override SVConversationMessage NextMessage
    {
        get
        {
            if( this.PendingMessages > 0 )
            {
                SVConversationMessage message =
                    this.ConversationInfo.ReceivedMessages[this.index];
                // The index advances after the read, so repeated calls walk the list in order
                // instead of returning the same message.
                this.index++;
                return message;
            }

            return null;
        }
    }

    /// <summary>
    /// Gets the next message without moving the cursor,
    /// <see langword="null"/> if there is no such message.
    /// </summary>
    /// <value>The next message, <see langword="null"/> if there is no such
    /// message.</value>
    public override SVConversationMessage PeekMessage
    {
        get
        {
            if( this.PendingMessages > 0 )
            {
                return this.ConversationInfo.ReceivedMessages[this.index];
            }

            return null;
        }
    }

    /// <summary>
    /// Gets the next messages.
    /// </summary>
    /// <value>The next messages.</value>
    public override IEnumerable<SVConversationMessage> NextMessages
    {
        get
        {
            // This iterator is lazy, so the cursor moves only as the caller enumerates. Stopping
            // early leaves the rest pending. Count is re-read on every step, so messages appended
            // during enumeration are also returned.
            while( this.index < this.ConversationInfo.ReceivedMessages.Count )
            {
                // The increment happens before the yield so the cursor already points past the
                // message when the caller receives it. "index - 1" recovers that message.
                this.index++;
                yield return
                    this.ConversationInfo.ReceivedMessages[this.index - 1];
            }
        }
    }
    
    /// <summary>
    /// Gets the a collection containing the next messages. The messages can be
    /// accessed without altering the cursor.
    /// 
    /// Once the cursor is altered, behavior on <see cref="PeekMessages"/> is
    /// undefined. This method was added for memory purposes only. Please use
    /// it only if necessary since it may return an actual reference of the
    /// message queue.
    /// </summary>
    /// <value>
    /// The a <see cref="IEnumerable{SVConversationMessage}"/> containing the
    /// next messages.
    /// </value>
    public override IEnumerable<SVConversationMessage> PeekMessages
    {
        get
        {
            // The start index is read when enumeration begins, not when the property is read. The
            // index itself is never modified here.
            for( int i = this.index;
                 i < this.ConversationInfo.ReceivedMessages.Count;
                 ++i )
            {
                yield return this.ConversationInfo.ReceivedMessages[i];
            }
        }
    }

    /// <summary>
    /// Skips pending messages as long as the given predicate returns true.
    /// 
    /// For instance, this may be used to skip sent messages at the beginning
    /// of a conversation.
    /// </summary>
    /// <param name="predicate">A test for which messages to skip.</param>
    public override void SkipWhile(Func<SVConversationMessage, bool> predicate)
    {
        while( this.index < this.ConversationInfo.ReceivedMessages.Count )
        {
            // The first message that fails the predicate stays pending. An empty list, or one
            // where every message matches, ends with the index at Count.
            if( !predicate(this.ConversationInfo.ReceivedMessages[this.index]) )
            {
                break;
            }
            this.index++;
        }
    }

    /// <summary>
    /// Skips pending messages while guaranteeing that future calls to
    /// <see cref="NextMessage"/> will return <see langword="null"/>.
    /// </summary>
    public override void SkipPendingMessages()
    {
        // This uses Count at the time of the call. Messages received afterwards become pending
        // again.
        this.index = this.ConversationInfo.ReceivedMessages.Count;
    }

    /// <summary>
    /// This is the position of the next message to return. It starts at 0, so every received
    /// message is initially pending.
    /// </summary>
    private int index;
}
