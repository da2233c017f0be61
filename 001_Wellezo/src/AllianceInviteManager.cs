using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using Legacy.Wellezo.Dravalin.GuildsV2;

/// <summary>
/// The club invites the player gets: the guilds service sends each one as a message of the
/// player's invites conversation, which is joined once the game has loaded; each invite shows in
/// the inbox as a BeachClubInviteMessage until it is answered or expires. Started by the game's start.
/// </summary>
public static class AllianceInviteManager
{
	/// <summary>How long an invite lasts, in seconds.</summary>
	public const int ClubInviteTTL = 7 * 24 * 3600;

	public const string InviteType = "clubInvite";
	public const string ReplyType = "clubInviteReply";

	/// <summary>An invite to a club, from a member, as the message that brought it.</summary>
	public class Invite
	{
		public string GuildId;
		public string SenderPlayerId;

		/// <summary>The id of the player's answer; 0 while unanswered.</summary>
		public long ReplyTo;
		public SVConversationMessage CorrespondingMessage;
	}

	private static readonly List<BeachClubInviteMessage> s_messages = new List<BeachClubInviteMessage>();

	/// <summary>The invites in the inbox, newest first.</summary>
	public static IList<BeachClubInviteMessage> InboxMessages
	{
		get { return s_messages.Where(m => m.IsActive).Reverse().ToList(); }
	}

	private static SVConversationInfo Conversation
	{
		get { return SVConversationInfo.Get("invites_" + SVGameManager.PlayerIDString); }
	}

	public static void Initialize()
	{
		s_messages.Clear();
		SVEngineNotifications.GameDidLoad -= JoinInvites;
		SVEngineNotifications.GameDidLoad += JoinInvites;
	}

	private static void JoinInvites()
	{
		SVConversationInfo conversation = Conversation;
		conversation.MessageReceived -= OnMessage;
		conversation.MessageReceived += OnMessage;
		conversation.JoinAndFetchHistory(null, 50, null);
	}

	private static void OnMessage(SVConversationMessage message)
	{
		string type = message.Body.GetOrDefault("type", string.Empty);
		if (type == InviteType && message.FromId != SVGameManager.PlayerIDString)
		{
			var invite = new Invite { GuildId = message.Body.GetOrDefault("guildId", string.Empty), SenderPlayerId = message.FromId, CorrespondingMessage = message };
			s_messages.Add(new BeachClubInviteMessage(invite));
		}
		else if (type == ReplyType)
		{
			long replyTo = Convert.ToInt64(message.Body.GetOrDefault<object>("replyTo", 0));
			foreach (BeachClubInviteMessage inboxMessage in s_messages.Where(m => m.Invite.CorrespondingMessage.MessageID == replyTo))
			{
				inboxMessage.Invite.ReplyTo = message.MessageID;
			}
		}
	}

	/// <summary>Joins the club the invite is to; the invite is answered unless the service could not be reached.</summary>
	public static void AcceptInvite(Invite invite, Action<CallbackArgs<GuildMembersDataModel>> callback)
	{
		AllianceManager.JoinAlliance(new AllianceInfo(new GuildDataModel { GuildId = invite.GuildId }), delegate (CallbackArgs<GuildMembersDataModel> result)
		{
			if (result.Result != Result.NetworkFail)
			{
				Conversation.Send(new Dictionary<string, object> { { "type", ReplyType }, { "replyTo", invite.CorrespondingMessage.MessageID } });
			}
			callback?.Invoke(result);
		});
	}

	/// <summary>Drops the invites to clubs that no longer have members.</summary>
	public static void FilterOutDisbandedInvites(Action callback)
	{
		foreach (BeachClubInviteMessage message in s_messages.ToList())
		{
			GuildsService.Get(message.Invite.GuildId, delegate (CallbackArgs<FullGuildDataModel> result)
			{
				if (result.ResponseCodeAsEnum == ResultCode.GUILD_NOT_FOUND || result.Result == Result.Success && result.ResponseContainer.Data.Guild.MemberCount == 0)
				{
					s_messages.Remove(message);
				}
			});
		}
		callback?.Invoke();
	}
}
