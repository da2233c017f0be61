/// <summary>
/// Seven alliance membership outcomes reported to a player, implicitly numbered from 0.
/// </summary>
public enum AllianceNotificationType
{
    JoinAccepted,
    JoinDenied,
    Promoted,
    Demoted,
    Kicked,
    InviteAccepted,
    InviteDenied
}
