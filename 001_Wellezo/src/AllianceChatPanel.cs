using System;

/// <summary>
/// A panel that shows the player's club chat: it sends the player's helping hands to the club as
/// help requests.
/// </summary>
public class AllianceChatPanel : ViewModelBase
{
	public const string HelpRequestType = "requestHero";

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
}
