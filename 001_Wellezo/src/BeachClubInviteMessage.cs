using System;

public class BeachClubInviteMessage : BaseInboxMessage
{
    private AllianceInviteManager.Invite _invite;

    public BeachClubInviteMessage(AllianceInviteManager.Invite invite)
    {
        _invite = invite;
        TryPrimeSender(null);
    }

    public override Friend Sender
    {
        get { return (_invite != null) ? SocialManager.Instance.GetFriendByPID(SenderId, false) : null; }
    }

    public override string SenderId
    {
        // Null when there is no invite, so Sender and MessageId also fall back and IsActive
        // reports false.
        get { return (_invite != null) ? _invite.SenderPlayerId : null; }
    }

    public override bool IsActive
    {
        get
        {
            // Active only while the invite has no reply (ReplyTo zero or below), has not expired
            // and its sender was found.
            return
                _invite != null
                && _invite.ReplyTo <= 0 && !HasExpired && !CouldNotFindSender;
        }
    }

    public override string MessageId
    {
        get
        {
            // Combines conversation and message IDs, so each invite message gets its own ID, e.g.
            // conversation 7, message 42 gives "clubinvite_7_42".
            return (_invite != null && _invite.CorrespondingMessage != null) ?
                "clubinvite_" + _invite.CorrespondingMessage.ConversationID + "_" + _invite.CorrespondingMessage.MessageID :
                "clubinvite_unknown";
        }
    }

    public override string GenericIdentifier
    {
        get
        {
            // Uses only the conversation ID, so invites from one conversation share this
            // identifier.
            return (_invite != null && _invite.CorrespondingMessage != null) ?
                "clubinvite_" + _invite.CorrespondingMessage.ConversationID : "clubinvite_generic_unknown";
        }
    }

    public override int Priority { get { return 1; } }

    public AllianceInviteManager.Invite Invite { get { return _invite; } }

    public int SecondsUntilExpiration
    {
        get
        {
            // Without a message there is no creation time; -1 then makes HasExpired true.
            if(_invite == null || _invite.CorrespondingMessage ==  null)
            {
                return -1;
            }

            // CreationTime is read as Unix seconds and moved to local time to compare with
            // SVTime's local now.
            long ticks = (long)_invite.CorrespondingMessage.CreationTime * TimeSpan.TicksPerSecond;
            TimeSpan utcTimeSpan = new TimeSpan(ticks);
            DateTime utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) + utcTimeSpan;
            DateTime created = utc.ToLocalTime();
            DateTime now = SVTime.ToLocalDateTime(SVTime.CurrentUnix());
            TimeSpan elapsed = now - created;
            int totalElapsedSeconds = (int)elapsed.TotalSeconds;

            // If ClubInviteTTL were 3600 and 600 seconds had elapsed, this returns 3000.
            return AllianceInviteManager.ClubInviteTTL -totalElapsedSeconds;
        }
    }

    private bool HasExpired
    {
        // Zero still counts as unexpired; expiry starts one second past the TTL.
        get { return SecondsUntilExpiration < 0;  } 
    }
}
