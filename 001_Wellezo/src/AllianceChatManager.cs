using System.Collections.Generic;

/// <summary>
/// The player's co-op chats: the messages of each conversation that the player has not seen yet.
/// </summary>
public static class AllianceChatManager
{
	private static readonly Dictionary<AllianceChatConversationType, int> s_newMessages = new Dictionary<AllianceChatConversationType, int>();

	/// <summary>How many messages of the conversation arrived since the player last read it.</summary>
	public static int GetNewMessageCount(AllianceChatConversationType type)
	{
		int count;
		return s_newMessages.TryGetValue(type, out count) ? count : 0;
	}
}
