/*
 * Keeps one alliance chat conversation joined for a fixed conversation type. Refresh compares the
 * current conversation with the manager's choice, and on a change or a disconnect it unsubscribes
 * the old one, then joins the new one and fetches its history asynchronously. Busy blocks
 * overlapping refreshes until the callback runs. Only a successful join assigns Conversation and
 * raises the static ConversationChanged event, which all instances share.
 */
using System;

public class AllianceChatController
{
    public SVConversationInfo Conversation { get; private set; }
    public bool Busy { get; private set;}
    public bool Success { get; private set;}
    public AllianceChatConversationType ConversationType { get; private set; }

    public static event Action<AllianceChatConversationType> ConversationChanged;
    public static void RaiseConversationChanged(AllianceChatConversationType type){
        // The delegate is copied first so an unsubscribe on another thread cannot null it between
        // the check and the call.
        var evt = ConversationChanged;
        if (evt != null)
        {
            evt(type);
        }
    }

    public AllianceChatController(AllianceChatConversationType conversationType)
    {
        ConversationType = conversationType;
    }

    public void Refresh(bool zoomDisconnected)
    {
        if (Busy)
            return;

        SVConversationInfo desiredConversation = AllianceChatManager.GetConversation(ConversationType);
        if (zoomDisconnected || (Conversation != desiredConversation))
        {
            Success = false;

            if (Conversation != null)
            {
                Conversation.Unsubscribe(false);
                Conversation = null;
            }

            if (desiredConversation != null)
            {
                Busy = true;

                desiredConversation.JoinAndFetchHistory(null, 50, (bool success) =>
                {
                    if (success)
                    {
                        Success = true;
                        Conversation = desiredConversation;
                        RaiseConversationChanged(ConversationType);
                    }

                    Busy = false;
                });
            }
        }
    }
    
}
