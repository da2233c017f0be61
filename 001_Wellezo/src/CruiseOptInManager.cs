using System;

/// <summary>
/// Asks a club member to take part in the club's cruise: the ask goes to the club's chat, naming
/// the member, for them to read there.
/// </summary>
public static class CruiseOptInManager
{
	public const string InviteMessageType = "cruiseOptInInvite";

	/// <summary>An ask to join the cruise of a club.</summary>
	public class Invite
	{
		public string AllianceId { get; private set; }

		public Invite(AllianceInfo alliance)
		{
			AllianceId = alliance == null ? null : alliance.Id;
		}
	}

	/// <summary>Sends the ask to the friend through the club's chat; the callback says whether it went.</summary>
	public static void SendInvite(Friend friend, Invite invite, Action<bool> callback)
	{
		if (friend == null || invite == null || invite.AllianceId == null)
		{
			callback?.Invoke(false);
			return;
		}
		AllianceChatMessage message = new AllianceChatMessage(InviteMessageType);
		message.Body["invitee"] = friend.PlayerID;
		AllianceManager.SendCustomMessageToChat(invite.AllianceId, message, callback);
	}
}
