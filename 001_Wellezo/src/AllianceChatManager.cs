using System.Collections.Generic;

/// <summary>
/// The player's co-op chats: the conversations of the player's club (its chat and its notices),
/// which are joined while the player is in the club, and the messages of each that the player has
/// not seen yet.
/// </summary>
public static class AllianceChatManager
{
	private static readonly Dictionary<AllianceChatConversationType, int> s_newMessages = new Dictionary<AllianceChatConversationType, int>();
	private static AllianceInfo s_joined;

	/// <summary>The club's chat, or null outside a club.</summary>
	public static SVConversationInfo ChatConversation
	{
		get { return GetConversation(AllianceChatConversationType.Chat); }
	}

	/// <summary>The conversation of that type of the player's club, or null outside a club.</summary>
	public static SVConversationInfo GetConversation(AllianceChatConversationType type)
	{
		AllianceInfo alliance = AllianceManager.CurrentAlliance;
		if (alliance == null || type == AllianceChatConversationType.Invalid || type == AllianceChatConversationType.NUM_TYPES)
		{
			return null;
		}
		return SVConversationInfo.Get(alliance.Id + "_" + type.ToString().ToLowerInvariant());
	}

	/// <summary>Called by the game's start: follows the player's club, joining its conversations.</summary>
	public static void Initialize()
	{
		s_newMessages.Clear();
		s_joined = null;
		AllianceManager.CurrentAllianceChanged -= JoinCurrentAlliance;
		AllianceManager.CurrentAllianceChanged += JoinCurrentAlliance;
	}

	private static void JoinCurrentAlliance()
	{
		for (var type = AllianceChatConversationType.Chat; type < AllianceChatConversationType.NUM_TYPES; type++)
		{
			if (s_joined != null)
			{
				SVConversationInfo old = SVConversationInfo.Get(s_joined.Id + "_" + type.ToString().ToLowerInvariant());
				old.MessageReceived -= CountersFor(type);
				old.Unsubscribe(true);
			}
			s_newMessages[type] = 0;
			SVConversationInfo conversation = GetConversation(type);
			if (conversation != null)
			{
				conversation.JoinAndFetchHistory(null, 50, null);
				conversation.MessageReceived += CountersFor(type);
			}
		}
		s_joined = AllianceManager.CurrentAlliance;
	}

	private static System.Action<SVConversationMessage> CountersFor(AllianceChatConversationType type)
	{
		return type == AllianceChatConversationType.Chat ? (System.Action<SVConversationMessage>)CountChat : CountNotif;
	}

	private static void CountChat(SVConversationMessage message)
	{
		Count(AllianceChatConversationType.Chat, message);
	}

	private static void CountNotif(SVConversationMessage message)
	{
		Count(AllianceChatConversationType.Notif, message);
	}

	private static void Count(AllianceChatConversationType type, SVConversationMessage message)
	{
		if (message.FromId != SVConversationManager.ConversationCompatibleUserId)
		{
			s_newMessages[type] = GetNewMessageCount(type) + 1;
			AllianceChatController.RaiseConversationChanged(type);
		}
	}

	/// <summary>How many messages of the conversation arrived since the player last read it.</summary>
	public static int GetNewMessageCount(AllianceChatConversationType type)
	{
		int count;
		return s_newMessages.TryGetValue(type, out count) ? count : 0;
	}

	/// <summary>The player has read the conversation.</summary>
	public static void MarkRead(AllianceChatConversationType type)
	{
		s_newMessages[type] = 0;
	}
}
