using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A panel that shows the player's club chat: it sends the player's helping hands to the club as
/// help requests, and lends a hero to another member's request with a help answer.
/// </summary>
public class AllianceChatPanel : ViewModelBase
{
	public const string HelpRequestType = "requestHero";

	/// <summary>The type of the message that answers a help request: a member lent the hero.</summary>
	public const string HelpAnswerType = "sendHero";

	/// <summary>
	/// Asks the club for help with the farm hand; the callback gets null once it is sent, else why not.
	/// </summary>
	public void SendHelpingHand(string farmHand, Action<string> callback)
	{
		if (AllianceManager.CurrentAlliance == null)
		{
			callback("AllianceManager_Error_NOT_A_MEMBER");
			return;
		}
		AllianceChatMessage message = new AllianceChatMessage(HelpRequestType);
		message.Body["hero"] = farmHand;
		AllianceManager.SendCustomMessageToChat(AllianceManager.CurrentAlliance.Id, message, delegate (bool sent)
		{
			callback(sent ? null : "AllianceManager_Error_OFFLINE");
		});
	}

	/// <summary>
	/// Lends the hero the tile's help request asks for: sends the answer to the club chat, as
	/// SendHelpingHand sends the request; the request's tile is marked answered when the answer
	/// comes back (MarkAnswered).
	/// </summary>
	public void OnLendClicked(BeachClubHelpChatTile tile)
	{
		if (AllianceManager.CurrentAlliance == null || tile.IsAnswered || tile.Message == null || tile.Message.ConversationMessage == null)
		{
			return;
		}
		AllianceChatMessage message = new AllianceChatMessage(HelpAnswerType);
		message.Body["hero"] = tile.Message.Body.GetOrDefault("hero", string.Empty);
		message.Body["requestId"] = tile.Message.ConversationMessage.MessageID;
		message.Body["receiverId"] = tile.Message.FromPlayerId;
		AllianceManager.SendCustomMessageToChat(AllianceManager.CurrentAlliance.Id, message, null);
	}

	/// <summary>Marks the help request's tile among the tiles answered by the answer, when the answer is one; true if it was.</summary>
	protected bool MarkAnswered(AllianceChatMessage answer, IEnumerable<BeachClubBaseChatTile> tiles)
	{
		if (answer.Type != HelpAnswerType)
		{
			return false;
		}
		long requestId = Convert.ToInt64(answer.Body.GetOrDefault<object>("requestId", 0L));
		BeachClubHelpChatTile request = tiles.OfType<BeachClubHelpChatTile>().FirstOrDefault(t => t.Message.ConversationMessage != null && t.Message.ConversationMessage.MessageID == requestId);
		if (request != null)
		{
			request.MarkAsAnswered(answer);
		}
		return true;
	}
}
